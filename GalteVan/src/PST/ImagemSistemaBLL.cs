/*
 * Keeps an in-memory list of ImagemSistema records read from ".ims" files, handing the folder, the
 * list and the "ims" extension to the base PSTE's setaCaminho. Reading and writing go through the
 * base Carregar and Salvar with version 1, and Deleta removes a record's file from disk.
 */
using System.Collections.Generic;
using GalteVan.dmp;
using System.IO;

namespace GalteVan.PST
{
    public class ImagemSistemaBLL : PSTE, IPST<ImagemSistema>
    {
        List<ImagemSistema> lista = null;
        ImagemSistema Atual = null;

        public ImagemSistemaBLL(string caminho)
        {
            lista = new List<ImagemSistema>();
            setaCaminho(caminho);
        }

        private const int VERSION = 1;
        public ImagemSistema Carregar(string fileName)
        {
            return (ImagemSistema)Carregar(fileName, VERSION);
        }

        public ImagemSistema Criar()
        {
            return new ImagemSistema();
        }

        public List<ImagemSistema> listar()
        {
            return lista;
        }

        public void setaCaminho(string caminho)
        {
            setaCaminho<ImagemSistema>(caminho, lista,"ims");
        }

        public void Salvar(ImagemSistema dados)
        {
            // A record with no file name gets one built from its Id, e.g. Id 7 gives
            // "[dados]\7.ims", and keeps it, so later saves write to the same file.
            if ((dados._NomeArquivo ?? "") == "") dados._NomeArquivo = "[dados]\\" + dados.Id.ToString() + ".ims";
            Salvar(dados, dados._NomeArquivo);
        }

        public void setaObjeto(ImagemSistema imagem)
        {
            Atual = imagem;
        }

        public void Deleta(ImagemSistema imagem)
        {
            // Only the file is deleted; the record stays in lista.
            File.Delete(imagem._NomeArquivo);
        }
    }


}
