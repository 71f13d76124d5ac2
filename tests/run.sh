#!/usr/bin/env bash
# Compila tudo e roda os testes (xunit sob Mono, dentro do Xvfb) com os stand-ins de stubs/ no ar
set -euo pipefail
cd "$(dirname "$0")/.."
# stubs/bin: programas de fora (diskutil); stubs/evolshared: a biblioteca nativa (dllmap de GalteVan.dll.config)
export PATH="$PWD/stubs/bin:$PATH" LD_LIBRARY_PATH="$PWD/stubs/evolshared${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
gcc -shared -fPIC -o stubs/evolshared/libevolshared.so stubs/evolshared/evolshared.c $(pkg-config --cflags --libs MagickWand)
dotnet build TORTEZA.slnx -nologo -v q
pacotes=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
resultado=$(mktemp -d)
# o xunit roda de uma cópia: a pasta de Application.ExecutablePath recebe o GalteVanUpdate.exe que a GalteVan baixa
cp -r "$pacotes/xunit.runner.console/2.9.3/tools/net48" "$resultado/xunit"
trap 'bash stubs/parar.sh' EXIT
bash stubs/iniciar.sh
status=0
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono "$resultado/xunit/xunit.console.exe" \
    tests/GalteVan.Tests/bin/Debug/net48/GalteVan.Tests.dll -xml "$resultado/galtevan.xml" || status=$?
# o TelveVo roda sem MONO_IOMAP (ver o README)
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$resultado/xunit/xunit.console.exe" \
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
