namespace Gma.QrCodeNet.Encoding { public class QrEncoder { } }
namespace Gma.QrCodeNet.Encoding.Windows.Render { public class GraphicsRenderer { } }
