namespace GalteVan.dmp
{
    /// <summary>
    /// Elemento DICOM (nome e valor) lido do dicom.xml
    /// </summary>
    public class Element
    {
        private string name;
        private string value;

        public string Name { get => name; set => name = value; }
        public string Value { get => value; set => this.value = value; }
    }
}
