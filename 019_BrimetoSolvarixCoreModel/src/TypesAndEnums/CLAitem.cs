/*
 * Holds a centroid, length and area together with a flag saying whether they were set; the
 * parameterless constructor only marks the item invalid.
 */
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class CLAitem
    {
        public bool Valid;
        public coord Centroid;
        public double Length;
        public double Area;

        public CLAitem()
        {
            Valid = false;
        }

        public CLAitem(bool isValid,
                       coord centroid,
                       double length,
                       double area)
        {
            Valid = isValid;
            // When isValid is false, the other arguments are ignored, and Length and Area stay
            // zero.
            if (isValid)
            {
                Centroid.copyfrom(centroid);
                Length = length;
                Area = area;
            }
        }
    }
}
