#!/usr/bin/env bash
# Compila tudo e roda os testes (xunit sob Mono, dentro do Xvfb)
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build TORTEZA.slnx -nologo -v q
pacotes=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
resultado=$(mktemp -d)
status=0
# os stand-ins dos servidores de fora (e o Azurite) no ar durante os testes
bash stubs/iniciar.sh
trap 'bash stubs/parar.sh' EXIT
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono "$pacotes/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/GalteVan.Tests/bin/Debug/net48/GalteVan.Tests.dll -xml "$resultado/galtevan.xml" || status=$?
# o TelveVo roda sem MONO_IOMAP (ver o README)
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$pacotes/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/TelveVo.Tests/bin/Debug/net48/TelveVo.Tests.dll -xml "$resultado/telvevo.xml" || status=$?
python3 - "$resultado"/*.xml <<'PY'
import sys, xml.etree.ElementTree as ET
t = f = s = 0
for arq in sys.argv[1:]:
    for a in ET.parse(arq).getroot().iter('assembly'):
        t += int(a.get('total', 0)); f += int(a.get('failed', 0)) + int(a.get('errors', 0)); s += int(a.get('skipped', 0))
print(f"{t - f - s} passed, {f} failed, {s} skipped")
PY
exit $status
