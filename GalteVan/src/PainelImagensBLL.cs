/*
 * Builds a list of PainelImagens panels from the image files in a folder, putting qt files into
 * each panel and starting a new one when it fills. The box size in largura and altura is passed to
 * every panel created. The folder constructors load right away unless pasta is null or empty.
 * filtrar then selects panels by text in their file names.
 */
namespace GalteVan
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;

    public class PainelImagensBLL
    {

        public List<PainelImagens> lista;

        private int largura;
        private int altura;

        public PainelImagensBLL()
        {
            altura = 80;
            largura = 80;
            lista = new List<PainelImagens>();
        }

        public PainelImagensBLL(int w, int h)
        {
            altura = h;
            largura = w;
            lista = new List<PainelImagens>();
        }

        public PainelImagensBLL(string pasta, string extensao, string prefixo, int qt)
        {
            altura = 80;
            largura = 80;
            lista = new List<PainelImagens>();
            if ((pasta ?? "")!="")
            AdicionaPasta(pasta, extensao, prefixo, qt);
        }

        public PainelImagensBLL(string pasta, string extensao, string prefixo, int qt,  int w, int h, string filtro = "", int ordem = 0)
        {
            altura = h;
            largura = w;
            lista = new List<PainelImagens>();
            if ((pasta ?? "")!="")
            AdicionaPasta(pasta, extensao, prefixo, qt, filtro, ordem);
        }

        public void Limpar()
        {
            if (lista != null)
            {
                // Swaps in a new empty list; a null list stays null.
                lista = new List<PainelImagens>();
            }
        }
        public void AdicionaPasta(string pasta, string extensao, string prefixo, int qt)
        {
            AdicionaPasta(pasta, extensao, prefixo, qt, "", 0);
        }
        public void AdicionaPasta(string pasta, string extensao, string prefixo, int qt,   string filtro,  int ordem = 0)
        {
            DirectoryInfo di = new DirectoryInfo(pasta);
            // GetFiles matches prefixo*.extensao, and the loop then keeps only names that contain
            // a known image or PDF extension.
            FileInfo[] fil = di.GetFiles(prefixo + "*." + extensao);


            PainelImagens p = new PainelImagens(largura, altura);
            int cont = 1;
            var listFinal = fil.ToList();
            // ordem 1 puts the most recently written files first; any other value keeps the order
            // GetFiles returned.
            if (ordem == 1 )
                listFinal = fil.OrderByDescending(arq => arq.LastWriteTime).ToList();
            foreach (FileInfo f in listFinal)
            {
                // When listing jpg files, a jpg with a same-named .rel file beside it is left out.
                if (extensao.ToLower()=="jpg" && File.Exists(f.FullName.ToLower().Replace(".jpg",".rel"))) continue;
                    if (f.Name.ToLower().Contains(".jpg") || f.Name.ToLower().Contains(".png") || f.Name.ToLower().Contains(".bmp") || f.Name.ToLower().Contains(".tif") ||
                    f.Name.ToLower().Contains(".gif") || f.Name.ToLower().Contains(".pdf"))
                {
                    // Case-insensitive substring test; an empty filtro matches every name.
                    if (f.Name.ToLower().Contains(filtro.ToLower()))
                    {
                        // cont is the slot the file goes into. With qt above 10, the files counted
                        // past the tenth fill no slot. With qt of 0 or less, nothing is assigned
                        // and no panel is added.
                        if (cont == 1 && cont <= qt) p.Imagem1 = pasta + Path.DirectorySeparatorChar + f.Name;
                        if (cont == 2 && cont <= qt) p.Imagem2 = pasta + Path.DirectorySeparatorChar + f.Name;
                        if (cont == 3 && cont <= qt) p.Imagem3 = pasta + Path.DirectorySeparatorChar + f.Name;
                        if (cont == 4 && cont <= qt) p.Imagem4 = pasta + Path.DirectorySeparatorChar + f.Name;
                        if (cont == 5 && cont <= qt) p.Imagem5 = pasta + Path.DirectorySeparatorChar + f.Name;
                        if (cont == 6 && cont <= qt) p.Imagem6 = pasta + Path.DirectorySeparatorChar + f.Name;
                        if (cont == 7 && cont <= qt) p.Imagem7 = pasta + Path.DirectorySeparatorChar + f.Name;
                        if (cont == 8 && cont <= qt) p.Imagem8 = pasta + Path.DirectorySeparatorChar + f.Name;
                        if (cont == 9 && cont <= qt) p.Imagem9 = pasta + Path.DirectorySeparatorChar + f.Name;
                        if (cont == 10 && cont <= qt) p.Imagem10 = pasta + Path.DirectorySeparatorChar + f.Name;

                        // Example: qt 4 and 9 matching files give panels of 4, 4 and 1 images; the
                        // last one is added after the loop.
                        if (cont == qt)
                        {
                            lista.Add(p);
                            p = new PainelImagens(largura, altura);
                            cont = 1;
                        }
                        else
                            cont++;
                    }
                }
            }
            // The leftover panel is added only if it got a first image, so the fresh empty panel
            // made after a full one is not added.
            if ((p.Imagem1 ?? "") != "") lista.Add(p);
        }

        public int Largura
        {
            get
            {
                return largura;
            }
            set
            {
                // A new size affects only panels built afterwards, since each PainelImagens keeps
                // the size it was created with.
                largura = value;
            }
        }
        public int Altura
        {
            get
            {
                return altura;
            }
            set
            {
                altura = value;
            }
        }

        public List<PainelImagens> filtrar(string filtro)
        {
            // Returns the same panel objects in a new list. Only the file name part is tested, so
            // folder text never matches. With an empty filtro every panel matches, since any name,
            // even an empty slot's, contains the empty string.
            List<PainelImagens> plnFiltrado = new List<PainelImagens>();
            // Keeps the panels with a file name that contains the text, as AdicionaPasta's filtro.
            foreach (PainelImagens p in lista)
                if (new[] { p.Imagem1, p.Imagem2, p.Imagem3, p.Imagem4, p.Imagem5, p.Imagem6, p.Imagem7, p.Imagem8, p.Imagem9, p.Imagem10 }.Any(n => Path.GetFileName(n ?? "").ToLower().Contains(filtro.ToLower())))
                    plnFiltrado.Add(p);
            return plnFiltrado;
        }
    }

}
