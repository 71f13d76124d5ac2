"""Stand-in dos sites do fornecedor que a GalteVan chama: licenças, atualizações e downloads.

Hosts: license.example, portal.vendor.example, www/gd/min.vendor.example, www/gd.fornecedor.example e
downloads.example (HTTPS). Pasta própria: <--dados>/fornecedor/, com os arquivos que os testes põem;
cada pedido é anotado em pedidos.log ("MÉTODO esquema://host caminho[?query] corpo").

- Licença, que é sempre recusada (nenhuma chave é feita aqui):
  - .../validar.aspx (Licenca.baixaChave e AssociarChave): a página sem a chave cifrada em lblSaida;
  - POST .../wsClientes.asmx (SOAP wsClientes; o config do programa aponta o endpoint para cá): a
    resposta da operação sem resultado (getLicenca devolve nenhuma licença);
  - .../Licencas/GetLicenca/... (Funcoes.getLicenca): 403.
- .../getDados.aspx?app=A&pasta=N (Funcoes.baixarPasta, verificaAtualizacaoApp): XML com os arquivos de
  <host>/install/A/dados (pasta=2, nomes "/sub/arq") ou de <host>/install/A (as outras): nome, tamanho,
  data de modificação (dd/MM/yyyy HH:mm) e versão (o texto de <arquivo>.versao, se houver).
- O resto: o arquivo <host><caminho>[?query] da pasta (manifestos .application, install/<app>/<arq>,
  VerificaAtualizacao/<serial>/<app>, getImagem.aspx?cmp=..&nm=.., dicomdp.exe.deploy), ou 404.
"""
import os
import time
from xml.sax.saxutils import escape

HOSTS = {"license.example", "portal.vendor.example", "www.vendor.example", "gd.vendor.example",
         "min.vendor.example", "www.fornecedor.example", "gd.fornecedor.example", "downloads.example"}
RECUSA = '<html><body><span id="lblSaida">Licença não encontrada para esta máquina</span></body></html>'
SOAP = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/">'
        '<soap:Body><%sResponse xmlns="http://tempuri.org/" /></soap:Body></soap:Envelope>')


def listar(base, dados):
    itens = []
    for raiz, _, arquivos in os.walk(base):
        for a in sorted(arquivos):
            f = os.path.join(raiz, a)
            if a.endswith(".versao"):
                continue
            versao = open(f + ".versao").read().strip() if os.path.exists(f + ".versao") else ""
            nome = "/" + os.path.relpath(f, base) if dados else a
            data = time.strftime("%d/%m/%Y %H:%M", time.localtime(os.path.getmtime(f)))
            itens.append("<arq><nome>%s</nome><tamanho>%d</tamanho><data>%s</data><versao>%s</versao></arq>"
                         % (escape(nome), os.path.getsize(f), data, escape(versao)))
        if not dados:
            break
    return "<arqs>%s</arqs>" % "".join(itens)


def atender(p):
    if p.host not in HOSTS:
        return None
    pasta = os.path.join(p.cfg.dados, "fornecedor")
    os.makedirs(pasta, exist_ok=True)
    query = "&".join("%s=%s" % kv for kv in p.query.items())
    alvo = p.caminho + ("?" + query if query else "")
    with open(os.path.join(pasta, "pedidos.log"), "a") as log:
        log.write("%s %s://%s%s %s\n" % (p.metodo, p.esquema, p.host, alvo, " ".join(p.corpo.decode("utf-8", "replace").split())))
    if p.caminho.endswith("/validar.aspx"):
        return 200, "text/html; charset=utf-8", RECUSA
    if p.caminho.endswith(".asmx") and p.metodo == "POST":
        operacao = (p.cabecalhos.get("SOAPAction") or "").strip('"').rsplit("/", 1)[-1]
        return 200, "text/xml; charset=utf-8", SOAP % operacao
    if "/Licencas/GetLicenca/" in p.caminho:
        return 403, "text/plain; charset=utf-8", "licença recusada"
    if p.caminho.endswith("/getDados.aspx"):
        base = os.path.join(pasta, p.host + os.path.dirname(p.caminho), p.query.get("app", ""))
        dados = p.query.get("pasta") == "2"
        return 200, "text/xml; charset=utf-8", listar(os.path.join(base, "dados") if dados else base, dados)
    arquivo = os.path.realpath(os.path.join(pasta, p.host + alvo))
    if arquivo.startswith(os.path.realpath(pasta) + os.sep) and os.path.isfile(arquivo):
        with open(arquivo, "rb") as f:
            return 200, "application/octet-stream", f.read()
    return 404, "text/plain", "nao encontrado"
