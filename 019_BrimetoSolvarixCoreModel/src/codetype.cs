/*
 * Code type identifiers with explicit integer values, running from CODEID_ERROR at -1 to
 * CODEID_ANYSHAPE at 99.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public enum codetype
    {
        CODEID_ERROR = -1,
        CODEID_NONE = 0,
        CODEID_POLYGON = 1,
        CODEID_POINT = 3,
        CODEID_CURVE = 4,
        CODEID_TEXT = 5,
        CODEID_SYMBOL = 6,
        CODEID_SYMBOL2 = 7,
        CODEID_ARC = 8,
        CODEID_CIRCLE = 9,
        CODEID_PERMSTATION = 10, // 0x0000000A
        CODEID_CIRCLE3 = 11, // 0x0000000B
        CODEID_GISSYMB = 12, // 0x0000000C
        CODEID_OBSSYSTEM = 13, // 0x0000000D
        CODEID_RECT2 = 14, // 0x0000000E
        CODEID_RECT3 = 15, // 0x0000000F
        /// <summary>
        /// The values have gaps, since 2 and 16 through 96 are unused, so a new member needs its
        /// own explicit number.
        /// </summary>
        CODEID_NOCODE = 97, // 0x00000061
              CODEID_BLANK = 98, // 0x00000062
      CODEID_ANYSHAPE = 99, // 0x00000063
    }
}
