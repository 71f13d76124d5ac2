#!/usr/bin/env python3
"""Cria no Azurite (127.0.0.1:10000, conta de desenvolvimento) o contêiner de blobs de uma clínica, com
leitura anônima dos blobs, como o contêiner que a conta da clínica já teria (o CysaFen não cria nada e
baixa pelo endereço do blob). Só a biblioteca padrão: pedido assinado com SharedKey.

    python3 stubs/conteiner.py <clinica>
"""
import base64
import hashlib
import hmac
import sys
import urllib.error
import urllib.request
from email.utils import formatdate

CONTA = "devstoreaccount1"
CHAVE = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw=="

nome = sys.argv[1]
cabecalhos = {"x-ms-blob-public-access": "blob", "x-ms-date": formatdate(usegmt=True), "x-ms-version": "2021-08-06"}
assinar = "PUT\n\n\n\n\n\n\n\n\n\n\n\n" + "".join("%s:%s\n" % (k, cabecalhos[k]) for k in sorted(cabecalhos)) + \
    "/%s/%s/%s\nrestype:container" % (CONTA, CONTA, nome)
assinatura = base64.b64encode(hmac.new(base64.b64decode(CHAVE), assinar.encode(), hashlib.sha256).digest()).decode()
pedido = urllib.request.Request("http://127.0.0.1:10000/%s/%s?restype=container" % (CONTA, nome), method="PUT",
                                headers=dict(cabecalhos, Authorization="SharedKey %s:%s" % (CONTA, assinatura)))
try:
    urllib.request.urlopen(pedido)
    print("contêiner %s criado" % nome)
except urllib.error.HTTPError as e:
    if e.code != 409:
        raise
    print("contêiner %s já existe" % nome)
