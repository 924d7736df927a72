namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Inputs for extending the line p1 to p2 by the distance d1; both indices stay -1 until set.
    /// </summary>
    public class ExtendType
    {
        public coord cx = new coord();
        public int p1 = -1;
        public int p2 = -1;
        public double d1;
        /// <summary>
        /// When true, d1 is treated as a slope distance instead of a horizontal one.
        /// </summary>
        public bool slopeextend = false;
        public bool suppressPn = false;

        public ExtendType()
        {
        }

        /// <summary>
        /// The extended point, the two nodes of the line, the distance, slope or horizontal, and
        /// whether a point number is kept back, in the order the workflow gathers them.
        /// </summary>
        public ExtendType(coord cx, int p1, int p2, double d1, bool slopeextend, bool suppressPn)
        {
            this.cx = cx;
            this.p1 = p1;
            this.p2 = p2;
            this.d1 = d1;
            this.slopeextend = slopeextend;
            this.suppressPn = suppressPn;
        }
    }
}
