/*
 * Translates station calculation methods to and from single-byte codes, with one switch for each
 * direction. ToByte produces the bytes that ToStationCalcs reads, so both tables have to be edited
 * together. Codes 0 to 10 run in order, Resection sits apart at 99, and 255 stands for notused.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public static class StationCalcsconv
    {
        /// <summary>
        /// converts an StationCalcs enumerated type to byte used by the PDF code
        /// </summary>
        /// <param name="stcalcype"></param>
        /// <returns></returns>
        public static byte ToByte(StationCalcs stcalcype)
        {
            // Any enum value not listed here, including one added later, also gets 255, so it
            // reads back as notused.
            switch (stcalcype)
            {
                case StationCalcs.notused: return 255;
                case StationCalcs.Forward: return 0;
                case StationCalcs.Backward: return 1;
                case StationCalcs.IntersectionDE: return 2;
                case StationCalcs.IntersectionEL: return 3;
                case StationCalcs.Hbeacon: return 4;
                case StationCalcs.Vbeacon: return 5;
                case StationCalcs.Defltl: return 6;
                case StationCalcs.Defltr: return 7;
                case StationCalcs.DMD: return 8;
                case StationCalcs.MentorBack: return 9;
                case StationCalcs.MentorFore: return 10;
                // Resection is not 11: ToByte(Resection) gives 99, and ToStationCalcs(99) returns
                // Resection.
                case StationCalcs.Resection: return 99;
                default: return 255;
            }
        }

        /// <summary>
        /// converts byte  to an enumerated type for station methods
        /// </summary>
        /// <param name="stcalcbyte"></param>
        /// <returns></returns>
        public static StationCalcs ToStationCalcs(byte stcalcbyte)
        {
            // Bytes 11 to 98 and 100 to 255 all fall to the default and come back as notused, so
            // 255 needs no case of its own.
            switch (stcalcbyte)
            {
                case 0: return StationCalcs.Forward;
                case 1: return StationCalcs.Backward;
                case 2: return StationCalcs.IntersectionDE;
                case 3: return StationCalcs.IntersectionEL;
                case 4: return StationCalcs.Hbeacon;
                case 5: return StationCalcs.Vbeacon;
                case 6: return StationCalcs.Defltl;
                case 7: return StationCalcs.Defltr;
                case 8: return StationCalcs.DMD;
                case 9: return StationCalcs.MentorBack;
                case 10: return StationCalcs.MentorFore;
                case 99: return StationCalcs.Resection;
                default: return StationCalcs.notused;
            }
        }
    }
}
