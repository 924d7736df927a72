/*
 * Lists the Well-Known Binary geometry type codes. Codes 1 to 7 cover the seven base geometry
 * kinds, and the same kinds are repeated with offsets of 1000 for Z, 2000 for M and 3000 for ZM.
 */
namespace FenraLor.Features.API.Utilities
{
    internal enum WKBGeometryTypes : int
    {
        WKBPoint = 1,
        WKBLineString = 2,
        WKBPolygon = 3,
        WKBMultiPoint = 4,
        WKBMultiLineString = 5,
        WKBMultiPolygon = 6,
        WKBGeometryCollection = 7,
        /// <summary>
        /// Each Z code is its base code plus 1000, so WKBPointZ 1001 is WKBPoint 1 plus 1000.
        /// WKBWriter builds these codes by that arithmetic rather than by naming these members.
        /// </summary>
        WKBPointZ = 1001, // 0x000003E9
        WKBLineStringZ = 1002, // 0x000003EA
        WKBPolygonZ = 1003, // 0x000003EB
        WKBMultiPointZ = 1004, // 0x000003EC
        WKBMultiLineStringZ = 1005, // 0x000003ED
        WKBMultiPolygonZ = 1006, // 0x000003EE
        WKBGeometryCollectionZ = 1007, // 0x000003EF
        /// <summary>
        /// The M and ZM members are declared here, but WKBWriter only ever emits base codes or base
        /// codes plus 1000.
        /// </summary>
        WKBPointM = 2001, // 0x000007D1
        WKBLineStringM = 2002, // 0x000007D2
        WKBPolygonM = 2003, // 0x000007D3
        WKBMultiPointM = 2004, // 0x000007D4
        WKBMultiLineStringM = 2005, // 0x000007D5
        WKBMultiPolygonM = 2006, // 0x000007D6
        WKBGeometryCollectionM = 2007, // 0x000007D7
        WKBPointZM = 3001, // 0x00000BB9
        WKBLineStringZM = 3002, // 0x00000BBA
        WKBPolygonZM = 3003, // 0x00000BBB
        WKBMultiPointZM = 3004, // 0x00000BBC
        WKBMultiLineStringZM = 3005, // 0x00000BBD
        WKBMultiPolygonZM = 3006, // 0x00000BBE
        WKBGeometryCollectionZM = 3007, // 0x00000BBF
    }
}
