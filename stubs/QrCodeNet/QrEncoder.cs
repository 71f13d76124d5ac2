// Stand-in for the Gma.QrCodeNet.Encoding package (not served by the NuGet registry here): only the
// members GalteVan calls, encoding through QRCoder's QRCodeGenerator.
using System;
using QRCoder;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel { H }

    /// <summary>The square grid of modules, without quiet zone; true is a dark module.</summary>
    public class BitMatrix
    {
        private readonly bool[,] modules;

        internal BitMatrix(bool[,] modules) { this.modules = modules; }

        public bool this[int x, int y] { get { return modules[x, y]; } }

        public int Width { get { return modules.GetLength(0); } }
    }

    public class QrCode
    {
        /// <summary>An empty code (0 x 0 matrix), as TryEncode gives when encoding fails.</summary>
        public QrCode() : this(new BitMatrix(new bool[0, 0])) { }

        internal QrCode(BitMatrix matrix) { Matrix = matrix; }

        public BitMatrix Matrix { get; private set; }
    }

    public class QrEncoder
    {
        private readonly ErrorCorrectionLevel level;

        public QrEncoder(ErrorCorrectionLevel level) { this.level = level; }

        public QrCode Encode(string content)
        {
            using (var generator = new QRCodeGenerator())
            {
                var rows = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.H).ModuleMatrix;
                // QRCoder surrounds the code with a 4-module quiet zone; the renderer adds its own.
                const int quiet = 4;
                int size = rows.Count - 2 * quiet;
                var modules = new bool[size, size];
                for (int y = 0; y < size; y++)
                    for (int x = 0; x < size; x++)
                        modules[x, y] = rows[y + quiet][x + quiet];
                return new QrCode(new BitMatrix(modules));
            }
        }

        public bool TryEncode(string content, out QrCode qrCode)
        {
            try
            {
                qrCode = Encode(content);
                return true;
            }
            catch (Exception)
            {
                qrCode = new QrCode();
                return false;
            }
        }
    }
}
