/*
 * Converts PolymixType to one byte and back, mapping pmtSquareoff to 1 and pmtHalfcircle to 2.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public static class polymixtypeconv
    {
        public static byte ToByte(PolymixType pmt)
        {
            switch (pmt)
            {
                case PolymixType.pmtSquareoff:
                    {
                        return 1;
                    }

                case PolymixType.pmtHalfcircle:
                    {
                        return 2;
                    }

                // Every other enum value, including pmtNone, is written as 0.
                default:
                    {
                        return 0;
                    }
            }
        }

        public static PolymixType FromByte(byte pmtbyte)
        {
            switch (pmtbyte)
            {
                case 1:
                    {
                        return PolymixType.pmtSquareoff;
                    }

                case 2:
                    {
                        return PolymixType.pmtHalfcircle;
                    }

                // Byte 0 and every byte from 3 to 255 read back as pmtNone, so only the two coded
                // types come back unchanged after a round trip.
                default:
                    {
                        return PolymixType.pmtNone;
                    }
            }
        }
    }
}
