// Stand-in for the Gma.QrCodeNet.Encoding package's Windows.Render part (not served by the NuGet
// registry here): only the members GalteVan calls, drawing the matrix with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    /// <summary>Modules of light margin drawn on each side of the code.</summary>
    public enum QuietZoneModules { Two = 2 }

    /// <summary>How big a module and the whole image are for a matrix of a given width.</summary>
    public interface ISizeCalculation
    {
        int ModuleSize(int matrixWidth);
        int ImageSize(int matrixWidth);
    }

    /// <summary>A fixed number of pixels per module; the image grows with the matrix.</summary>
    public class FixedModuleSize : ISizeCalculation
    {
        private readonly int moduleSize;
        private readonly int quietModules;

        public FixedModuleSize(int moduleSize, QuietZoneModules quietZone)
        {
            this.moduleSize = moduleSize;
            quietModules = (int)quietZone;
        }

        public int ModuleSize(int matrixWidth) { return moduleSize; }

        public int ImageSize(int matrixWidth) { return (matrixWidth + 2 * quietModules) * moduleSize; }
    }

    /// <summary>A fixed image size in pixels; modules take the largest whole size that fits.</summary>
    public class FixedCodeSize : ISizeCalculation
    {
        private readonly int codeSize;
        private readonly int quietModules;

        public FixedCodeSize(int codeSize, QuietZoneModules quietZone)
        {
            this.codeSize = codeSize;
            quietModules = (int)quietZone;
        }

        public int ModuleSize(int matrixWidth) { return Math.Max(1, codeSize / (matrixWidth + 2 * quietModules)); }

        public int ImageSize(int matrixWidth) { return Math.Max(codeSize, (matrixWidth + 2 * quietModules) * ModuleSize(matrixWidth)); }
    }

    public class GraphicsRenderer
    {
        private readonly ISizeCalculation size;
        private readonly Brush dark;
        private readonly Brush light;

        public GraphicsRenderer(ISizeCalculation sizeCalculation, Brush darkBrush, Brush lightBrush)
        {
            size = sizeCalculation;
            dark = darkBrush;
            light = lightBrush;
        }

        /// <summary>Draws the code, quiet zone included, from the top-left corner of g.</summary>
        public void Draw(Graphics g, BitMatrix matrix)
        {
            int width = matrix.Width;
            int module = size.ModuleSize(width);
            int image = size.ImageSize(width);
            int offset = (image - width * module) / 2;
            g.FillRectangle(light, 0, 0, image, image);
            for (int y = 0; y < width; y++)
                for (int x = 0; x < width; x++)
                    if (matrix[x, y])
                        g.FillRectangle(dark, offset + x * module, offset + y * module, module, module);
        }

        public void WriteToStream(BitMatrix matrix, ImageFormat format, Stream stream)
        {
            int image = size.ImageSize(matrix.Width);
            using (var bmp = new Bitmap(image, image))
            {
                using (var g = Graphics.FromImage(bmp))
                    Draw(g, matrix);
                bmp.Save(stream, format);
            }
        }
    }
}
