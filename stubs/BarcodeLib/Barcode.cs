// Stand-in for the BarcodeLib package (not served by the NuGet registry here): only the members
// GalteVan calls, encoding through ZXing.Net (Code39Writer gives the bars, System.Drawing draws them).
using System.Collections.Generic;
using System.Drawing;
using ZXing;
using ZXing.OneD;

namespace BarcodeLib
{
    public enum TYPE { CODE39 }

    public enum AlignmentPositions { CENTER }

    public class Barcode
    {
        public bool IncludeLabel { get; set; }
        public AlignmentPositions Alignment { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public RotateFlipType RotateFlipType { get; set; }
        public Color BackColor { get; set; } = Color.White;
        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>Draws the CODE39 bars of data centred in a Width x Height image, the text under
        /// them when IncludeLabel, then applies RotateFlipType.</summary>
        public Image Encode(TYPE type, string data)
        {
            // One pixel per module and no margin: the row of the matrix is the bar pattern.
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } };
            var bars = new Code39Writer().encode(data, BarcodeFormat.CODE_39, 0, 1, hints);
            int cols = bars.Width;
            float module = Width >= cols ? Width / cols : Width / (float)cols;
            float left = (Width - module * cols) / 2;

            var bmp = new Bitmap(Width, Height);
            using (var g = Graphics.FromImage(bmp))
            using (var dark = new SolidBrush(ForeColor))
            {
                g.Clear(BackColor);
                int barHeight = Height;
                if (IncludeLabel)
                {
                    using (var font = new Font(FontFamily.GenericMonospace, System.Math.Max(6, Height / 6), GraphicsUnit.Pixel))
                    {
                        int textHeight = (int)System.Math.Ceiling(font.GetHeight(g));
                        barHeight = System.Math.Max(1, Height - textHeight);
                        var centred = new StringFormat { Alignment = StringAlignment.Center };
                        g.DrawString(data, font, dark, new RectangleF(0, barHeight, Width, textHeight), centred);
                    }
                }
                for (int x = 0; x < cols; x++)
                {
                    if (!bars[x, 0]) continue;
                    int run = 1;
                    while (x + run < cols && bars[x + run, 0]) run++;
                    g.FillRectangle(dark, left + x * module, 0, run * module, barHeight);
                    x += run;
                }
            }
            bmp.RotateFlip(RotateFlipType);
            return bmp;
        }
    }
}
