/*
 * Fixes the stored number for each calibration or transformation kind, so changing a member's
 * value changes how existing numbers are read back.
 */
namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The kind of a calibration or transformation, stored as its number. Members are the names the
    /// code reads.
    /// </summary>
    public enum CalibrationType
    {
        None = 0,
        UserDefined = 1,
        TimeDependentUserDefined = 2,
        Dynamic = 3,
        TGL = 4,
        TimeDependentTGL = 5,
        Map = 6,
        TimeDependentMap = 7,
        /// <summary>
        /// None (0), CAL_NONE (8) and CalibNone (14) are three different values and never compare
        /// equal.
        /// </summary>
        CAL_NONE = 8,
        CAL_HEIMER = 9,
        CAL_BENTLEYOLD = 10,
        CAL_UNKNOWN = 11,
        CalibGeocentric = 12,
        CalibHelmert4Parameter = 13,
        CalibNone = 14,
        CalibPlane = 15,
        CalibPlaneHt = 16,
        CalibAffine = 17,
        CalibLCL = 18,
        CalibAffine2 = 19,
        CalibAffineHt2 = 20,
        MEANDISTANCE = 21,
        MANUAL = 22,
        completelyDefined = 23,
        /// <summary>
        /// No member has 24 or 27; casting a stored 24 yields an unnamed CalibrationType instead of
        /// throwing, so code switching on this enum needs a default case.
        /// </summary>
        horizontal = 25,
        horizontalVertical = 26,
        TiltSensorCalibration = 28,
        MagnetometerCalibration = 29,
        MagnetometerAlignment = 30,
        Localized = 31,
        Geographic = 32,
        Plot = 33,
        Localized_centroid = 34,
        Geographic_centroid = 35,
        Plot_centroid = 36,
        Localized_north = 37,
        affine = 38,
        Solve = 39,
        DatumWithTransform = 40,
        GridOnly = 41,
    }
}
