/*
 * Maps distance units to byte codes and back, with feet as the fallback in both directions.
 */
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Core.Model.Escode;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Distance units are stored as the bytes reading recognises: 2, 10, 11 and 12.
    /// </summary>
    public static class distunittypeconv
    {
        public static byte ToByte(DistUnitType du)
        {
            switch (du)
            {
                case DistUnitType.METRES: return 2;
                case DistUnitType.Link: return 10;
                case DistUnitType.USFEET: return 11;
                // FEET lands here together with any unlisted unit, so each of them is written as
                // 12.
                default: return 12;
            }
        }

        public static DistUnitType FromByte(byte bytedu)
        {
            switch (bytedu)
            {
                case 2:
                    {
                        return DistUnitType.METRES;
                    }
                case 10:
                    {
                        return DistUnitType.Link;
                    }
                case 11:
                    {
                        return DistUnitType.USFEET;
                    }
                case 12:
                    {
                        return DistUnitType.FEET;
                    }
                // An unknown byte such as 0 reads as FEET, the same result as 12, so after reading
                // a stored foot value and an unrecognised one cannot be told apart.
                default:
                    {
                        return DistUnitType.FEET;
                    }
            }
        }
    }
}
