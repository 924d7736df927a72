/*
 * A class and not a struct, so assignment shares one instance instead of copying its four doubles.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class xypair
    {
        public double xstart;
        public double ystart;
        public double xend;
        public double yend;
    }
}
