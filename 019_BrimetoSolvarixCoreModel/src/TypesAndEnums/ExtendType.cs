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
    }
}
