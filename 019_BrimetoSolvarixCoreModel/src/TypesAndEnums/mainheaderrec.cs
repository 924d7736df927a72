/*
 * A plain header record of integers, a bound box and a status flag with its error code.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct mainheaderrec
    {
        public int        filecode;
        /// <summary>
        /// An array is a reference type, so this is null in a default instance and all copies of
        /// the struct share one array.
        /// </summary>
        public int[]    unused1;
        public int        filelength;
        public int        version;
        public int        shapetype;
        public rboxrec    bound;
        public bool        isok;
        public int        errorcode;
    }
}
