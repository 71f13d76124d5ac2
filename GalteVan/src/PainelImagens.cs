/*
 * Holds up to ten image file names, each with a thumbnail sized to a box of largura by altura
 * pixels. Setting an Imagem property calls setaValores, which loads the file (PDFs through
 * Funcoes.GetPdfThumbnail) and scales it. The result goes into the bmp slot that the matching img
 * property returns. Properties use slots 1 to 10; none reads or writes slot 0.
 */
namespace GalteVan
{
    using System;
    using System.Drawing;

    public class PainelImagens
    {
        private int largura;
        private int altura;
        /// <summary>
        /// Eleven entries, so that index 1 to 10 matches the property number.
        /// </summary>
        private string[] imagem = new string[11];
        private Bitmap[] bmp = new Bitmap[11];

        private void setaValores(int indice, string nome)
        {
            try
            {
                imagem[indice] = nome;
                Bitmap novaBmp;

                // The test is on the lower-cased name, so ".PDF" also takes the PDF thumbnail
                // path.
                if (nome.ToLower().EndsWith(".pdf"))
                    novaBmp = Funcoes.GetPdfThumbnail(nome);
                else

                    using (Bitmap b1 = new Bitmap(nome))
                    {
                        // Copying into a new Bitmap and disposing the one opened from the file
                        // lets GDI+ release the file, which it keeps locked while a Bitmap made
                        // from it is alive.
                        novaBmp = new Bitmap(b1);
                        b1.Dispose();
                    }


                int w = largura;
                int h = altura;

                // Only the longer side is fitted and the aspect ratio is kept. A landscape image
                // takes width largura with a scaled height; a portrait or square one takes height
                // altura with a scaled width. With an 80x80 box, 1600x1200 becomes 80x60 and
                // 1200x1600 becomes 60x80.
                if (novaBmp.Width > novaBmp.Height)
                {
                    double proporcional = (double)novaBmp.Height / (double)novaBmp.Width;
                    h = Convert.ToInt32(w * proporcional);
                }
                else
                {
                    double proporcional = (double)novaBmp.Width / (double)novaBmp.Height;
                    w = Convert.ToInt32(h * proporcional);
                }

                bmp[indice] = new System.Drawing.Bitmap(novaBmp.GetThumbnailImage(w, h, null, System.IntPtr.Zero));
                novaBmp.Dispose();
            }
            catch (Exception er)
            {
                // On any failure, including a null or unreadable name, the error is logged. The
                // slot keeps the name and gets a blank bitmap of the full box size.
                ArqLog.GeraLog("GalteVan", Funcoes.pastaTORTEZA + "galtevan.log", er);
                imagem[indice] = nome;
                bmp[indice] = new System.Drawing.Bitmap(largura, altura);

            }
        }

         public PainelImagens()
        {
            altura = 80;
            largura = 80;
            // Each slot starts as a 1x1 bitmap, so the img properties return a bitmap even before
            // an image is set.
            for (int i = 0; i < 11; i++)
            {
                bmp[i] = new System.Drawing.Bitmap(1,1);
            }
        }

        /// <summary>
        /// w and h become the box that every later setaValores call scales to.
        /// </summary>
        public PainelImagens(int w, int h)
        {
            altura = h;
            largura = w;
            for (int i = 0; i < 11; i++)
            {
                bmp[i] = new System.Drawing.Bitmap(1,1);
            }
        }


        public string Imagem1
        {
            get
            {
                return imagem[1];
            }
            set
            {
                setaValores(1, value);
            }
        }
        public string Imagem2
        {
            get
            {
                return imagem[2];
            }
            set
            {
                setaValores(2, value);
            }
        }

        public string Imagem3
        {
            get
            {
                return imagem[3];
            }
            set
            {
                setaValores(3, value);
            }
        }

        public string Imagem4
        {
            get
            {
                return imagem[4];
            }
            set
            {
                setaValores(4, value);
            }
        }

        public string Imagem5
        {
            get
            {
                return imagem[5];
            }
            set
            {
                setaValores(5, value);
            }
        }

        public string Imagem6
        {
            get
            {
                return imagem[6];
            }
            set
            {
                setaValores(6, value);
            }
        }
        public string Imagem7
        {
            get
            {
                return imagem[7];
            }
            set
            {
                setaValores(7, value);
            }
        }

        public string Imagem8
        {
            get
            {
                return imagem[8];
            }
            set
            {
                setaValores(8, value);
            }
        }

        public string Imagem9
        {
            get
            {
                return imagem[9];
            }
            set
            {
                setaValores(9, value);
            }
        }

        public string Imagem10
        {
            get
            {
                return imagem[10];
            }
            set
            {
                setaValores(10, value);
            }
        }

        public Bitmap img1
        {
            get { return bmp[1]; }
        }
        public Bitmap img2
        {
            get { return bmp[2]; }
        }
        public Bitmap img3
        {
            get { return bmp[3]; }
        }
        public Bitmap img4
        {
            get { return bmp[4]; }
        }
        public Bitmap img5
        {
            get { return bmp[5]; }
        }

        public Bitmap img6
        {
            get { return bmp[6]; }
        }
        public Bitmap img7
        {
            get { return bmp[7]; }
        }

        public Bitmap img8
        {
            get { return bmp[8]; }
        }
        public Bitmap img9
        {
            get { return bmp[9]; }
        }
        public Bitmap img10
        {
            get { return bmp[10]; }
        }
    }
}
