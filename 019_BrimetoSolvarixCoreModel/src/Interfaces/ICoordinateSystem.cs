/*
 * Contract for a coordinate system that converts between WGS84 earth coordinates and local
 * coordinates, with or without calibration. It also computes 1D and 2D calibration adjustments,
 * and saves, restores and exchanges its settings as byte arrays. The conversion members return a
 * coord or earthcoord. The adjustment and world-to-local members return a bool and write their
 * result into a ref argument.
 */
using System;
using System.Collections.Generic;
using Brimeto.GeodeticXWrapper;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface ICoordinateSystem : IDisposable
    {
        void Restart(bool checkTGL, bool initTGL);

        void SetupProjectionReduction();

        /// <summary>
        /// The node is passed by ref, so an implementation may change it as well as return the
        /// coordinate; showWarning defaults to false and checkCoordinateDatum to true.
        /// </summary>
        coord CalcCoord(ref gpsnode node, earthcoord wgs84, bool showWarning = false, bool checkCoordinateDatum = true);

        earthcoord DeriveWGS84FromCoord(coord thecoord);

        earthcoord DeriveWGS84FromCoordKeepCalibration(coord thecoord, bool ignoreRTX = true);

        /// <summary>
        /// Works like the overload above but also reports a geoErrorCode; ignoreRTX defaults to
        /// true in both overloads.
        /// </summary>
        earthcoord DeriveWGS84FromCoordKeepCalibration(
          coord thecoord,
          out geoErrorCode errorCode,
          bool ignoreRTX = true);

        earthcoord ConverttoLocalDatum(earthcoord wgs84);

        coord DeriveCoordFromWGS84(earthcoord wgs84);

        coord DeriveCoordFromWGS84WithNoCalibration(earthcoord wgs84);

        /// <summary>
        /// Both adjustments take the calibration record by ref, so results can land in it, and they
        /// report the outcome through the bool.
        /// </summary>
        bool Adjustment1D(ref gpscalibrec gcal, bool LCL);

        bool Adjustment2D(
          ref gpscalibrec gcal,
          bool calcht,
          bool wted,
          bool fixScale,
          double scale,
          bool LCL);

        bool WorldToLocal2d(ref coord local, coord world, gpscalculationrec gcal);

        bool WorldToLocal1d(ref coord local, coord world, gpscalculationrec gcal);

        bool ConvertFromLLAToENL(ref coord enl, earthcoord wgs84, gpscalibrec g);

        bool ConvertFromLLAToENL(
          ref coord enl,
          CalibrationType ctype,
          earthcoord earth,
          bool iswgs84);

        bool ConvertFromENLToLocalGeocentric(
          coord enl,
          CalibrationType ctype,
          ref coord geocentric);

        string Name { get; set; }

        string Datum { get; set; }

        bool UseRTCMOnlineTransformation { get; set; }

        IProjection OurPreset { get; }

        ProjectionType ProjectionType { get; set; }

        List<string> RequiredGridFiles { get; }

        double FalseEasting { get; }

        double ZoneOriginScale { get; }

        bool IsTimeDependentTransformation { get; set; }

        bool TimeDependentTransformerAvailable { get; }

        double RtxEpoch { get; set; }

        bool SouthAzimuth { get; set; }

        /// <summary>
        /// Settings pass as byte arrays through this member and the two after it.
        /// </summary>
        byte[] GetBrimetoCoordinateSystemSettings();

        void SetCoordinateSystemSettings(byte[] settingsByteArray);

        void WriteBrimetoCoordinateSystemSettings(byte[] settingsByteArray);

        void SaveCoordinateSystemSettings();

        void RestoreCoordinateSystemSettings();

        /// <summary>
        /// Hands back the display strings for system, zone, datum and altitude reference through
        /// out parameters.
        /// </summary>
        void GetCoordinateSystemSettings4Display(
          out string trimSystem,
          out string trimZone,
          out string trimDatum,
          out string altReference);

        bool CRSChanged();

        void SaveLastUsedCrsSystemForMap();

        string GetFullGeoidGridFileName();

        void SetCurrentTectonicPlate(string plateName);

        void ResetStoredNtripTransformer();

        bool CheckCorrectedMeasurements(gpsnode gnssnode);
    }
}
