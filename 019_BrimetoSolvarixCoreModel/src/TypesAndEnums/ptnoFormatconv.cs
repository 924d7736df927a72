/*
 * Casts a PtnoFormat or an int straight to a byte, which in an unchecked context keeps only the
 * low eight bits.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public static class ptnoFormatconv
    {
        public static byte ToByte(PtnoFormat formattype)
        {
            return (byte)formattype;
        }
        public static byte ToByte(int iformattype)
        {
            return (byte)iformattype;
        }
    }
}
