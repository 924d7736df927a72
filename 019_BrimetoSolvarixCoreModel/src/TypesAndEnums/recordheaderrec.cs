/*
 * Record start and end are long, and the other three fields are int.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct recordheaderrec
    {
        public long recordstart;
        public long recordend;
        public int lable;
        public int length;
        public int shapetype;
    }
}
