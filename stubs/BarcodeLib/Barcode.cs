namespace BarcodeLib { public class Barcode { } }
