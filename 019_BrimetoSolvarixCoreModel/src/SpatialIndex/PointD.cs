namespace Brimeto.Solvarix.SpatialIndex.Common
{
    /// <summary>
    /// A point with double coordinates; a value type, so assignment copies it.
    /// </summary>
    public struct PointD
    {
        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        /// <summary>
        /// Moves the point by dx and dy.
        /// </summary>
        public void Offset(double dx, double dy)
        {
            X += dx;
            Y += dy;
        }
    }

    /// <summary>
    /// An axis-aligned rectangle from its lower-left corner, width and height.
    /// </summary>
    public struct RectangleD
    {
        public RectangleD(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; }

        public double Y { get; }

        public double Width { get; }

        public double Height { get; }
    }
}
