/*
 * Decodes a stored byte into a ConstructType using two switches, one for the high codes above 33
 * and one for 0 to 33. Only the listed codes give a real type, and every gap comes back as None.
 */
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public static class constructconv
    {

        /// <summary>
        /// This converts a byte to an construct object with a certain ConstructType
        /// </summary>
        /// <param name="consbyte"></param>
        /// <returns></returns>
        public static ConstructType Toconstruct(byte consbyte)
        {

            // Values above 33 are handled first, so the second switch only ever sees 0 to 33;
            // among the high values only 100 to 103 and 255 have a type.
            if (consbyte > 33)//we don't count above 33
            {
                switch (consbyte)
                {
                    case 100:
                        return ConstructType.Video;
                    case 101:
                        return ConstructType.Audio;
                    case 102:
                        return ConstructType.LongKey;//from early versions of XFill
                    case 103:
                        return ConstructType.ShortKey;
                    case 255:
                        // 255 is the top byte value and gives AssertReplacemtTrigger rather than
                        // None.
                        return ConstructType.AssertReplacemtTrigger;
                }
                return ConstructType.None;//anything else above 33 is bad.
            }
            // Codes here are sparse: 8 to 11, 13, 15 and 17 to 32 have no case, so 12 gives
            // VectorLength but 13 gives None.
            switch (consbyte)
            {
                case 0:
                    return ConstructType.Comment;
                case 1:
                    return ConstructType.PreComment;
                case 2:
                    return ConstructType.Patting;
                case 3:
                    return ConstructType.RCD;
                case 4:
                    return ConstructType.VerifyFoot;
                case 5:
                    return ConstructType.GpsQuality;
                case 6:
                    return ConstructType.Ptno;
                case 7:
                    return ConstructType.StationMethod;
                case 12:
                    return ConstructType.VectorLength;
                case 14:
                    return ConstructType.Tieline;
                case 16:
                    return ConstructType.ActiveArc;
                case 33:
                    return ConstructType.Escode;
                default:
                    return ConstructType.None;

            }
        }

    }
}
