/*
 * Fixes the stored number of each projection kind; the values run without gaps from 0 to 34, so
 * reassigning any number changes how stored data is read.
 */
namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The map projection of a coordinate system. Members are the names the code reads.
    /// </summary>
    public enum ProjectionType
    {
        /// <summary>
        /// An unset ProjectionType field reads as none (0), which is a different value from
        /// NoProjection (29).
        /// </summary>
        none = 0,
        Northing_Easting = 1,
        LocalGrid = 2,
        Lambert_Conformal_Conic_1SP = 3,
        Lambert_Conformal_Conic_2SP = 4,
        Lambert_Conformal_Conic_2SP_Standard = 5,
        Mercator_1SP = 6,
        CassiniSoldner = 7,
        IRE_TRANS_MERC = 8,
        PT_HOT_OBL_MERC = 9,
        AlbersEqualArea = 10,
        Lambert1 = 11,
        Lambert2 = 12,
        Mercator = 13,
        OBLIQUEMERCSWISS = 14,
        LOCAL = 15,
        Csd_Stereographic = 16,
        Csd_WGS84 = 17,
        LocalGridTopocentric = 18,
        UTM = 19,
        geocentric = 20,
        wgs84 = 21,
        MapGridOfAust = 22,
        TransverseMercator = 23,
        Lambert = 24,
        WorldMercator = 25,
        Polyconic = 26,
        Lambert2Parallel = 27,
        SpaceSkewMercator = 28,
        NoProjection = 29,
        NewZealand = 30,
        Swedish = 31,
        Stereographic = 32,
        AzimuthalConic = 33,
        Ortho = 34,
    }
}
