#!/usr/bin/env python3
"""Stand-in dos servidores de fora desta máquina (servidor da clínica, serviços e site do fornecedor).

Um só programa, só com a biblioteca padrão do Python, sobre uma pasta de dados própria. Escuta em
127.0.0.1 (HTTP nas portas dadas, HTTPS na porta 443 com o certificado dado) e passa cada pedido aos
módulos desta pasta (cada um atende os hosts e caminhos do seu serviço); os nomes dos hosts chegam
aqui pelo /etc/hosts (stubs/iniciar.sh). Usuário e senha da conta vêm da linha de comando.

    python3 servidor.py --dados DIR --usuario U --senha S [--http 80,8888] [--https 443 --cert C --chave K]
"""
import argparse
import http.server
import os
import ssl
import sys
import threading
from urllib.parse import urlsplit, parse_qs

sys.path.insert(0, os.path.dirname(os.path.abspath(__file__)))
MODULOS = []


class Pedido:
    def __init__(self, h, cfg):
        self.metodo = h.command
        self.esquema = "https" if isinstance(h.connection, ssl.SSLSocket) else "http"
        self.host = (h.headers.get("Host") or "").split(":")[0].lower()
        partes = urlsplit(h.path)
        self.caminho = partes.path
        self.query = {k: v[0] for k, v in parse_qs(partes.query, keep_blank_values=True).items()}
        self.cabecalhos = h.headers
        n = int(h.headers.get("Content-Length") or 0)
        self.corpo = h.rfile.read(n) if n else b""
        self.cfg = cfg


class Atendente(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def atender(self):
        p = Pedido(self, self.server.cfg)
        resposta = None
        for m in MODULOS:
            resposta = m.atender(p)
            if resposta is not None:
                break
        status, tipo, corpo = resposta or (404, "text/plain", b"nao encontrado")
        if isinstance(corpo, str):
            corpo = corpo.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", tipo)
        self.send_header("Content-Length", str(len(corpo)))
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(corpo)

    do_GET = do_POST = do_PUT = do_HEAD = atender

    def log_message(self, formato, *args):
        sys.stderr.write("%s %s\n" % (self.headers.get("Host") if self.headers else "", formato % args))


def main():
    a = argparse.ArgumentParser()
    a.add_argument("--dados", required=True)
    a.add_argument("--usuario", required=True)
    a.add_argument("--senha", required=True)
    a.add_argument("--http", default="80,8888")
    a.add_argument("--https", type=int, default=0)
    a.add_argument("--cert")
    a.add_argument("--chave")
    cfg = a.parse_args()
    os.makedirs(cfg.dados, exist_ok=True)
    for nome in sorted(os.listdir(os.path.dirname(os.path.abspath(__file__)))):
        if nome.endswith(".py") and nome != "servidor.py":
            MODULOS.append(__import__(nome[:-3]))
    __import__("clinica").pasta(cfg)  # o exemplo da clínica já está lá antes do primeiro pedido
    servidores = []
    for porta in [int(x) for x in cfg.http.split(",") if x]:
        servidores.append(http.server.ThreadingHTTPServer(("127.0.0.1", porta), Atendente))
    if cfg.https:
        s = http.server.ThreadingHTTPServer(("127.0.0.1", cfg.https), Atendente)
        ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        ctx.load_cert_chain(cfg.cert, cfg.chave)
        s.socket = ctx.wrap_socket(s.socket, server_side=True)
        servidores.append(s)
    for s in servidores:
        s.cfg = cfg
        threading.Thread(target=s.serve_forever, daemon=True).start()
    print("servidor pronto", flush=True)
    threading.Event().wait()


if __name__ == "__main__":
    main()
