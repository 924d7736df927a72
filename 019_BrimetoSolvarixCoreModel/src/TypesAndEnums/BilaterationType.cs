namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Inputs for a bilateration fix; p1 and p2 stay -1 until base points are assigned.
    /// </summary>
    public class BilaterationType
    {
        public coord cint = new coord();
        public int p1 = -1;
        public double memd1;
        public int p2 = -1;
        public double memd2;
        /// <summary>
        /// sense picks which of the two circle intersections is used.
        /// </summary>
        public bool sense;
        public bool suppressPN = false;
    }
}
