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

        public BilaterationType()
        {
        }

        /// <summary>
        /// The bilaterated point, its two base nodes with their distances, the side and whether a
        /// point number is kept back, in the order the workflow gathers them.
        /// </summary>
        public BilaterationType(coord cint, int p1, double memd1, int p2, double memd2, bool sense, bool suppressPN)
        {
            this.cint = cint;
            this.p1 = p1;
            this.memd1 = memd1;
            this.p2 = p2;
            this.memd2 = memd2;
            this.sense = sense;
            this.suppressPN = suppressPN;
        }
    }
}
