namespace GalteVan.dmp
{
    /// <summary>
    /// Three single-precision coordinates, the precision STL files store vertices in.
    /// </summary>
    public class VertexSTL
    {
        private float x;
        private float y;
        private float z;

        public float X { get => x; set => x = value; }
        public float Y { get => y; set => y = value; }
        public float Z { get => z; set => z = value; }

        public VertexSTL(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
