/*
 * Converts angle units to and from a byte: ToByte casts the enum directly, while FromByte
 * recognises only the bytes 3 to 7.
 */
using Brimeto.Solvarix.Mathematics.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public static class angleunittypeconv
    {
        public static byte ToByte(angleunittype au)
        {
            // The byte is the enum's own numeric value, so FromByte gives back the same unit only
            // if that value is one of 3 to 7.
            return (byte)au;
        }

        public static angleunittype FromByte(byte byteau)
        {
            switch (byteau)
            {
                case 3:
                    {
                        return angleunittype.DMS;//0x03
                    }
                case 4:
                    {
                        return angleunittype.DECIMALDEGREE;//0x04
                    }
                case 5:
                    {
                        return angleunittype.GONS;//0x05
                    }
                case 6:
                    {
                        return angleunittype.MILS;//0x06
                    }
                case 7:
                    {
                        return angleunittype.RADIANS;//0x07
                    }
                // Bytes 0 to 2 and 8 upward decode as DMS, the same result as 3.
                default:
                    {
                        return angleunittype.DMS;
                    }
            }
        }
    }
}
