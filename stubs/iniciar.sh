#!/usr/bin/env bash
# Sobe os stand-ins desta máquina: os nomes dos servidores de fora no /etc/hosts (127.0.0.1), um
# certificado HTTPS confiado pelo Mono, stubs/servidor/servidor.py e o Azurite (armazenamento de blobs).
# Precisa de root (portas 80/443, /etc/hosts). Pare com stubs/parar.sh.
set -euo pipefail
raiz=$(cd "$(dirname "$0")" && pwd)
estado=${STUBS_ESTADO:-/tmp/torteza-stubs}
mkdir -p "$estado"
hosts="sync-lookup.example servidor.example servico.example clinica.example clinica.dominio.com.br
 license.example portal.vendor.example portal.example downloads.example www.vendor.example
 www.fornecedor.example min.vendor.example gd.vendor.example gd.fornecedor.example"
hosts=$(echo $hosts)
grep -q "# torteza-stubs" /etc/hosts || echo "127.0.0.1 $hosts # torteza-stubs" >> /etc/hosts
if [ ! -f "$estado/cert.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj /CN=servico.example \
        -addext "subjectAltName=$(printf 'DNS:%s,' $hosts | sed 's/,$//')" \
        -keyout "$estado/chave.pem" -out "$estado/cert.pem" 2> /dev/null
fi
if ! cmp -s "$estado/cert.pem" /usr/local/share/ca-certificates/torteza-stubs.crt; then
    cp "$estado/cert.pem" /usr/local/share/ca-certificates/torteza-stubs.crt
    update-ca-certificates > /dev/null 2>&1
    cert-sync --quiet /etc/ssl/certs/ca-certificates.crt > /dev/null
fi
python3 "$raiz/servidor/servidor.py" --dados "$estado/dados" --usuario "${STUBS_USUARIO:-clinica}" \
    --senha "${STUBS_SENHA:-segredo}" --http 80,8888 --https 443 \
    --cert "$estado/cert.pem" --chave "$estado/chave.pem" > "$estado/servidor.log" 2>&1 &
echo $! > "$estado/servidor.pid"
azurite-blob --silent --skipApiVersionCheck --blobHost 127.0.0.1 --location "$estado/azurite" \
    > "$estado/azurite.log" 2>&1 &
echo $! > "$estado/azurite.pid"
for porta in 80 443 8888 10000; do
    for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/$porta) 2> /dev/null && break; sleep 0.2; done
done
echo "stand-ins prontos (estado em $estado)"
