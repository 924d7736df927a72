/*
 * Declares a map projection: its definition parameters as settable properties, and methods that
 * convert a gpsnode in place through ref. Further methods add or remove map offsets, with
 * calibration applied or skipped by a flag.
 */
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IProjection
    {
	    /// <summary>
        /// Projection Definition Properties
        /// </summary>
        IGeoid Geoid { get; set; }

        string Datum { get; set; }

        string preset { get; set; }

        /// <summary>
        /// Projection ID
        /// </summary>
        ProjectionType ID { get; set; }

        datumrec dRec { get; set; }

        double falseEasting { get; set; }

        double falseNorthing { get; set; }

        double meridianLongitude { get; set; }

        double originLatitude { get; set; }

        double distortFactor { get; set; }

        double originLength { get; set; }

        double L0 { get; set; }

        double B0 { get; set; }

        double GR { get; set; }

        double alpha { get; set; }

        double K { get; set; }

        double phi0 { get; set; }

        double sFactor { get; set; }

        double baseParallel { get; set; }

        double northParallel { get; set; }

        double southParallel { get; set; }

        int zone { get; set; }

        int segment { get; set; }

        earthcoord baseGeog { get; set; }

        coord basePlane { get; set; }

        CSIB_DataStruct csib { get; set; }

        OM_PRJ_DataStruct omProj { get; set; }


        IOSTran ostran { get; set;}

        IOsniosi osi { get; set; }

        string EPSG { get; set; }

        string ellipsoidName { get; set; }

        double geoidseparation(earthcoord ec);

        /// <summary>
        /// Each transform takes the node by ref, so its results are written back into the caller's
        /// gpsnode, and returns a bool. The RTCM online transformation is passed in on each call
        /// because the projection holds no such property.
        /// </summary>
        bool transform(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo);

        bool transformWithNoCalibration(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo);

        /// <summary>
        /// The inverse methods take no WGS84 flag, unlike the forward transforms.
        /// </summary>
        bool inversetransformWithNoCalibration(ref gpsnode gref, IRtcmOnlineTransformation rtcmOnlineTrafo);

        bool inversetransform(ref gpsnode gref, IRtcmOnlineTransformation rtcmOnlineTrafo);

        /// <summary>
        /// Takes a datum name and reports success as a bool; the Datum string property sits beside
        /// it.
        /// </summary>
        bool setupdatum(string datum);

        void AddMapOffset(ref gpsnode pgps, bool applyCalibration);

        /// <summary>
        /// Unlike the other offset methods, this one works on a plane coord together with a
        /// gpscalculationrec rather than a gpsnode.
        /// </summary>
        void AddMapOffsetTGL(ref coord enl, gpscalculationrec gcal, bool applyCalibration);

        void LambertConformalAddMapOffset(ref gpsnode pgps, bool applyCalibration);

        void LambertConformalSubtractMapOffset(ref gpsnode pgps, bool applyCalibration);
    }
}
