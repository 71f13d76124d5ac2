"""Stand-in dos servidores da clínica que o TelveVo e a GalteVan chamam (módulo do servidor.py).

- sync-lookup.example e servidor.example: /cli/p/so.ashx?so=<app>&geturl=S (frmMelvavo por HTTPS,
  GalteVan.AcessoSO) dá o endereço do servidor da clínica do app (apps.txt), ou um texto de erro;
- clinica.example (o endereço dado, https://clinica.example para o app "clinica"): /api/mobile/AgendamentoAtendimento/ListaPorLoginProcessoPendente/
  <usuario>/<senha>/<código ou nome> (JSON de AtendimentoMobile), /p/ListDicom.aspx?atd=N (<arqs>),
  /p/getfile.aspx (o arquivo), /p/PostFile.aspx (grava o envio; ovr=J junta os "-part-N");
- https://servico.example/api/v1/Atendimento/SetUltimoUpload (CysaFen): anota user, pwd e uid;
- http://clinica.dominio.com.br:8888/wsZalterexWeb.asmx (fwRemoto, SOAP 1.1): listarSincronizacao, e
  /sinc/<arquivo>, o Link de cada arquivo listado.

Pasta de dados: <dados>/clinica/ (cada arquivo do exemplo que faltar é escrito, na partida e a cada pedido)
    apps.txt            "app endereço" por linha
    atendimentos.json   lista de AtendimentoMobile (Id, SeqAtend, Paciente, Status...)
    exames/<seq>/...    arquivos de cada atendimento (ListDicom, getfile, PostFile)
    sinc/<subPasta>/... arquivos do listarSincronizacao
    ultimoupload.txt    um JSON por SetUltimoUpload
Usuário e senha: a conta da linha de comando do servidor.py.
"""
import base64
import calendar
import fnmatch
import json
import os
import re
import time
import xml.etree.ElementTree as ET
from xml.sax.saxutils import escape

CLINICA = {"clinica.example", "clinica.dominio.com.br"}
JPG = base64.b64decode(
    "/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDAAYEBQYFBAYGBQYHBwYIChAKCgkJChQODwwQFxQYGBcUFhYaHSUfGhsjHBYWICwgIyYnKSopGR8t"
    "MC0oMCUoKSj/2wBDAQcHBwoIChMKChMoGhYaKCgoKCgoKCgoKCgoKCgoKCgoKCgoKCgoKCgoKCgoKCgoKCgoKCgoKCgoKCgoKCgoKCj/wAAR"
    "CAAIAAgDASIAAhEBAxEB/8QAFQABAQAAAAAAAAAAAAAAAAAAAAX/xAAUEAEAAAAAAAAAAAAAAAAAAAAA/8QAFAEBAAAAAAAAAAAAAAAAAAAA"
    "Bv/EABQRAQAAAAAAAAAAAAAAAAAAAAD/2gAMAwEAAhEDEQA/AJABmGP/2Q==")
ENVELOPE = ('<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/"><s:Body>%s</s:Body></s:Envelope>')


def pasta(cfg):
    raiz = os.path.join(cfg.dados, "clinica")
    exemplo = {"apps.txt": b"clinica https://clinica.example\n1 http://clinica.example\n",
               "atendimentos.json": json.dumps([{"Id": 1, "SeqAtend": 42, "Paciente": "Maria Exemplo", "Status": "A",
                                                 "DataAtend": "2025-01-10T09:00:00", "Sexo": "F"}]).encode(),
               "exames/42/serie1/volume.dcdt": b"volume de exemplo\n", "exames/42/serie1/img0001.dcm": b"DICM exemplo\n",
               "exames/42/laudo.pdf": b"%PDF-1.4 exemplo\n", "sinc/000/000042_01.jpg": JPG}
    for nome, dados in exemplo.items():
        if not os.path.exists(os.path.join(raiz, nome)):
            os.makedirs(os.path.dirname(os.path.join(raiz, nome)), exist_ok=True)
            with open(os.path.join(raiz, nome), "wb") as f:
                f.write(dados)
    return raiz


def dentro(base, rel):
    """Caminho de rel dentro de base (None se sair dela)."""
    p = os.path.normpath(os.path.join(base, rel.replace("\\", "/").lstrip("/")))
    return p if p.startswith(os.path.normpath(base) + os.sep) else None


def exame(raiz, atd, nome):
    return dentro(os.path.join(raiz, "exames", str(int(atd))), re.sub(r"^@DCM/", "", nome or ""))


def login(p, usuario, senha):
    return usuario == p.cfg.usuario and senha == p.cfg.senha


def atender(p):
    if p.host not in CLINICA | {"sync-lookup.example", "servidor.example", "servico.example"}:
        return None
    raiz = pasta(p.cfg)
    if p.host in ("sync-lookup.example", "servidor.example") and p.caminho == "/cli/p/so.ashx":
        with open(os.path.join(raiz, "apps.txt")) as f:
            apps = dict(l.split(None, 1) for l in f.read().splitlines() if l.strip())
        app = p.query.get("so", "")
        return 200, "text/plain", apps[app].strip() if app in apps else "Erro: sistema %s nao encontrado" % app
    if p.host == "servico.example" and p.caminho == "/api/v1/Atendimento/SetUltimoUpload":
        dados = json.loads(p.corpo or b"{}")
        aceito = login(p, dados.get("user"), dados.get("pwd"))
        with open(os.path.join(raiz, "ultimoupload.txt"), "a") as f:
            f.write(json.dumps(dict(dados, aceito=aceito)) + "\n")
        return (200, "application/json", "true") if aceito else (401, "application/json", '{"Message":"login invalido"}')
    if p.host not in CLINICA:
        return None
    m = re.match(r"/api/mobile/AgendamentoAtendimento/ListaPorLoginProcessoPendente/([^/]*)/([^/]*)/(.*)$", p.caminho)
    if m:
        if not login(p, m.group(1), m.group(2)):
            return 200, "application/json", '"Erro: usuario ou senha invalidos"'
        with open(os.path.join(raiz, "atendimentos.json")) as f:
            atds = json.load(f)
        busca = m.group(3).strip().lower()
        achados = [a for a in atds if a.get("Status") != "F" and busca and
                   (str(a.get("SeqAtend")) == busca.lstrip("0") or busca in (a.get("Paciente") or "").lower())]
        return 200, "application/json", json.dumps(achados)
    if p.caminho == "/p/ListDicom.aspx":
        base = os.path.join(raiz, "exames", str(int(p.query.get("atd", "0"))))
        if os.path.exists(base) and not os.path.isdir(base):
            return 200, "text/plain", "Erro: a pasta do atendimento nao pode ser lida"
        nomes = [os.path.join(d, n) for d, _, ns in os.walk(base) for n in ns]
        linhas = ["<arq><Name>%s</Name><Size>%d</Size><Date>%s</Date></arq>" % (
            escape(os.path.relpath(n, base).replace(os.sep, "/")), os.path.getsize(n),
            time.strftime("%d/%m/%Y %H:%M", time.localtime(os.path.getmtime(n)))) for n in sorted(nomes)]
        return 200, "text/xml", "<arqs>%s</arqs>" % "".join(linhas)
    if p.caminho == "/p/getfile.aspx":
        arq = exame(raiz, p.query.get("atd", "0"), p.query.get("cmp"))
        if not arq or not os.path.isfile(arq):
            return 404, "text/plain", "Erro! arquivo nao encontrado"
        with open(arq, "rb") as f:
            return 200, "application/octet-stream", f.read()
    if p.caminho == "/p/PostFile.aspx":
        arq = exame(raiz, p.query.get("atd", "0"), p.query.get("nome"))
        if not arq:
            return 200, "text/plain", "Erro! nome fora do atendimento"
        os.makedirs(os.path.dirname(arq), exist_ok=True)
        if p.query.get("ovr") == "J":
            with open(arq, "wb") as f:
                j = 0
                while os.path.isfile("%s-part-%d" % (arq, j)):
                    with open("%s-part-%d" % (arq, j), "rb") as parte:
                        f.write(parte.read())
                    os.remove("%s-part-%d" % (arq, j))
                    j += 1
        else:
            limite = re.search(r'boundary="?([^";]+)', p.cabecalhos.get("Content-Type", ""))
            corpo = p.corpo.split(b"--" + limite.group(1).encode())[1] if limite else p.corpo
            with open(arq, "wb") as f:
                f.write(corpo.split(b"\r\n\r\n", 1)[1][:-2] if limite else corpo)
        if p.query.get("lwt"):
            t = time.mktime(time.strptime(p.query["lwt"], "%Y-%m-%d %H-%M"))
            os.utime(arq, (t, t))
        return 200, "text/plain", "OK"
    if p.caminho.startswith("/sinc/"):
        arq = dentro(os.path.join(raiz, "sinc"), p.caminho[6:])
        if not arq or not os.path.isfile(arq):
            return 404, "text/plain", "nao encontrado"
        with open(arq, "rb") as f:
            return 200, "image/jpeg" if arq.endswith(".jpg") else "application/octet-stream", f.read()
    if p.caminho.lower() == "/wszalterexweb.asmx" and p.metodo == "POST":
        campos = {e.tag.split("}")[-1]: e.text or "" for e in ET.fromstring(p.corpo).iter()}
        if "listarSincronizacao" not in campos:
            return 500, "text/xml; charset=utf-8", ENVELOPE % "<s:Fault><faultcode>s:Client</faultcode><faultstring>operacao nao atendida</faultstring></s:Fault>"
        if not login(p, campos.get("usuario"), campos.get("senha")):
            return 500, "text/xml; charset=utf-8", ENVELOPE % "<s:Fault><faultcode>s:Client</faultcode><faultstring>Usuario ou senha invalidos</faultstring></s:Fault>"
        ini, fim = (calendar.timegm(time.strptime(campos[c][:19], "%Y-%m-%dT%H:%M:%S")) +
                    float(re.match(r"(\.\d+)?", campos[c][19:]).group(0) or 0) for c in ("dataIni", "dataFim"))
        sinc = os.path.join(raiz, "sinc")
        base = dentro(sinc, campos.get("subPasta", "") + "/.") or sinc
        itens = ""
        for d, _, ns in os.walk(base):
            for n in sorted(ns):
                rel = os.path.relpath(os.path.join(d, n), sinc).replace(os.sep, "/")
                if fnmatch.fnmatch(n.lower(), (campos.get("padraoArquivos") or "*").lower()) and ini <= os.path.getmtime(os.path.join(d, n)) < fim:
                    itens += "<ImagensPaciente><Nome>%s</Nome><Link>http://%s/sinc/%s</Link></ImagensPaciente>" % (
                        escape(rel), p.cabecalhos.get("Host"), escape(rel))
        return 200, "text/xml; charset=utf-8", ENVELOPE % (
            '<listarSincronizacaoResponse xmlns="http://tempuri.org/"><listarSincronizacaoResult>%s</listarSincronizacaoResult>'
            "</listarSincronizacaoResponse>" % itens)
    return None
