/*
 * Static graphics helpers with no shared fields. geraQR and CreateQrCode both encode text as a QR
 * code at error-correction level H, but size it differently: geraQR draws at a fixed module size
 * onto a bitmap sized from the text length, and CreateQrCode renders at a fixed 200 px code size
 * through an in-memory PNG. geraQrMelvaVo and geraQrAppSO build the text to encode and then call
 * one of those two. GerarJPG rasterizes a report page through Graficos into a JPEG file, and
 * CompactImage re-encodes an image as JPEG bytes. GerarJPG and geraQrAppSO read
 * Configuracoes.ativo, so that must be set before either is called.
 */
using Gma.QrCodeNet.Encoding;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace GalteVan
{
    public class FuncoesGraficas
    {
        /// <summary>
        /// Native entry point in evolshared.dll that takes input and output paths, a radius and an
        /// amount. It is only reached through the public AplicarSharpen wrapper.
        /// </summary>
        [DllImport("evolshared.dll")]
        private static extern string aplicarSharpen(
           string input, string output, double radius, double amount);

        public static System.Drawing.Image geraQR(string qr)
        {
            // The bitmap side grows with the text length: 100 characters gives 5.4 * 100 = 540 px,
            // and 3 characters gives 16.2, which rounds to 16 px.
            double tamanho = 5.4;
            int w = Convert.ToInt32(tamanho * qr.Length);
            Bitmap bmp = new Bitmap(w, w);
            Graphics g = Graphics.FromImage(bmp);
            try
            {
                QrEncoder enc = new QrEncoder(ErrorCorrectionLevel.H);
                QrCode qrCode = enc.Encode(qr == null ? "" : qr);
                // Each QR module is drawn 8 px square, black on white, with a two-module quiet
                // zone around the code. The drawn size therefore follows the module count, not the
                // bitmap size computed above.
                var QRrenderer = new Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer(new Gma.QrCodeNet.Encoding.Windows.Render.FixedModuleSize(8, Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules.Two), System.Drawing.Brushes.Black, System.Drawing.Brushes.White);
                QRrenderer.Draw(g, qrCode.Matrix);
                g.Dispose();
            }
            catch (Exception)
            {
                // On any encoding or drawing error, the graphics are released and the bitmap is
                // still returned with whatever was drawn so far. The caller owns the bitmap and
                // must dispose it.
                g.Dispose();
            }

            return bmp;
        }
        public static string geraQrPaciente(int idPaciente, int SeqAtendimento)
        {

            int pac = idPaciente * 2;
            int seq = SeqAtendimento * 2;
            int segundo = Math.Abs(pac - seq);
            // Builds six fields, each zero-padded: |pac-seq|, the current second, seq, the current
            // minute, pac, and the current hour. For example, idPaciente=10 and SeqAtendimento=3
            // give pac=20, seq=6 and segundo=14, so the code is "000014" + ss + "000006" + mm +
            // "000020" + hh, 26 characters in all. A value above 999999 widens its field past six
            // digits, and a negative one adds a sign.
            string codigo = segundo.ToString("000000") + DateTime.Now.Second.ToString("00") + seq.ToString("000000") + DateTime.Now.Minute.ToString("00") + pac.ToString("000000") + DateTime.Now.Hour.ToString("00");
            return codigo;
        }

        public static System.Drawing.Image geraQrMelvaVo(int idPaciente, int SeqAtendimento, string complemento, string pasta)
        {
            // The folder, the generated patient code and complemento are inserted into the portal
            // URL's query string exactly as given. The resulting text is then drawn with geraQR.
            string qr = string.Format("http://portal.example/w/p/?cli={0}&pac={1}&c={2}", pasta, geraQrPaciente(idPaciente, SeqAtendimento), complemento);
            return geraQR(qr);
           
        }
        public static Image geraQrAppSO(string idPaciente)
        {
            // Joins the active license id and the patient id with a semicolon and passes them
            // through Criptografia.EncryptTORTEZA. The result goes into a portal URL that
            // CreateQrCode renders.
            string qr = Criptografia.EncryptTORTEZA(Configuracoes.ativo.LicencaAtiva.Id.ToString() + ";" + idPaciente);
            return CreateQrCode(string.Format("http://portal.example/k/?{0}",qr));
        }

        public static System.Drawing.Image CreateQrCode(string text)
        {
            int size = 200;

            var encoder = new QrEncoder(ErrorCorrectionLevel.H);
            QrCode qrCode = new QrCode();

            // For QR Code encoding
            encoder.TryEncode(text, out qrCode);
            // FixedCodeSize fits the whole code, quiet zone included, into 200 px, whatever the
            // length of the text.
            var _render = new Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer(new Gma.QrCodeNet.Encoding.Windows.Render.FixedCodeSize(size, Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules.Two), System.Drawing.Brushes.Black, System.Drawing.Brushes.White);
            using (var stream = new MemoryStream())
            {
                _render.WriteToStream(qrCode.Matrix, ImageFormat.Png, stream);

                // A Bitmap read from a stream depends on that stream. Copying it into a new
                // 200x200 Bitmap gives an image that stays usable after both using blocks dispose
                // the stream and the temporary bitmap.
                using (var bitmap = new Bitmap(stream))
                {
                    return new Bitmap(bitmap, new Size(size, size));
                }
            }
        }

        public static void GerarJPG(
          dmp.RelatorioTORTEZA rel,
          Dictionary<string, string> dicionario,
          int seqAtend,
          string destino)
        {
            try
            {

                Graficos grafico = new Graficos();
                grafico.CaminhoTema = Configuracoes.ativo.PastaTema;
                // If no theme folder is configured, a fixed default theme folder is used instead.
                if ((grafico.CaminhoTema ?? "") == "") grafico.CaminhoTema = @"c:\torteza\pastacomum\tema";
                grafico.PrefixoTORTEZA = Configuracoes.ativo.CaminhoDados;
                grafico.setDicionario(new Dictionary<string, string>(), Configuracoes.ativo.LicencaAtiva);

                foreach (KeyValuePair<String, String> par in dicionario)
                {
                    grafico.AddDicionario(par.Key, par.Value);
                }

                if (!Directory.Exists(Path.GetDirectoryName(destino))) Directory.CreateDirectory(Path.GetDirectoryName(destino));
                // A page with zero width or height is treated as 210 x 297 mm, A4 portrait. Note
                // that the defaults are written back into rel, so the caller sees them.
                if (rel.Largura == 0 || rel.Altura == 0)
                {
                    rel.Altura = 297;
                    rel.Largura = 210;
                }

                // The initial 100 is always overwritten: the report's own resolution is used when
                // it is nonzero, and 320 dpi otherwise.
                double rez = 100;
                if (rel.Resolucao != 0)
                {
                    rez = rel.Resolucao;
                }
                else
                {
                    rez = 320;
                }

                // Millimetres are converted to pixels through inches. At 320 dpi, 210 mm becomes
                // 210 / 25.4 * 320 = 2645.7, which rounds to 2646 px, and 297 mm becomes 3741.7,
                // which rounds to 3742 px.
                Bitmap img = new Bitmap(Convert.ToInt32((rel.Largura / 25.4) * rez), Convert.ToInt32((rel.Altura / 25.4) * rez));
                img.SetResolution((int)rez, (int)rez);

                Graphics _g = Graphics.FromImage(img);
                System.Drawing.Brush sb = (new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(rel.CorFundo)));

                // A background colour of 0 is painted as opaque black rather than as ARGB 0, which
                // would be fully transparent.
                _g.FillRectangle(rel.CorFundo == 0 ? System.Drawing.Brushes.Black : sb, 0, 0, img.Width, img.Height);
                grafico.PrefixoImagemAtendimento = Configuracoes.ativo.ImagensAtendimento(seqAtend, false);
                grafico.ModoEditor = false;
                grafico.Item = rel.Desenhos;
                // Drawings are scaled relative to 96 dpi: 320 dpi gives a zoom of 320 / 96 * 100,
                // about 333.3.
                grafico.Zoom = Convert.ToSingle((rez / 96) * 100);
                grafico.setNomeRel(Path.GetFileNameWithoutExtension(rel._NomeArquivo));
                grafico.Desenhar(_g);


                System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;

                EncoderParameters myEncoderParameters = new EncoderParameters(1);
                // The page is saved as JPEG at quality 95, using the codec whose format id matches
                // JPEG.
                EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 95L);

                // Save the bitmap as a JPG file with specific quality setting
                myEncoderParameters.Param[0] = myEncoderParameter;

                var jpgEncoder = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders().Where(c => c.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid).FirstOrDefault();
                img.Save(destino, jpgEncoder, myEncoderParameters);

                _g.Dispose();
                sb.Dispose();
                img.Dispose();
            }
            catch (Exception ex)
            {
                // Any failure is written to the application log and not rethrown, so the caller
                // gets no signal that the file was not produced.
                ArqLog.GeraLog(GalteVan.Configuracoes.ativo.PrefixoAPP, "Log", ex.StackTrace + " - " + ex.Message);
            }
        }

        public static Byte[] CompactImage(System.Drawing.Image image, long qualidade = 95, string arquivo = "")
        {
            try
            {
                // The copy keeps the source's pixel size. SetResolution then restores the source's
                // DPI metadata on that copy.
                using (Bitmap copia = new Bitmap(Graficos.Dpi96(image), new Size(image.Width, image.Height)))
                using (var stream = new MemoryStream())
                {
                    copia.SetResolution(image.HorizontalResolution, image.VerticalResolution);

                    System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;

                    EncoderParameters myEncoderParameters = new EncoderParameters(1);
                    EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, qualidade);

                    // Save the bitmap as a JPG file with specific quality setting
                    myEncoderParameters.Param[0] = myEncoderParameter;

                    var jpgEncoder = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders().Where(c => c.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid).FirstOrDefault();
                    copia.Save(stream, jpgEncoder, myEncoderParameters);
                    // When a file path is given, the same JPEG encoding is also written to that
                    // file, in addition to the returned bytes.
                    if (arquivo != "") copia.Save(arquivo, jpgEncoder, myEncoderParameters);
                    return stream.ToArray();
                }
            }
            catch
            {
                // Any failure, including a save to an unwritable path, makes the method return
                // null instead of throwing.
                return null;
            }
        }

        /// <summary>
        /// Simplifies a point list by recursive split at the farthest point with zero tolerance, so
        /// points lying on the line between their neighbours are dropped. For example,
        /// (0,0),(5,0),(10,0),(10,10) becomes (0,0),(10,0),(10,10).
        /// </summary>
        public static Point[] ReduzirPontos(Point[] existingPolygon)
        {
            if (existingPolygon == null || existingPolygon.Length < 3) return existingPolygon;


            Int32 firstPointLocation = 0;
            Int32 lastPointLocation = existingPolygon.Length - 1;

            List<Int32> pointIndexesToKeep = new List<Int32>();

            //Include first and last point of polygon
            pointIndexesToKeep.Add(firstPointLocation);
            pointIndexesToKeep.Add(lastPointLocation);

            // For a closed shape, trailing copies of the first point are skipped so the split line
            // is not zero-length. The original last index is still kept above, and so is the last
            // distinct point, the end of that split line.
            while (lastPointLocation > firstPointLocation && existingPolygon[firstPointLocation].Equals(existingPolygon[lastPointLocation]))
            {
                lastPointLocation--;
            }
            if (!pointIndexesToKeep.Contains(lastPointLocation)) pointIndexesToKeep.Add(lastPointLocation);

            // The trimmed last index is passed as the split end, but the original last index is
            // already in the keep list, so a closing point is still returned.
            ReducePoints(existingPolygon.ToList<Point>(), firstPointLocation, lastPointLocation, 0.0, ref pointIndexesToKeep);



            // The recursion adds indexes out of order. Sorting restores the original path order
            // before the points are mapped back.
            pointIndexesToKeep.Sort();

            return pointIndexesToKeep.Select(index => existingPolygon[index]).ToArray();


        }

        /// <summary>
        /// Finds the point between firstPoint and lastPoint that is farthest from the line joining
        /// them. If it lies farther than the tolerance, its index is kept and both halves are split
        /// again. The loop includes firstPoint itself, whose distance is 0.
        /// </summary>
        private static void ReducePoints(List<Point> points, Int32 firstPoint, Int32 lastPoint, Double tolerance, ref List<Int32> pointIndexesToKeep)
        {
            Double maxDistance = 0;
            Int32 indexFarthest = 0;

            for (Int32 index = firstPoint; index < lastPoint; index++)
            {
                Double distance = PerpendicularDistance(points[firstPoint], points[lastPoint], points[index]);
                if (distance > maxDistance)
                {
                    maxDistance = distance;
                    indexFarthest = index;
                }
            }

            // indexFarthest stays 0 when no point had a positive distance, so that check stops the
            // recursion for a straight run.
            if (maxDistance > tolerance && indexFarthest != 0)
            {
                //Add the largest point that exceeds the tolerance
                pointIndexesToKeep.Add(indexFarthest);

                ReducePoints(points, firstPoint, indexFarthest, tolerance, ref pointIndexesToKeep);
                ReducePoints(points, indexFarthest, lastPoint, tolerance, ref pointIndexesToKeep);
            }
        }

        private static Double PerpendicularDistance(Point Point1, Point Point2, Point Point)
        {
            //Area = |(1/2)(x1y2 + x2y3 + x3y1 - x2y1 - x3y2 - x1y3)|   *Area of triangle
            //Base = v((x1-x2)²+(y1-y2)²)                               *Base of Triangle*
            //Area = .5*Base*H                                          *Solve for height
            //Height = Area/.5/Base

            Double area = Math.Abs(.5 * (Point1.X * Point2.Y + Point2.X * Point.Y + Point.X * Point1.Y - Point2.X * Point1.Y - Point.X * Point2.Y - Point1.X * Point.Y));
            Double bottom = Math.Sqrt(Math.Pow(Point1.X - Point2.X, 2) + Math.Pow(Point1.Y - Point2.Y, 2));
            // The height is twice the triangle area divided by the base. When the two line ends
            // coincide, the base is 0 and the result is NaN or infinity.
            Double height = area / bottom * 2;

            return height;
        }

        /// <summary>
        /// Each colour channel, in the 0 to 1 range, is multiplied by contraste and then shifted by
        /// brilho - 1, while alpha is left unchanged. For example, brilho 1.2 and contraste 1 turn
        /// a channel of 0.5 into 0.7.
        /// </summary>
        public static Image BrilhoContraste(Image source, float brilho, float contraste, float gama)
        {
            float valorDeAjusteDoBrilho = brilho - 1.0f;
            float[][] matrizRGB = {
				new float[] {contraste, 0, 0, 0, 0 }, // Vermelho escalonado
				new float[] {0, contraste, 0, 0, 0 }, // Verde escalonado
				new float[] {0, 0, contraste, 0, 0 }, // Azul escalonado
				new float[] {0, 0, 0,         1, 0 }, // Canal alfa - inalterado
				new float[] {valorDeAjusteDoBrilho, valorDeAjusteDoBrilho, valorDeAjusteDoBrilho, 0, 1}};

            // Crie alguns atributos de imagem
            ImageAttributes attributes = new ImageAttributes();

            // Apenas limpe quaisquer valores para todos os canais de cores
            attributes.ClearColorMatrix();

            // Defina a matriz de cores
            attributes.SetColorMatrix(new ColorMatrix(matrizRGB), ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            // A correção de gama é uma coisa totalmente diferente.
            attributes.SetGamma(gama, ColorAdjustType.Bitmap);  // gama

            using (Bitmap ajustedImage = new Bitmap(source.Width, source.Height))
            {
                using (Graphics g = Graphics.FromImage(ajustedImage))
                {
                    g.DrawImage(source,
                                new Rectangle(0, 0, ajustedImage.Width, ajustedImage.Height),
                                0, 0, source.Width, source.Height,
                                GraphicsUnit.Pixel, attributes);
                    attributes.Dispose();
                    // A clone is returned because the using block disposes ajustedImage. The
                    // caller owns the returned image and must dispose it.
                    return (Image)ajustedImage.Clone();
                }
            }
        }

        /// <summary>
        /// Passes its arguments straight to the native routine and returns the string that the
        /// routine gives back.
        /// </summary>
        public static string AplicarSharpen(string entrada, string saida, double raio, double quantidade) {
            return aplicarSharpen(entrada, saida, raio, quantidade);
        }
    }

}
