/*
 * Large sentinel values, one double and one int, shared program-wide.
 */
namespace Brimeto.Solvarix.Mathematics
{
    public static class Constants
    {
        public static double HUGEVAL = 1e38;
        public static int HUGEIVAL = int.MaxValue - 1;
    }
}
