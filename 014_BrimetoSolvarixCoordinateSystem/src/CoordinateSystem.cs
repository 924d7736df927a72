/*
 * Wraps a geodetic coordinate reference system for GNSS work. setupTGL reads the selected system,
 * zone, datum and geoid identities from gnssSettingManager, loads the matching definition through
 * CsdManagement and copies its zone and ellipsoid values into a Projection.projection. It then
 * builds a grid transformer, plus two reference-frame transformers between the frame "ITRF2014"
 * and the system's global frame. The conversion methods move points between WGS84 geographic,
 * cartesian, local geographic and grid coordinates, taking the time-dependent frame step when
 * IsTimeDependentTransformation is set; when that step is not possible they clear the flag and
 * retry on the direct path. The constructor and Restart run setupTGL first: while transformer is
 * null, the conversion methods of this class return an invalid or empty result (or false), and the
 * adjustment helpers copy the transformer and epoch fields into gpstools before each call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using Brimeto.CsdManagementWrapper;
using Brimeto.GeodeticXWrapper;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.CoordinateSystem
{
  /// <summary>
  /// CoordinateSystem project class
  /// </summary>
  public class CoordinateSystem : Brimeto.Solvarix.Core.Model.Interfaces.ICoordinateSystem, IDisposable
  {
    /// <summary>
    /// diagnostics receives every log line and diagnostic message here; it and the other injected
    /// services below are resolved once in the constructor and are not disposed by Dispose.
    /// </summary>
    [SuppressMessage("Usage", "CA2213:Disposable fields should be disposed", Justification = "No need for dispose")]
    private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
    [SuppressMessage("Usage", "CA2213:Disposable fields should be disposed", Justification = "No need for dispose")]
    private readonly ITranslationManager translationManager;
    [SuppressMessage("Usage", "CA2213:Disposable fields should be disposed", Justification = "No need for dispose")]
    private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider folderProvider;
    /// <summary>
    /// coordinateSystemManager carries UseSolvarixProjection, the GNSS residual distribution, the
    /// projection reduction settings and the ENegate/NNegate flags; the constructor also stores
    /// this instance on it.
    /// </summary>
    [SuppressMessage("Usage", "CA2213:Disposable fields should be disposed", Justification = "No need for dispose")]
    private readonly ICoordinateSystemManager coordinateSystemManager;
    /// <summary>
    /// gnssSettingManager supplies the Survey_*Selected identity strings that setupTGL parses, the
    /// stored CSIB blob and the calibration session index written onto every converted node.
    /// </summary>
    [SuppressMessage("Usage", "CA2213:Disposable fields should be disposed", Justification = "No need for dispose")]
    private readonly IGNSSSettingManager gnssSettingManager;
    /// <summary>
    /// solvarix gives access to the Store, the GNSS unit, the message strip and the project-startup
    /// flag; Restart checks it for null, while the conversion methods and setupTGL's JXL branch use
    /// it directly.
    /// </summary>
    [SuppressMessage("Usage", "CA2213:Disposable fields should be disposed", Justification = "No need for dispose")]
    private readonly ISolvarix solvarix;
    /// <summary>
    /// Target projection record; null when UseSolvarixProjection is set, otherwise recreated by the
    /// constructor and by each Restart before setupTGL fills it.
    /// </summary>
    private IProjection projection;
#pragma warning disable CA2213 // Disposable fields should be disposed
    /// <summary>
    /// Coordinate system record from the last successful load; its system and zone names decide
    /// whether a JXL file is read again, and DatumDiffersFromReferenceFrame and
    /// WriteCoordinateSystemSettings do nothing while it is null.
    /// </summary>
    private Brimeto.CsdManagementWrapper.ICoordinateSystem csmCoordinateSystem;
    /// <summary>
    /// Grid transformer created from the CSIB blob; every grid, cartesian and geographic conversion
    /// in this class goes through it.
    /// </summary>
    private IGeodeticXTransformer transformer;
    /// <summary>
    /// Measurement-frame to global-frame transformer cached by SetTectonicPlateAccordingGNSSData
    /// together with ntripDatumName; ResetStoredNtripTransformer clears both.
    /// </summary>
    private IGeodeticXRFTransformer ntripRFTransformer;
    /// <summary>
    /// Time transformer from "ITRF2014" to the system's global frame, used on the WGS84-to-local
    /// side; setupTGL clears it before rebuilding and leaves it null when the frame cannot be
    /// resolved.
    /// </summary>
    private IGeodeticXRFTransformer timeGLTransformer;
    /// <summary>
    /// Reverse time transformer from the system's global frame to "ITRF2014", used by the
    /// grid-to-WGS84 conversions; built and cleared together with timeGLTransformer.
    /// </summary>
    private IGeodeticXRFTransformer timeLGTransformer;
    /// <summary>
    /// Holder that receives the native grid transformer; transformer is read from it, and Dispose
    /// releases this holder.
    /// </summary>
    private PointerPointer_IGeodeticXTransformer transformerPointer;
    /// <summary>
    /// Replaced for each reference-frame transformer setupTGL creates, so it ends up holding the
    /// last one built.
    /// </summary>
    private PointerPointer_IGeodeticXRFTransformer rfTransformerPointer;
#pragma warning restore CA2213 // Disposable fields should be disposed

    /// <summary>
    /// Grid files reported for the current system when setupTGL runs with checkTGL; setupTGL clears
    /// the list or replaces it with a new one.
    /// </summary>
    private List<string> requiredGridFiles = new List<string>();
    /// <summary>
    /// Epoch of the system's global reference frame, written by setupTGL and again by the global
    /// frame lookup in SetTectonicPlateAccordingGNSSData; the adjustment helpers copy it into
    /// gpstools.
    /// </summary>
    private double targetEpoch;

    /// <summary>
    /// Names of the loaded system, zone, datum and geoid as returned by
    /// GetCoordinateSystemSettings4Display; empty strings until a load succeeds.
    /// </summary>
    private string crsSystemName = "";
    private string crsZoneName = "";
    private string crsDatumName = "";
    private string crsGeoidName = "";
    /// <summary>
    /// Reset to empty on each load and filled only when the loaded system names a geoid.
    /// </summary>
    private string geoidFileName = "";
    /// <summary>
    /// Zone origin scale, 1 when the zone defines none; setupTGL also copies it into
    /// projection.distortFactor, which SetupProjectionReduction inspects.
    /// </summary>
    private double zoneOriginScale = 1;
    /// <summary>
    /// CSIB bytes of the loaded system, handed out by GetCoordinateSystemSettings and written to
    /// CoordTransSettings.bin; null until set.
    /// </summary>
    private byte[] csibData;
    /// <summary>
    /// True when the system id is at or above TGLUtils.UserCoordSystemStartId, meaning the
    /// definition is read from a JXL file.
    /// </summary>
    private bool isJxlCoordinateSystem;
    /// <summary>
    /// Global frame id and EPSG code of the loaded system; frame id comparisons take priority, and
    /// the EPSG code is used when the frame id is 0.
    /// </summary>
    private uint referenceGlobalFrameId;
    private uint globalDatumEpsg;
    /// <summary>
    /// Frame name ntripRFTransformer was built for; a later measurement with the same frame name
    /// reuses the cached transformer.
    /// </summary>
    private string ntripDatumName = "";
    /// <summary>
    /// Set only for the duration of DeriveCoordFromWGS84WithNoCalibration, so DeriveCoordFromWGS84
    /// skips residual distribution and calibration.
    /// </summary>
    private bool skipCalibration;
    private bool useRtcmOnlineTransformation;
    /// <summary>
    /// Datum and preset strings copied from projection whenever setupTGL fills the projection or
    /// WriteCoordinateSystemSettings runs with a loaded system.
    /// </summary>
    public string trimdatum = "";
    public string trimproj = "";
    private double falseEasting;
    private bool isTimeDependentTransformation;
    private double rtxEpoch;
    private bool southAzimuth;
    /// <summary>
    /// Initialises a new instance of the CoordinateSystem class
    /// </summary>
    /// <param name="iface"></param>
    public CoordinateSystem(ISolvarix iface)
    {
      // Services are resolved before anything else, because setupTGL and SetupProjectionReduction
      // below use them.
      diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
      translationManager = DependencyManager.Get<ITranslationManager>();
      folderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
      coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
      gnssSettingManager = DependencyManager.Get<IGNSSSettingManager>();
      // The public flags start at their defaults; a successful setupTGL sets SouthAzimuth and
      // FalseEasting from the loaded zone again.
      SouthAzimuth = false;
      RtxEpoch = 0;
      IsTimeDependentTransformation = false;
      FalseEasting = 0;
      UseRTCMOnlineTransformation = false;
      solvarix = iface;
      // Registers this instance on the manager before setup runs, regardless of whether setupTGL
      // succeeds.
      coordinateSystemManager.coordinateSystem = this;
      // With UseSolvarixProjection only a diagnostic is written: projection stays null and no
      // transformer is built, so the conversion methods return invalid or empty results.
      if (coordinateSystemManager.UseSolvarixProjection)
      {
        diagnostics.CommonDiagnostics("Init CRS system", "Old Solvarix coordinate system not supported anymore.");
      }
      else
      {
        projection = new Projection.projection();
        // No grid file check, and any cached coordinate system record is dropped so it is loaded
        // fresh; the boolean result is not used, and a failed load leaves transformer null.
        setupTGL(false, true);
      }
      // Runs in both branches; with a null projection it only resets the reduction type to None.
      SetupProjectionReduction();
    }
    /// <summary>
    /// Restart coordinate system
    /// </summary>
    /// <param name="checkTGL"></param>
    /// <param name="initTGL"></param>
    public void Restart(bool checkTGL, bool initTGL)
    {
      diagnostics.CommonDiagnostics("CoordinateSystem", "Restart");
      // Cleared first; a successful setupTGL sets it from the zone again.
      SouthAzimuth = false;

      if (coordinateSystemManager.UseSolvarixProjection)
      {
        diagnostics.CommonDiagnostics("CoordinateSystem restart", "Old Solvarix coordinate system not supported anymore.");
        return;
      }
      else
      {
        // A fresh projection is created before setupTGL, so the new zone and datum values are
        // written into a new record rather than the previous system's.
        projection = new Projection.projection();
        // checkTGL makes setupTGL refresh RequiredGridFiles; initTGL forces the coordinate system
        // definition to be reloaded.
        setupTGL(checkTGL, initTGL);
        diagnostics.CommonDiagnostics("CoordinateSystem preset:", gnssSettingManager.Survey_SystemSelected + "|" + gnssSettingManager.Survey_ZoneSelected + "|" + gnssSettingManager.Survey_DatumSelected + "|" + gnssSettingManager.Survey_GeoidSelected);
        if (solvarix != null)
        {
          // The RTCM online transformation is turned on only when the store enables it and names a
          // file; the projection datum is then replaced by that file name before the file is
          // loaded.
          if (solvarix.Store.UseRTCMOnlineTrafo && solvarix.Store.FileNameRTCMOnlineTransformation != string.Empty)
          {
            UseRTCMOnlineTransformation = true;
            if (solvarix.RtcmOnlineTransformation == null)
            {
              // Created on first use; later restarts keep the existing object and only reload it
              // from the file.
              solvarix.RtcmOnlineTransformation = new RTCMOnlineTransformation(UseRTCMOnlineTransformation, "");
            }
            if (projection != null)
            {
              projection.Datum = solvarix.Store.FileNameRTCMOnlineTransformation;
            }
            solvarix.RtcmOnlineTransformation.InitialiseFromFile(solvarix.Store.FileNameRTCMOnlineTransformation);
          }
          else
          {
            // If either condition is missing the flag is turned off, but an existing
            // RtcmOnlineTransformation object is kept.
            UseRTCMOnlineTransformation = false;
          }
          if (solvarix.GNSSUnit != null)
          {
            if (projection != null)
            {
              // Pushes preset, datum and projection type to the GNSS unit, so its projection node
              // matches the restarted system.
              solvarix.GNSSUnit.ChangeProjectionNodeData(gnssSettingManager.gpspresetselected, projection.Datum, projection.ID);
            }
            else
            {
              // Reached only when projection is null; the selected system and zone are joined with
              // | as the node name.
              if (!coordinateSystemManager.UseSolvarixProjection && csmCoordinateSystem != null)
              {
                solvarix.GNSSUnit.ChangeProjectionNodeData(gnssSettingManager.Survey_SystemSelected + "|" + gnssSettingManager.Survey_ZoneSelected, gnssSettingManager.Survey_DatumSelected, ProjectionType.Northing_Easting);
              }
              else
              {
                solvarix.GNSSUnit.ChangeProjectionNodeData("<No selection>", "", ProjectionType.Northing_Easting);
              }
            }
            // The GNSS unit follows the flag decided above.
            solvarix.GNSSUnit.RTCMOnlineTransformationEnabled = UseRTCMOnlineTransformation;
          }
        }
      }
      // Re-evaluated after setup, because the reduction type depends on the new projection's type
      // and distortion factor.
      SetupProjectionReduction();
    }

    /// <summary>
    /// Returns the calibration record for the node's session only when the session index is
    /// non-negative, the store holds a record, its parameters are valid and its type is one of the
    /// seven listed user-defined, dynamic, TGL or map types; otherwise null. Example: a valid
    /// record of type None yields null, so Calibrate applies nothing.
    /// </summary>
    private gpscalibrec getdefcalibrec(ref gpsnode n)
    {
      int sessionIndex = n.grec.sessionindex;
      // A negative index means no calibration session and is checked before the store is queried.
      if (sessionIndex < 0)
      {
        return null;
      }
      gpscalibrec gpscalibrec = solvarix.Store.GetGPSCalibration(n.grec.sessionindex);
      gpscalibrec gpscalibrec2 = gpscalibrec;
      if (gpscalibrec2 == null)
      {
        return null;
      }
      if (gpscalibrec2.gcal.validparams == false)
      {
        return null;
      }
      if ((gpscalibrec2.gcal.ctype != CalibrationType.UserDefined) && (gpscalibrec2.gcal.ctype != CalibrationType.TimeDependentUserDefined) && (gpscalibrec2.gcal.ctype != CalibrationType.Dynamic) && (gpscalibrec2.gcal.ctype != CalibrationType.TGL) && (gpscalibrec2.gcal.ctype != CalibrationType.TimeDependentTGL) && (gpscalibrec2.gcal.ctype != CalibrationType.Map) && (gpscalibrec2.gcal.ctype != CalibrationType.TimeDependentMap))
      {
        return null;
      }
      return gpscalibrec2;
    }

    /// <summary>
    /// Applies the session's calibration to n.grec.newc in place. The 2D and then the 1D
    /// world-to-local steps both read the unchanged newc and write into b, which is then copied
    /// back. Returns false and leaves newc untouched when getdefcalibrec finds no usable record.
    /// </summary>
    private bool Calibrate(ref gpsnode n)
    {
      gpscalibrec defcalibrec = getdefcalibrec(ref n);
      if (defcalibrec == null)
      {
        return false;
      }
      coord b = default;
      gpstools.WorldToLocal2d(ref b, n.grec.newc, defcalibrec.gcal);
      gpstools.WorldToLocal1d(ref b, n.grec.newc, defcalibrec.gcal);
      n.grec.newc.copyfrom(b);
      return true;
    }
    /// <summary>
    /// Applies the plate name to each reference-frame transformer that currently exists, so the
    /// time-dependent and measurement-frame paths use the same plate; null transformers are
    /// skipped.
    /// </summary>
    public void SetCurrentTectonicPlate(string plateName)
    {
      if (timeGLTransformer != null)
      {
        timeGLTransformer.SetCurrentTectonicPlate(plateName);
      }
      if (timeLGTransformer != null)
      {
        timeLGTransformer.SetCurrentTectonicPlate(plateName);
      }
      if (ntripRFTransformer != null)
      {
        ntripRFTransformer.SetCurrentTectonicPlate(plateName);
      }
    }
    /// <summary>
    /// With useCreated and a cached measurement-frame transformer, that transformer's plate is
    /// returned. Otherwise the plate of timeGLTransformer is returned, or null when it does not
    /// exist; useCreated without a cached transformer falls through to that case.
    /// </summary>
    public string GetCurrentTectonicPlate(bool useCreated)
    {
      if (useCreated)
      {
        if (ntripRFTransformer != null)
        {
          return ntripRFTransformer.GetCurrentTectonicPlateName();
        }
      }
      if (timeGLTransformer != null)
      {
        return timeGLTransformer.GetCurrentTectonicPlateName();
      }
      return null;
    }
    /// <summary>
    /// Calculates coordinate from GNSS node s.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="wgs84"></param>
    /// <param name="showWarning"></param>
    /// <param name="checkCoordinateDatum"></param>
    /// <returns>the coordinate</returns>
    public coord CalcCoord(ref gpsnode node, earthcoord wgs84, bool showWarning = false, bool checkCoordinateDatum = true)
    {
      // Returns coord.Invalid without touching the node when no grid transformer exists or the old
      // projection mode is active.
      if (transformer == null)
      {
        return coord.Invalid;
      }
      if (coordinateSystemManager.UseSolvarixProjection)
      {
        return coord.Invalid;
      }
      // Nodes without a valid coordinate skip the transformation and only receive
      // basenode.Transformation on their existing newc at the end.
      if (node.grec.validcoord)
      {
        // The measured position and the current calibration session are stored on the node first,
        // so the node keeps them even when the transformation fails.
        node.grec.wgs84.copyfrom(wgs84);
        node.grec.sessionindex = gnssSettingManager.gpscalibsession;
        double north = 0.0, east = 0.0;
        double height = 0.0;
        // These are in radians: the plate lookup below converts them to degrees.
        double lat = node.grec.wgs84.lat;
        double lon = node.grec.wgs84.lon;
        double alt = node.grec.wgs84.alt;
        geoErrorCode errorCode = geoErrorCode.Success;
        try
        {
          // The frame-aware path runs only when checkCoordinateDatum is true and
          // CheckCorrectedMeasurements says the measurement needs re-framing; otherwise the
          // position goes straight to grid.
          bool calcwithCoordinateChecking = false;
          if (checkCoordinateDatum)
          {
            calcwithCoordinateChecking = CheckCorrectedMeasurements(node);
          }
          if (calcwithCoordinateChecking)
          {
            // Chooses the reference-frame transformer from the node's datum (a new one, the cached
            // one or timeGLTransformer) and reports the datum's epoch. The plate is then kept from
            // that transformer if one is set, or looked up from the position.
            bool targetTectonicPlateAvailableFromData = SetTectonicPlateAccordingGNSSData(node.grec.datum, out double measurementEpoch, out IGeodeticXRFTransformer curRFTransform);
            SetTectonicPlateFromPosition(lat, lon, targetTectonicPlateAvailableFromData);
            // Picks the node's RtxEpoch when the time-dependent mode is on or the datum carried no
            // epoch, else the datum's epoch; e.g. mode off and datum epoch 2015.0 gives 2015.0.
            // Both epoch variables are passed as out arguments below, so the frame transformer
            // writes the epochs it used into them.
            double epoch = ((IsTimeDependentTransformation || (measurementEpoch == 0.0)) ? ((basenode)node).RtxEpoch : measurementEpoch);
            double localtargetEpoch = targetEpoch;
            double[] p = new double[3];
            double[] rftPoints = new double[3];
            double[] rftTargetPoints = new double[3];
            if (curRFTransform == null)
            {
              // Having no frame transformer at all is reported as ErrorTransformationNotPossible,
              // which triggers the fallback below.
              errorCode = geoErrorCode.ErrorTransformationNotPossible;
            }
            else
            {
              // The frame shift works on cartesian coordinates: geographic to cartesian, frame
              // transformation, back to geographic, then to grid; each step runs only after the
              // previous one succeeded.
              errorCode = GeodeticX.geoGeographicToCartesian(lat, lon, alt, out p[0], out p[1], out p[2]);
              if (errorCode == geoErrorCode.Success)
              {
                errorCode = curRFTransform.Transform(out epoch, p[0], p[1], p[2], out localtargetEpoch, out rftPoints[0], out rftPoints[1], out rftPoints[2]);
                if (errorCode == geoErrorCode.Success)
                {
                  errorCode = GeodeticX.geoCartesianToGeographic(rftPoints[0], rftPoints[1], rftPoints[2], out rftTargetPoints[0], out rftTargetPoints[1], out rftTargetPoints[2]);
                  errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeGeographic, rftTargetPoints[0], rftTargetPoints[1], rftTargetPoints[2], geoCoordinateTypes.GeoCoordTypeGrid, out north, out east, out height);
                }
              }
            }
          }
          else
          {
            // Direct path: WGS84 geographic straight to grid, with no frame or epoch handling.
            errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeGeographic, lat, lon, alt, geoCoordinateTypes.GeoCoordTypeGrid, out north, out east, out height);
          }
        }
        catch
        {
          // Exceptions from the native wrappers become a generic error, so the caller gets a
          // coordinate instead of an exception.
          errorCode = geoErrorCode.Error;
        }
        if (errorCode == geoErrorCode.Success)
        {
          node.grec.ENLvalid = true;
          // The transformer yields north, then east. coord takes east first, hence (east, north,
          // height).
          node.grec.newc = new coord(east, north, height);
          // Residual distribution, when configured with a mode other than None, corrects the grid
          // coordinate before calibration.
          if ((coordinateSystemManager.DistributionOfResidualsGNSS != null) && (coordinateSystemManager.DistributionOfResidualsGNSS.ResidualDistributionMode != ResidualDistributionType.None))
          {
            coord v = coordinateSystemManager.DistributionOfResidualsGNSS.Calculate(node.grec.newc);
            node.grec.newc.copyfrom(v);
          }
          node.grec.sessionindex = gnssSettingManager.gpscalibsession;
          // Calibration is best effort; a node without a usable calibration record keeps the
          // uncalibrated grid value.
          _ = Calibrate(ref node);
        }
        else
        {
          if (errorCode == geoErrorCode.ErrorTransformationNotPossible)
          {
            // The message depends on whether the time-dependent mode was on. It is always logged,
            // and shown in the message strip only when showWarning is set.
            string message = (IsTimeDependentTransformation ? translationManager.GetTranslationFromId("_RTX_TransformNotPossible") : translationManager.GetTranslationFromId("_NTRIP_TransformNotPossible"));
            if (showWarning)
            {
              solvarix.SendTopMessageStripEvent(message, true, 1000, ToastType.Info);
            }
            diagnostics.CommonDiagnostics(message);
            node.grec.ENLvalid = false;
            // The flag is cleared on the instance, not just for this call, so later conversions
            // also take the non-time-dependent path until it is set again. The retry turns datum
            // checking off and so goes to the direct grid transformation.
            IsTimeDependentTransformation = false;
            return CalcCoord(ref node, wgs84, showWarning, checkCoordinateDatum: false);
          }
          // Other failures are shown in the message strip regardless of showWarning, and leave
          // newc as it was with ENLvalid false.
          solvarix.SendTopMessageStripEvent(translationManager.GetTranslationFromId("CoordCalcFails") + ": " + errorCode, true, 1000, true);
          diagnostics.CommonDiagnostics("CoordinateSystem (TGL), " + translationManager.GetTranslationFromId("CoordCalcFails") + ":", errorCode.ToString());
          node.grec.ENLvalid = false;
        }
      }
      // Applied on every path that reaches here, including failures and nodes without a valid
      // coordinate; DeriveWGS84FromCoord applies the inverse step first.
      node.grec.newc.copyfrom(basenode.Transformation(node.grec.newc, solvarix.Store));
      return new coord(node.grec.newc);
    }
    /// <summary>
    /// Is coordinate calculated based on measurement which coordinates are corrected.
    /// </summary>
    /// <param name="gnssNode"></param>
    /// <returns>the result</returns>
    public bool CheckCorrectedMeasurements(gpsnode gnssNode)
    {
      // Decides whether a measurement needs the reference-frame step. Null or invalid nodes never
      // do. RTK, FRTK and DGPS quality always do. After that, the listed correction modes never
      // do. Remaining nodes do when their datum's frame differs from the system's global frame,
      // and otherwise follow IsTimeDependentTransformation.
      if (gnssNode == null)
      {
        return false;
      }
      if (gnssNode.grec.validcoord == false)
      {
        return false;
      }
      GpsQuality quality = gnssNode.grec.quality;
      if ((quality == GpsQuality.RTK) || (quality == GpsQuality.FRTK) || (quality == GpsQuality.DGPS))
      {
        return true;
      }
      GpsCorrectionMode correctionMode = gnssNode.grec.CorrectionMode;
      // Local, post-processed, RTX and Solvarix positions are never re-framed.
      if ((correctionMode == GpsCorrectionMode.LocalCoords) || (correctionMode == GpsCorrectionMode.PostProcessed) || (correctionMode == GpsCorrectionMode.RTX) || (correctionMode == GpsCorrectionMode.Solvarix))
      {
        return false;
      }
      bool datumDiffers = DatumDiffersFromReferenceFrame(gnssNode.grec.datum);
      if (datumDiffers)
      {
        return true;
      }
      return IsTimeDependentTransformation;
    }
    /// <summary>
    /// Compares the frame named by a datum string with the loaded system's global frame. Frame ids
    /// win over ISO ids, and both need a non-zero system frame id; otherwise EPSG codes are
    /// compared when both are set. Example: frame id 0, ISO id 12 and system frame id 12 give
    /// false; frame and ISO ids 0, EPSG 1 and system EPSG 2 give true. Without a loaded system or a
    /// usable id pair the result is false.
    /// </summary>
    private bool DatumDiffersFromReferenceFrame(string datumname)
    {
      int frameId = 0;
      int epsgId = 0;
      int isoId = 0;
      string pname = null;
      double pepoch = 0.0;
      if (csmCoordinateSystem == null)
      {
        return false;
      }
      DatumrecTools.GetReferenceFrameData(datumname, ref pname, ref frameId, ref epsgId, ref isoId, ref pepoch);
      if (((frameId > 0) || (isoId > 0)) && (referenceGlobalFrameId > 0))
      {
        if (frameId > 0)
        {
          return frameId != referenceGlobalFrameId;
        }
        return isoId != referenceGlobalFrameId;
      }
      if ((epsgId > 0) && (globalDatumEpsg > 0))
      {
        return epsgId != globalDatumEpsg;
      }
      return false;
    }
    /// <summary>
    /// A plate already set on the relevant transformer wins and the position is ignored; only when
    /// none is set is the plate looked up from the position and pushed to all transformers. Returns
    /// whether a plate name is known; a failing set is logged but still counts once a name was
    /// found.
    /// </summary>
    private bool SetTectonicPlateFromPosition(double latitude, double longitude, bool useCreated = false)
    {
      string tectonicPlateToUse = GetCurrentTectonicPlate(useCreated);
      if (!string.IsNullOrEmpty(tectonicPlateToUse))
      {
        return true;
      }
      tectonicPlateToUse = GetTectonicPlateNameFromPosition(latitude, longitude);
      try
      {
        SetCurrentTectonicPlate(tectonicPlateToUse);
      }
      catch (Exception value)
      {
        diagnostics.GNSSDiagnostics(value, string.Empty);
      }
      return !string.IsNullOrEmpty(tectonicPlateToUse);
    }
    /// <summary>
    /// Inputs are radians and are converted to degrees for the lookup against the plate model
    /// "NNR-MORVEL56"; an empty string comes back when the lookup fails.
    /// </summary>
    private string GetTectonicPlateNameFromPosition(double latitude, double longitude)
    {
      string plateNameFound = string.Empty;
      latitude = Solvarix.Core.Tools.SolvarixUnits.RadiansToDegrees(latitude);
      longitude = Solvarix.Core.Tools.SolvarixUnits.RadiansToDegrees(longitude);
      CSMStringContainer tPlateNameResult = new CSMStringContainer();
      CSMStringContainer plateNamesList = new CSMStringContainer();
      if (CsdManagement.csmGetPlateNameFromPosition(latitude, longitude, "NNR-MORVEL56", tPlateNameResult, plateNamesList) == csmErrorCode.Success)
      {
        plateNameFound = tPlateNameResult.stringValue;
        diagnostics.GNSSDiagnostics("Tectonic", "TectonicPlateName: " + plateNameFound);
      }
      return plateNameFound;
    }

    /// <summary>
    /// Calculates a local coordinate in the CRS system from a WGS84 coordinate without calibration and residual distribution.
    /// </summary>
    /// <param name="wgs84"></param>
    /// <returns>the coordinate</returns>
    public coord DeriveCoordFromWGS84WithNoCalibration(earthcoord wgs84)
    {
      // skipCalibration is a field, so it governs the nested call and is cleared afterwards. The
      // time-dependent flag is saved and restored because the nested call clears it on its
      // fallback path, and that change should not reach later calls.
      skipCalibration = true;
      bool istrafo = IsTimeDependentTransformation;
      coord cood = DeriveCoordFromWGS84(wgs84);
      skipCalibration = false;
      IsTimeDependentTransformation = istrafo;
      return cood;
    }
    /// <summary>
    /// Calculates a local coordinate in the CRS system from a WGS84 coordinate.
    /// </summary>
    /// <param name="wgs84"></param>
    /// <returns>the coordinate</returns>
    public coord DeriveCoordFromWGS84(earthcoord wgs84)
    {
      // A throwaway node with zero antenna and base heights carries the position through the same
      // grid, residual and calibration steps CalcCoord uses, but without datum checking.
      gpsnode gpsnode = new gpsnode();
      gpsnode.grec.validcoord = true;
      gpsnode.grec.antht = 0.0;
      gpsnode.grec.baseht = 0.0;
      gpsnode.grec.antvoff = 0.0;
      gpsnode.grec.ENLvalid = false;
      gpsnode.grec.wgs84.copyfrom(wgs84);
      if ((transformer == null) || coordinateSystemManager.UseSolvarixProjection)
      {
        return coord.Invalid;
      }
      // Without a projection, the node's untouched newc is returned as a coordinate rather than
      // coord.Invalid.
      if (projection == null)
      {
        return new coord(gpsnode.grec.newc);
      }
      // Preset, projection type, datum and calibration session are copied from the current system,
      // so the calibration lookup uses the current session.
      gpsnode.grec.preset = projection.preset;
      gpsnode.grec.projection = projection.ID;
      gpsnode.grec.datum = projection.Datum;
      gpsnode.grec.sessionindex = gnssSettingManager.gpscalibsession;
      double north = 0.0;
      double east = 0.0;
      double localheight = 0.0;
      double lat = gpsnode.grec.wgs84.lat;
      double lon = gpsnode.grec.wgs84.lon;
      double alt = gpsnode.grec.wgs84.alt;
      geoErrorCode success = geoErrorCode.Success;
      try
      {
        // Time-dependent path: geographic to cartesian with the grid transformer, epoch shift with
        // timeGLTransformer, then cartesian to grid. sourceEpoch and resultEpoch are out arguments
        // and receive the epochs the transformer used.
        if (IsTimeDependentTransformation)
        {
          double sourceEpoch = RtxEpoch;
          double resultEpoch = targetEpoch;
          if (timeGLTransformer == null)
          {
            // A missing time transformer is treated as an impossible transformation, so the
            // fallback below retries without it.
            success = geoErrorCode.ErrorTransformationNotPossible;
          }
          else
          {
            success = transformer.Transform(geoCoordinateTypes.GeoCoordTypeGeographic, lat, lon, alt, geoCoordinateTypes.GeoCoordTypeCartesian, out double x, out double y, out double z);
            if (success == geoErrorCode.Success)
            {
              success = timeGLTransformer.Transform(out sourceEpoch, x, y, z, out resultEpoch, out double tx, out double ty, out double tz);
              if (success == geoErrorCode.Success)
              {
                success = transformer.Transform(geoCoordinateTypes.GeoCoordTypeCartesian, tx, ty, tz, geoCoordinateTypes.GeoCoordTypeGrid, out north, out east, out localheight);
              }
            }
          }
        }
        else
        {
          success = transformer.Transform(geoCoordinateTypes.GeoCoordTypeGeographic, lat, lon, alt, geoCoordinateTypes.GeoCoordTypeGrid, out north, out east, out localheight);
        }
      }
      catch
      {
        success = geoErrorCode.Error;
      }
      if (success == geoErrorCode.Success)
      {
        gpsnode.grec.ENLvalid = true;
        gpsnode.grec.newc = new coord(east, north, localheight);
        // DeriveCoordFromWGS84WithNoCalibration sets skipCalibration to get the plain grid value
        // without residual distribution or calibration.
        if (!skipCalibration)
        {
          if ((coordinateSystemManager.DistributionOfResidualsGNSS != null) && (coordinateSystemManager.DistributionOfResidualsGNSS.ResidualDistributionMode != ResidualDistributionType.None))
          {
            coord v = coordinateSystemManager.DistributionOfResidualsGNSS.Calculate(gpsnode.grec.newc);
            gpsnode.grec.newc.copyfrom(v);
          }
          gpsnode.grec.sessionindex = gnssSettingManager.gpscalibsession;
          Calibrate(ref gpsnode);
        }
      }
      else
      {
        // Unlike CalcCoord, this fallback always shows the message strip entry; the mode is
        // cleared on the instance and the retry takes the direct path.
        if (success == geoErrorCode.ErrorTransformationNotPossible)
        {
          diagnostics.CommonDiagnostics(translationManager.GetTranslationFromId("_RTX_TransformNotPossible"));
          solvarix.SendTopMessageStripEvent(translationManager.GetTranslationFromId("_RTX_TransformNotPossible"), true, 1000, ToastType.Info);
          gpsnode.grec.ENLvalid = false;
          IsTimeDependentTransformation = false;
          return DeriveCoordFromWGS84(wgs84);
        }
        // Other failures are only logged; the returned coordinate is the node's newc, which this
        // method did not set on this path.
        diagnostics.CommonDiagnostics("CoordinateSystem (TGL), DeriveCoordFromWGS84: " + translationManager.GetTranslationFromId("CoordCalcFails") + ":", success.ToString());
        gpsnode.grec.ENLvalid = false;
      }
      return new coord(gpsnode.grec.newc);
    }
    /// <summary>
    /// Derives WGS84 coordinate from a local coordinate in the CRS system.
    /// </summary>
    /// <param name="thecoord"></param>
    /// <returns>the coordinate</returns>
    public earthcoord DeriveWGS84FromCoord(coord thecoord)
    {
      // A copy of the input is kept before basenode.InverseTransformation runs, so the fallback
      // retry starts from the caller's coordinate and the inverse step is not applied twice.
      coord originalCoord = new coord(thecoord);
      earthcoord ans = default;
      // Undoes the step CalcCoord applies last, before any grid conversion.
      thecoord = basenode.InverseTransformation(thecoord, solvarix.Store);
      if (coordinateSystemManager.UseSolvarixProjection)
      {
        diagnostics.CommonDiagnostics("DeriveWGS84FromCoord", "Old Solvarix coordinate system not supported anymore.");
        return earthcoord.Empty;
      }
      if (transformer == null)
      {
        return earthcoord.Empty;
      }
      double lat = 0.0;
      double lon = 0.0;
      double alt = 0.0;
      geoErrorCode errorCode = geoErrorCode.Success;
      try
      {
        // Grid input is passed as north, east, height. The time-dependent path mirrors
        // DeriveCoordFromWGS84: grid to cartesian, timeLGTransformer, then cartesian to
        // geographic.
        if (IsTimeDependentTransformation)
        {
          double resultEpoch = RtxEpoch;
          double sourceEpoch = targetEpoch;
          if (timeLGTransformer == null)
          {
            errorCode = geoErrorCode.ErrorTransformationNotPossible;
          }
          else
          {
            errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeGrid, thecoord.N, thecoord.E, thecoord.L, geoCoordinateTypes.GeoCoordTypeCartesian, out double x, out double y, out double z);
            if (errorCode == geoErrorCode.Success)
            {
              errorCode = timeLGTransformer.Transform(out sourceEpoch, x, y, z, out resultEpoch, out double gx, out double gy, out double gz);
              if (errorCode == geoErrorCode.Success)
              {
                errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeCartesian, gx, gy, gz, geoCoordinateTypes.GeoCoordTypeGeographic, out lat, out lon, out alt);
              }
            }
          }
        }
        else
        {
          errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeGrid, thecoord.N, thecoord.E, thecoord.L, geoCoordinateTypes.GeoCoordTypeGeographic, out lat, out lon, out alt);
        }
      }
      catch
      {
        errorCode = geoErrorCode.Error;
      }
      if (errorCode == geoErrorCode.Success)
      {
        ans.lat = lat;
        ans.lon = lon;
        ans.alt = alt;
        return ans;
      }
      // Same fallback as the other conversions: log, message strip, clear the mode on the instance
      // and retry with the original coordinate.
      if (errorCode == geoErrorCode.ErrorTransformationNotPossible)
      {
        diagnostics.CommonDiagnostics(translationManager.GetTranslationFromId("_RTX_TransformNotPossible"));
        solvarix.SendTopMessageStripEvent(translationManager.GetTranslationFromId("_RTX_TransformNotPossible"), true, 1000, ToastType.Info);
        IsTimeDependentTransformation = false;
        return DeriveWGS84FromCoord(originalCoord);
      }
      // Other failures return ans with its default field values, not earthcoord.Empty as the early
      // exits do.
      diagnostics.CommonDiagnostics("CoordinateSystem (TGL), DeriveWGS84FromCoord: " + translationManager.GetTranslationFromId("CoordCalcFails") + ":", errorCode.ToString());
      return ans;
    }
    /// <summary>
    /// Converts a WGS84 geographic coordinate to a geographic coordinate in the local datum.
    /// </summary>
    /// <param name="wgs84"></param>
    /// <returns>the coordinate</returns>
    public earthcoord ConverttoLocalDatum(earthcoord wgs84)
    {
      // Follows the DeriveCoordFromWGS84 structure, but ends in local geographic coordinates of
      // the system's datum instead of grid, with no node, residual distribution or calibration.
      if (coordinateSystemManager.UseSolvarixProjection)
      {
        diagnostics.CommonDiagnostics("ConverttoLocalDatum", "Old Solvarix coordinate system not supported anymore.");
        return earthcoord.Empty;
      }
      if (transformer == null)
      {
        return earthcoord.Empty;
      }
      double latitude = 0.0;
      double longitude = 0.0;
      double height = 0.0;
      double lat = wgs84.lat;
      double lon = wgs84.lon;
      double alt = wgs84.alt;
      geoErrorCode errorCode = geoErrorCode.Success;
      try
      {
        // The time-dependent path goes geographic to cartesian, through timeGLTransformer, then
        // cartesian to local geographic.
        if (IsTimeDependentTransformation)
        {
          double sourceEpoch = RtxEpoch;
          double resultEpoch = targetEpoch;
          if (timeGLTransformer == null)
          {
            errorCode = geoErrorCode.ErrorTransformationNotPossible;
          }
          else
          {
            errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeGeographic, lat, lon, alt, geoCoordinateTypes.GeoCoordTypeCartesian, out double x, out double y, out double z);
            if (errorCode == geoErrorCode.Success)
            {
              errorCode = timeGLTransformer.Transform(out sourceEpoch, x, y, z, out resultEpoch, out double tx, out double ty, out double tz);
              if (errorCode == geoErrorCode.Success)
              {
                errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeCartesian, tx, ty, tz, geoCoordinateTypes.GeoCoordTypeLocalGeographic, out latitude, out longitude, out height);
              }
            }
          }
        }
        else
        {
          errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeGeographic, lat, lon, alt, geoCoordinateTypes.GeoCoordTypeLocalGeographic, out latitude, out longitude, out height);
        }
      }
      catch (Exception)
      {
        errorCode = geoErrorCode.Error;
      }
      if (errorCode == geoErrorCode.Success)
      {
        return new earthcoord(latitude, longitude, height);
      }
      // The fallback clears the time-dependent mode and retries with the same input; other
      // failures return earthcoord.Empty.
      if (errorCode == geoErrorCode.ErrorTransformationNotPossible)
      {
        diagnostics.CommonDiagnostics(translationManager.GetTranslationFromId("_RTX_TransformNotPossible"));
        solvarix.SendTopMessageStripEvent(translationManager.GetTranslationFromId("_RTX_TransformNotPossible"), true, 1000, ToastType.Info);
        IsTimeDependentTransformation = false;
        return ConverttoLocalDatum(wgs84);
      }
      diagnostics.CommonDiagnostics("CoordinateSystem (TGL), ConverttoLocalDatum: " + translationManager.GetTranslationFromId("CoordCalcFails") + ":", errorCode.ToString());
      return earthcoord.Empty;
    }
    /// <summary>
    /// Derives WGS84 coordinate from a local coordinate in the CRS system.
    /// </summary>
    /// <param name="thecoord"></param>
    /// <returns>the coordinate</returns>
    public earthcoord DeriveWGS84FromCoordKeepCalibration(coord thecoord, bool ignoreRTX = true)
    {
      // Only adds a log line when the conversion did not succeed; the result is returned either
      // way.
      earthcoord ans = DeriveWGS84FromCoordKeepCalibration(thecoord, out geoErrorCode success, ignoreRTX);
      if (success != geoErrorCode.Success)
      {
        diagnostics.CommonDiagnostics("CoordinateSystem, DeriveWGS84FromCoordKeepCalibration: ", success.ToString());
      }
      return ans;
    }
    /// <summary>
    /// Derives WGS84 coordinate from a local coordinate in the CRS system.
    /// </summary>
    /// <param name="thecoord"></param>
    /// <param name="errorCode"></param>
    /// <returns>the coordinate</returns>
    public earthcoord DeriveWGS84FromCoordKeepCalibration(coord thecoord, out geoErrorCode errorCode, bool ignoreRTX = true)
    {
      // Unlike DeriveWGS84FromCoord, no basenode.InverseTransformation is applied, and the
      // time-dependent step runs only when the mode is on and the caller passes ignoreRTX = false.
      errorCode = geoErrorCode.Success;
      earthcoord ans = default;
      if (coordinateSystemManager.UseSolvarixProjection)
      {
        diagnostics.CommonDiagnostics("DeriveWGS84FromCoordKeepCalibration", "Old Solvarix coordinate system not supported anymore.");
        ans = earthcoord.Empty;
        errorCode = geoErrorCode.Error;
        return ans;
      }
      // This early return sets errorCode to Error while returning earthcoord.Empty.
      if (transformer == null)
      {
        errorCode = geoErrorCode.Error;
        return earthcoord.Empty;
      }
      double lat = 0.0;
      double lon = 0.0;
      double alt = 0.0;
      try
      {
        if (IsTimeDependentTransformation && !ignoreRTX)
        {
          double resultEpoch = RtxEpoch;
          double sourceEpoch = targetEpoch;
          if (timeLGTransformer == null)
          {
            errorCode = geoErrorCode.ErrorTransformationNotPossible;
          }
          else
          {
            // north, easte and localHei receive cartesian X, Y and Z here despite their names, and
            // are fed into timeLGTransformer.
            errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeGrid, thecoord.N, thecoord.E, thecoord.L, geoCoordinateTypes.GeoCoordTypeCartesian, out double north, out double easte, out double localHei);
            if (errorCode == geoErrorCode.Success)
            {
              errorCode = timeLGTransformer.Transform(out sourceEpoch, north, easte, localHei, out resultEpoch, out double xout, out double yout, out double zout);
              if (errorCode == geoErrorCode.Success)
              {
                errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeCartesian, xout, yout, zout, geoCoordinateTypes.GeoCoordTypeGeographic, out lat, out lon, out alt);
              }
            }
          }
        }
        else
        {
          errorCode = transformer.Transform(geoCoordinateTypes.GeoCoordTypeGrid, thecoord.N, thecoord.E, thecoord.L, geoCoordinateTypes.GeoCoordTypeGeographic, out lat, out lon, out alt);
        }
      }
      catch
      {
        errorCode = geoErrorCode.Error;
      }
      if (errorCode == geoErrorCode.Success)
      {
        ans.lat = lat;
        ans.lon = lon;
        ans.alt = alt;
        return ans;
      }
      // The retry passes ignoreRTX = true and so takes the direct path; unlike the other
      // conversions it leaves IsTimeDependentTransformation unchanged and shows no message strip
      // entry.
      if (errorCode == geoErrorCode.ErrorTransformationNotPossible)
      {
        diagnostics.CommonDiagnostics(translationManager.GetTranslationFromId("_RTX_TransformNotPossible"));
        return DeriveWGS84FromCoordKeepCalibration(thecoord, out errorCode, true);
      }
      // Other failures return ans with its default fields and the failing code in errorCode.
      return ans;
    }
    /// <summary>
    /// Get brimeto geodetic library CRS system settings as a byte array pointer.
    /// </summary>
    /// <returns>the byte array</returns>
    public byte[] GetBrimetoCoordinateSystemSettings()
    {
      // Returns the same csibData array as GetCoordinateSystemSettings, which is null until a
      // system with CSIB data was loaded or settings were set.
      return GetCoordinateSystemSettings();
    }
    /// <summary>
    /// Writes a brimeto geodetic library CRS system settings to the file.
    /// </summary>
    /// <param name="settingsByteArray"></param>
    public void WriteBrimetoCoordinateSystemSettings(byte[] settingsByteArray)
    {
      // Forwards to WriteCoordinateSystemSettings, which writes only when a coordinate system is
      // loaded.
      WriteCoordinateSystemSettings(settingsByteArray);
    }
    /// <summary>
    /// Calculates the vertical local-to-world parameters (constant offset or inclined plane).
    /// </summary>
    /// <param name="gcal"></param>
    /// <param name="LCL"></param>
    /// <returns>the result</returns>
    public bool Adjustment1D(ref gpscalibrec gcal, bool LCL)
    {
      // gpstools keeps its transformers and target epoch in static members, so they are assigned
      // from this system right before each call; otherwise gpstools would work with whatever a
      // previous assignment left there.
      gpstools.Transformer = transformer;
      gpstools.timeGLTransformer = timeGLTransformer;
      gpstools.timeLGTransformer = timeLGTransformer;
      gpstools.targetEpoch = targetEpoch;
      return gpstools.Adjustment1D(ref gcal, LCL, OurPreset);
    }
    /// <summary>
    /// Calculates a local-to-world parameters using least squares adjustment.
    /// </summary>
    /// <param name="gcal"></param>
    /// <param name="calcht"></param>
    /// <param name="wted"></param>
    /// <param name="fixScale"></param>
    /// <param name="scale"></param>
    /// <param name="LCL"></param>
    /// <returns>the result</returns>
    public bool Adjustment2D(ref gpscalibrec gcal, bool calcht, bool wted, bool fixScale, double scale, bool LCL)
    {
      // Same refresh of gpstools state as Adjustment1D before the least squares adjustment;
      // OurPreset passes the current projection.
      gpstools.Transformer = transformer;
      gpstools.timeGLTransformer = timeGLTransformer;
      gpstools.timeLGTransformer = timeLGTransformer;
      gpstools.targetEpoch = targetEpoch;
      return gpstools.Adjustment2D(ref gcal, calcht, wted, fixScale, scale, LCL, OurPreset);
    }
    /// <summary>
    /// Fills position in local coordinates.
    /// </summary>
    /// <param name="local"></param>
    /// <param name="world"></param>
    /// <param name="gcal"></param>
    /// <returns>the result</returns>
    public bool WorldToLocal2d(ref coord local, coord world, gpscalculationrec gcal)
    {
      // Direct forward to gpstools with the given calculation record; no transformer state is
      // refreshed.
      return gpstools.WorldToLocal2d(ref local, world, gcal);
    }
    /// <summary>
    /// Fills given coordinates world to local.
    /// </summary>
    /// <param name="local"></param>
    /// <param name="world"></param>
    /// <param name="gcal"></param>
    /// <returns>the result</returns>
    public bool WorldToLocal1d(ref coord local, coord world, gpscalculationrec gcal)
    {
      // Direct forward to gpstools with the given calculation record; no transformer state is
      // refreshed.
      return gpstools.WorldToLocal1d(ref local, world, gcal);
    }
    /// <summary>
    /// Converts a point from LLA to ENL
    /// </summary>
    /// <param name="enl"></param>
    /// <param name="wgs84"></param>
    /// <param name="g"></param>
    /// <returns>the result</returns>
    public bool ConvertFromLLAToENL(ref coord enl, earthcoord wgs84, gpscalibrec g)
    {
      // Unlike the CalibrationType overload, this does not assign the gpstools transformers first,
      // so it uses whatever a previous call assigned.
      return gpstools.ConvertFromLLAToENL(ref enl, wgs84, g, OurPreset);
    }
    /// <summary>
    /// Converts a point from LLA to ENL for defined CalibrationType
    /// </summary>
    /// <param name="enl"></param>
    /// <param name="ctype"></param>
    /// <param name="earth"></param>
    /// <param name="iswgs84"></param>
    /// <returns>the result</returns>
    public bool ConvertFromLLAToENL(ref coord enl, CalibrationType ctype, earthcoord earth, bool iswgs84)
    {
      // The seed epoch is -1 unless the time-dependent mode is on, in which case RtxEpoch is
      // passed; gpstools state is refreshed first, as in the adjustments.
      double seedTargetEpoch = -1;
      gpstools.Transformer = transformer;
      gpstools.timeGLTransformer = timeGLTransformer;
      gpstools.timeLGTransformer = timeLGTransformer;
      gpstools.targetEpoch = targetEpoch;
      if (IsTimeDependentTransformation)
      {
        seedTargetEpoch = RtxEpoch;
      }
      return gpstools.ConvertFromLLAToENL(ref enl, ctype, earth, iswgs84, OurPreset, seedTargetEpoch);
    }
    /// <summary>
    /// Converts a point from enl to local geocentric
    /// </summary>
    /// <param name="enl"></param>
    /// <param name="ctype"></param>
    /// <param name="geocentric"></param>
    /// <returns>the result</returns>
    public bool ConvertFromENLToLocalGeocentric(coord enl, CalibrationType ctype, ref coord geocentric)
    {
      // Converts a local grid coordinate to cartesian with the grid transformer. enl.y is passed
      // before enl.x, so north comes before east, as in the other grid calls here.
      bool ans = true;
      if (coordinateSystemManager.UseSolvarixProjection)
      {
        diagnostics.CommonDiagnostics("ConvertFromENLToLocalGeocentric", "Old Solvarix coordinate system not supported anymore.");
        geocentric = coord.Invalid;
        ans = false;
      }
      else
      {
        if ((transformer == null) || (projection == null))
        {
          // Returns false without logging and leaves geocentric unchanged.
          return false;
        }
        geoErrorCode errorCode = geoErrorCode.Success;
        geoCoordinateTypes sourceType = geoCoordinateTypes.GeoCoordTypeLocalGrid;
        geoCoordinateTypes targetType = geoCoordinateTypes.GeoCoordTypeCartesian;
        double pOutX;
        double pOutY;
        double pOutZ;
        if (ctype == CalibrationType.None)
        {
          errorCode = transformer.Transform(sourceType, enl.y, enl.x, enl.z, targetType, out pOutX, out pOutY, out pOutZ);
        }
        else
        {
          errorCode = transformer.Transform(sourceType, enl.y, enl.x, enl.z, targetType, out pOutX, out pOutY, out pOutZ);
        }
        if (errorCode == geoErrorCode.Success)
        {
          geocentric.x = pOutX;
          geocentric.y = pOutY;
          geocentric.z = pOutZ;
        }
        else
        {
          diagnostics.CommonDiagnostics("CoordinateSystem (TGL), ConvertFromENLToLocalGeocentric: " + translationManager.GetTranslationFromId("CoordCalcFails") + ":", errorCode.ToString());
          ans = false;
        }
      }
      // With calibration diagnostics on, input and output are logged after both success and
      // failure; on failure the logged output is whatever geocentric held before, or coord.Invalid
      // in the old projection mode.
      if (gnssSettingManager.gpscalibdiags)
      {
        string msg = "ConvertFromPlaneStateToGeoCentric: ";
        diagnostics.GNSSDiagnostics(msg, "ConvertFromENLToLocalGeocentric");
        diagnostics.GNSSDiagnostics(msg, " E: " + enl.E.ToString("F4", NumberFormatInfo.InvariantInfo) + " N: " + enl.N.ToString("F4", NumberFormatInfo.InvariantInfo) + " L: " + enl.L.ToString("F4", NumberFormatInfo.InvariantInfo));
        diagnostics.GNSSDiagnostics(msg, " X: " + geocentric.x.ToString("F4", NumberFormatInfo.InvariantInfo) + " Y: " + geocentric.y.ToString("F4", NumberFormatInfo.InvariantInfo) + " Z: " + geocentric.z.ToString("F4", NumberFormatInfo.InvariantInfo));
      }
      return ans;
    }
    ///<summary>
    ///Sets the Projection reduction of the current coordinate system preset.
    ///</summary>
    public void SetupProjectionReduction()
    {
      diagnostics.CommonDiagnostics("CoordinateSystem", "SetupProjectionReduction");
      // The type is reset to None first, so every early return below leaves None.
      coordinateSystemManager.projectionreductionType = ProjectionReductionType.None;
      if (!coordinateSystemManager.projectionreduction)
      {
        coordinateSystemManager.projectionreductionType = ProjectionReductionType.None;
        return;
      }
      // Only a LocalGrid projection gets a reduction type.
      if ((projection == null) || (projection.ID != ProjectionType.LocalGrid))
      {
        return;
      }
      double distortionFactor = projection.distortFactor;
      // Exact comparisons on the zone scale that setupTGL copied into distortFactor: exactly 1.0
      // gives CorrectionFactor, exactly 0.9996 gives ScaleFactor, any other value leaves None.
      // Example: a grid zone with origin scale 1.0000001 ends with None.
      if (distortionFactor.Equals(1.0))
      {
        coordinateSystemManager.projectionreductionType = ProjectionReductionType.CorrectionFactor;
        return;
      }
      if (distortionFactor.Equals(0.9996))
      {
        coordinateSystemManager.projectionreductionType = ProjectionReductionType.ScaleFactor;
      }
    }

    /// <summary>
    /// Parent coordinate system name
    /// </summary>
    public string Name
    {
      get
      {
        // After setupTGL the preset holds the system and zone identities joined with |; reads and
        // writes go straight to projection.
        return projection.preset;
      }
      set
      {
        projection.preset = value;
      }
    }
    /// <summary>
    /// CRS system datum name
    /// </summary>
    public string Datum
    {
      get
      {
        return projection.Datum;
      }
      set
      {
        // The datum is stored first and then read back through the getter, so setupdatum receives
        // the value just stored.
        projection.Datum = value;
        projection.setupdatum(Datum);
      }
    }
    /// <summary>
    /// CRS system projection type
    /// </summary>
    public ProjectionType ProjectionType
    {
      get
      {
        // Set by setupTGL from the zone type; writing it here does not rebuild the transformer.
        return projection.ID;
      }
      set
      {
        projection.ID = value;
      }
    }
    /// <summary>
    /// Internal projection
    /// </summary>
    public IProjection OurPreset
    {
      get
      {
        // The same projection object is passed to gpstools as the preset.
        return projection;
      }
    }
    /// <summary>
    /// Use rtcm online transformation
    /// </summary>
    public bool UseRTCMOnlineTransformation
    {
      get
      {
        // Restart sets it from the store settings and pushes it to the GNSS unit; the constructor
        // starts it false.
        return useRtcmOnlineTransformation;
      }
      set
      {
        useRtcmOnlineTransformation = value;
      }
    }
    /// <summary>
    /// Required trg grid files for current CRS
    /// </summary>
    public List<string> RequiredGridFiles
    {
      get
      {
        // Returns the live list; setupTGL clears it or replaces the field with a new list, so
        // callers should read the property again after Restart.
        return requiredGridFiles;
      }
    }
    /// <summary>
    /// False easting of the current zone.
    /// </summary>
    public double FalseEasting
    {
      get
      {
        // Set from ZoneOriginEast by setupTGL; the constructor starts it at 0.
        return falseEasting;
      }
      private set
      {
        falseEasting = value;
      }
    }
    /// <summary>
    /// Origin scale of the current zone.
    /// </summary>
    public double ZoneOriginScale
    {
      get
      {
        // 1 unless the loaded zone defines an origin scale.
        return zoneOriginScale;
      }
    }
    /// <summary>
    /// Use time dependent transformation.
    /// </summary>
    public bool IsTimeDependentTransformation
    {
      get
      {
        // Cleared on the instance by the fallback paths of CalcCoord, DeriveCoordFromWGS84,
        // DeriveWGS84FromCoord and ConverttoLocalDatum; DeriveCoordFromWGS84WithNoCalibration
        // restores its earlier value.
        return isTimeDependentTransformation;
      }
      set
      {
        isTimeDependentTransformation = value;
      }
    }
    /// <summary>
    /// Both time dependent transformers are available.
    /// </summary>
    public bool TimeDependentTransformerAvailable
    {
      get
      {
        // Both directions must exist; setupTGL leaves them null when the global frame cannot be
        // resolved or is not in the frame list.
        if ((timeGLTransformer != null) && (timeLGTransformer != null))
        {
          return true;
        }
        return false;
      }
    }
    /// <summary>
    /// Rtx epoch. -1 = realtime
    /// </summary>
    public double RtxEpoch
    {
      get
      {
        // The time-dependent conversions copy it into their local epoch variables, and
        // ConvertFromLLAToENL passes it to gpstools when the mode is on.
        return rtxEpoch;
      }
      set
      {
        rtxEpoch = value;
      }
    }
    /// <summary>
    /// Zone uses south azimuth.
    /// </summary>
    public bool SouthAzimuth
    {
      get
      {
        // Set from the zone by setupTGL and reset to false by Restart; the same zone flag also
        // sets coordinateSystemManager.NNegate.
        return southAzimuth;
      }
      set
      {
        southAzimuth = value;
      }
    }
    /// <summary>
    /// Loads the coordinate system selected in gnssSettingManager and builds the transformers;
    /// checkTGL refreshes RequiredGridFiles and initTGL forgets the previously loaded record.
    /// Returns false when the definition or grid transformer cannot be built and when a time
    /// transformer blob is missing. An unresolved or unlisted global frame still returns true with
    /// both time transformers null. Fields are updated step by step, so an early false leaves some
    /// new and some old values.
    /// </summary>
    private bool setupTGL(bool checkTGL, bool initTGL)
    {
      SystemIdentity systemIdentity = null;
      ZoneIdentity zoneIdentity = null;
      DatumIdentity datumIdentity = null;
      GeoidIdentity geoidIdentity = null;
      // Reset up front; only the JXL branch sets it again.
      isJxlCoordinateSystem = false;
      if (checkTGL)
      {
        // Cleared only when grid files are checked; otherwise the previous list is kept.
        requiredGridFiles.Clear();
      }
      try
      {
        // Environment setup runs before any CsdManagement call below.
        TGLConfig.SetupEnvironment();
        CSMCoordinateSystemContainer coordinateSystemContainer = new CSMCoordinateSystemContainer();
        // Each identity is parsed only from a string containing the ',' separator returned by
        // GetCoordinateSystemSeparator; an empty or separator-less setting leaves that identity
        // null.
        if (!string.IsNullOrEmpty(gnssSettingManager.Survey_SystemSelected) && gnssSettingManager.Survey_SystemSelected.Contains(","))
        {
          systemIdentity = new SystemIdentity(gnssSettingManager.Survey_SystemSelected);
        }
        if (!string.IsNullOrEmpty(gnssSettingManager.Survey_ZoneSelected) && gnssSettingManager.Survey_ZoneSelected.Contains(","))
        {
          zoneIdentity = new ZoneIdentity(gnssSettingManager.Survey_ZoneSelected);
        }
        if (!string.IsNullOrEmpty(gnssSettingManager.Survey_DatumSelected) && gnssSettingManager.Survey_DatumSelected.Contains(","))
        {
          datumIdentity = new DatumIdentity(gnssSettingManager.Survey_DatumSelected);
        }
        if (!string.IsNullOrEmpty(gnssSettingManager.Survey_GeoidSelected) && gnssSettingManager.Survey_GeoidSelected.Contains(","))
        {
          geoidIdentity = new GeoidIdentity(gnssSettingManager.Survey_GeoidSelected);
        }
        // All four identities are required; e.g. a zone setting without a comma returns false
        // here, before the cached record or the projection is touched.
        if ((systemIdentity == null) || (zoneIdentity == null) || datumIdentity == null || (geoidIdentity == null))
        {
          return false;
        }
        if (initTGL)
        {
          // Dropping the cached record makes the JXL reuse check below load the file again.
          csmCoordinateSystem = null;
        }
        if (projection != null)
        {
          // The preset joins the system and zone identities with |, and trimdatum/trimproj mirror
          // the values just written.
          projection.preset = systemIdentity.Identity + "|" + zoneIdentity.Identity;
          projection.Datum = datumIdentity.Identity;
          trimdatum = projection.Datum;
          trimproj = projection.preset;
        }
        // A datum identity without a type is completed from the full datum list by matching name
        // and system id; the completed identity string is written back to the settings so later
        // loads already carry the type.
        if (datumIdentity.Type == csmDatumTypes.cdtUnknown)
        {
          CSMStringListContainer clist = new CSMStringListContainer();
          if (CsdManagement.csmGetListOfDatums(clist) == csmErrorCode.Success)
          {
            List<DatumIdentity> systemIds = new List<DatumIdentity>();
            // The list arrives as one string, split on CsdManagement.STRING_SEPARATOR with empty
            // entries dropped.
            systemIds.AddRange(clist.stringList.Split(CsdManagement.STRING_SEPARATOR, StringSplitOptions.RemoveEmptyEntries).Select(n => new DatumIdentity(n)));
            DatumIdentity foundDatum = systemIds.FirstOrDefault(d => d.Name == datumIdentity.Name && d.SystemId == datumIdentity.SystemId);
            if (foundDatum != null)
            {
              datumIdentity.Default = foundDatum.Default;
              datumIdentity.Type = foundDatum.Type;
              gnssSettingManager.Survey_DatumSelected = datumIdentity.Identity;
            }
          }
        }
        csmErrorCode csmError = csmErrorCode.ErrorValueNotFound;
        // System ids at or above TGLUtils.UserCoordSystemStartId mark a user coordinate system
        // read from a JXL file; an id that does not parse becomes -1 and takes the CSD branch.
        if (systemIdentity != null && Solvarix.Tools.SolvarixString.getint64(systemIdentity.SystemId, -1L) >= TGLUtils.UserCoordSystemStartId)
        {
          isJxlCoordinateSystem = true;
          // JXL systems are loaded only during project startup; at other times setup stops here
          // with false and the current transformer stays in place.
          if (!solvarix.IsProjectStartup)
          {
            return false;
          }
          // For a zone that is not a user-defined coordinate system zone, csmError stays
          // ErrorValueNotFound and the load fails below.
          if (zoneIdentity.IsUserDefinedCoordSystemZone())
          {
            string currentSystemName = string.Empty;
            string currentZonename = string.Empty;
            string newSystem = "1";
            string newZone = "2";
            try
            {
              if (csmCoordinateSystem != null)
              {
                currentSystemName = csmCoordinateSystem.SystemName();
                currentZonename = csmCoordinateSystem.ZoneName();
              }
            }
            catch { }
            // The first two |-separated parts of the zone name are the system and zone names to
            // compare; with fewer than two parts the placeholder names "1" and "2" are compared
            // instead.
            string[] sp = zoneIdentity.Name.Split('|');
            if (sp.Length >= 2)
            {
              newSystem = sp[0];
              newZone = sp[1];
            }
            // The JXL file is read only when no record is cached or its system or zone name
            // differs; a match reuses the cached record as success.
            if (!(csmCoordinateSystem != null && currentSystemName == newSystem && currentZonename == newZone))
            {
              csmError = TGLUtils.LoadCoordinateSystemFromJXL(ref coordinateSystemContainer, zoneIdentity.JxlFilename);
            }
            else
            {
              csmError = csmErrorCode.Success;
            }
          }
        }
        else
        {
          isJxlCoordinateSystem = false;
          // Regular systems are selected by zone, datum and geoid ids; when that fails and the
          // settings hold a stored CSIB blob, the system is imported from those bytes instead.
          csmError = CsdManagement.csmGetCoordinateSystemFromCSDSelectionById(zoneIdentity.SystemIdInt, datumIdentity.SystemIdInt, geoidIdentity.SystemIdInt, false, null, null, coordinateSystemContainer);
          if (gnssSettingManager.Survey_SystemCSIB != null)
          {
            if (csmError != csmErrorCode.Success)
            {
              byte[] systemCSIB = gnssSettingManager.Survey_SystemCSIB;
              // The blob container takes signed bytes, so each byte is reinterpreted as sbyte.
              csmError = CsdManagement.csmImportCoordSysFromCsib(new CSMCsibBlobContainer(Array.ConvertAll(systemCSIB, (byte b) => (sbyte)b)), coordinateSystemContainer);
            }
          }
        }
        if (csmError != csmErrorCode.Success)
        {
          // A datum error gets an extra hint about missing shift grids before the general failure
          // is logged.
          if (csmError == csmErrorCode.ErrorProjectionInvalidDatum)
          {
            diagnostics.CommonDiagnostics("CoordinateSystem", "Incorrect datum. Missing datum shift grid files.");
          }
          diagnostics.CommonDiagnostics("CoordinateSystem", "setupTGL: \"" + csmError.ToString() + "\" reading coordinate system");
          return false;
        }
        geoidFileName = string.Empty;
        if (isJxlCoordinateSystem)
        {
          // JXL systems come from TGLUtils, others from the container filled above.
          csmCoordinateSystem = TGLUtils.GetSelectedRecordJXL();
        }
        else
        {
          csmCoordinateSystem = coordinateSystemContainer.GetSelectedRecord();
        }
        crsSystemName = csmCoordinateSystem.SystemName();
        crsZoneName = csmCoordinateSystem.ZoneName();
        crsDatumName = csmCoordinateSystem.DatumName();
        crsGeoidName = csmCoordinateSystem.GeoidName();
        // The geoid file name is read only when the system names a geoid, so
        // GetFullGeoidGridFileName returns empty otherwise.
        if (!string.IsNullOrEmpty(crsGeoidName))
        {
          geoidFileName = csmCoordinateSystem.GeoidFileName();
        }
        // FalseEasting is set even when projection is null.
        FalseEasting = csmCoordinateSystem.ZoneOriginEast();
        if (csmCoordinateSystem.ZoneHasOriginScale())
        {
          zoneOriginScale = csmCoordinateSystem.ZoneOriginScale();
        }
        else
        {
          zoneOriginScale = 1.0;
        }
        if (projection != null)
        {
          // distortFactor starts as the zone origin scale; the default case resets it to 1.
          projection.distortFactor = zoneOriginScale;
          if (projection.dRec == null)
          {
            projection.dRec = new datumrec();
          }
          csmZoneTypes zoneType = csmCoordinateSystem.ZoneType();
          // Maps the zone type to a projection type and copies origin and parallel values; zone
          // types not listed become Northing_Easting with distortion factor 1.
          switch (zoneType)
          {
            case csmZoneTypes.Grid:
              projection.ID = ProjectionType.LocalGrid;
              projection.falseEasting = csmCoordinateSystem.ZoneOriginEast();
              projection.falseNorthing = csmCoordinateSystem.ZoneOriginNorth();
              projection.originLatitude = csmCoordinateSystem.ZoneOriginLatitude();
              projection.meridianLongitude = csmCoordinateSystem.ZoneOriginLongitude();
              break;
            case csmZoneTypes.LambertConical1Std:
              projection.ID = ProjectionType.Lambert_Conformal_Conic_1SP;
              projection.originLength = 0.0;
              projection.falseEasting = csmCoordinateSystem.ZoneOriginEast();
              projection.falseNorthing = csmCoordinateSystem.ZoneOriginNorth();
              projection.originLatitude = csmCoordinateSystem.ZoneOriginLatitude();
              projection.meridianLongitude = csmCoordinateSystem.ZoneOriginLongitude();
              if (csmCoordinateSystem.ZoneHasNorthParallel())
              {
                projection.northParallel = csmCoordinateSystem.ZoneNorthParallel();
              }
              if (csmCoordinateSystem.ZoneHasSouthParallel())
              {
                projection.southParallel = csmCoordinateSystem.ZoneSouthParallel();
              }
              // A one-standard-parallel Lambert zone that defines both parallels is treated as the
              // two-parallel variant, with the south parallel as base parallel.
              if (csmCoordinateSystem.ZoneHasNorthParallel() && csmCoordinateSystem.ZoneHasSouthParallel())
              {
                projection.ID = ProjectionType.Lambert_Conformal_Conic_2SP;
                projection.baseParallel = csmCoordinateSystem.ZoneSouthParallel();
                projection.distortFactor = zoneOriginScale;
              }
              break;
            case csmZoneTypes.LambertConical2Std:
              projection.ID = ProjectionType.Lambert_Conformal_Conic_2SP_Standard;
              projection.originLength = 0.0;
              projection.falseEasting = csmCoordinateSystem.ZoneOriginEast();
              projection.falseNorthing = csmCoordinateSystem.ZoneOriginNorth();
              projection.originLatitude = csmCoordinateSystem.ZoneOriginLatitude();
              projection.meridianLongitude = csmCoordinateSystem.ZoneOriginLongitude();
              if (csmCoordinateSystem.ZoneHasNorthParallel())
              {
                projection.northParallel = csmCoordinateSystem.ZoneNorthParallel();
              }
              if (csmCoordinateSystem.ZoneHasSouthParallel())
              {
                projection.southParallel = csmCoordinateSystem.ZoneSouthParallel();
              }
              break;
            case csmZoneTypes.Mercator1Std:
              projection.ID = ProjectionType.Mercator_1SP;
              projection.originLength = 0.0;
              projection.falseEasting = csmCoordinateSystem.ZoneOriginEast();
              projection.falseNorthing = csmCoordinateSystem.ZoneOriginNorth();
              projection.originLatitude = csmCoordinateSystem.ZoneOriginLatitude();
              projection.meridianLongitude = csmCoordinateSystem.ZoneOriginLongitude();
              if (csmCoordinateSystem.ZoneHasNorthParallel())
              {
                projection.northParallel = csmCoordinateSystem.ZoneNorthParallel();
              }
              if (csmCoordinateSystem.ZoneHasSouthParallel())
              {
                projection.southParallel = csmCoordinateSystem.ZoneSouthParallel();
              }
              break;
            // Single-parallel equidistant zones and both transverse cylinder zones map to
            // CassiniSoldner and also carry the zone scale as sFactor.
            case csmZoneTypes.SingleParallelEqDist:
              projection.ID = ProjectionType.CassiniSoldner;
              projection.sFactor = zoneOriginScale;
              projection.originLength = 0.0;
              projection.falseEasting = csmCoordinateSystem.ZoneOriginEast();
              projection.falseNorthing = csmCoordinateSystem.ZoneOriginNorth();
              projection.originLatitude = csmCoordinateSystem.ZoneOriginLatitude();
              projection.meridianLongitude = csmCoordinateSystem.ZoneOriginLongitude();
              break;
            case csmZoneTypes.TransverseCylinrNorth:
            case csmZoneTypes.TransverseCylinrSouth:
              projection.ID = ProjectionType.CassiniSoldner;
              projection.sFactor = zoneOriginScale;
              projection.originLength = 0.0;
              projection.falseEasting = csmCoordinateSystem.ZoneOriginEast();
              projection.falseNorthing = csmCoordinateSystem.ZoneOriginNorth();
              projection.originLatitude = csmCoordinateSystem.ZoneOriginLatitude();
              projection.meridianLongitude = csmCoordinateSystem.ZoneOriginLongitude();
              break;
            default:
              projection.ID = ProjectionType.Northing_Easting;
              projection.distortFactor = 1.0;
              break;
          }
          // Ellipsoid values: f = 1 / inverse flattening and b = (1 - f) * a; e.g. a = 1000 and
          // inverse flattening 250 give f = 0.004 and b = 996.
          projection.ellipsoidName = csmCoordinateSystem.EllipseName();
          projection.dRec.a_axis = csmCoordinateSystem.EllipseA();
          projection.dRec.a = csmCoordinateSystem.EllipseA();
          projection.dRec.f = 1.0 / csmCoordinateSystem.EllipseInverseFlat();
          projection.dRec.b = (1.0 - projection.dRec.f) * projection.dRec.a;
          // Horizontal and vertical adjustment values are only logged; nothing here copies them
          // into the projection.
          if (csmCoordinateSystem.HasHorizAdjustment())
          {
            diagnostics.CommonDiagnostics("HorizontalAdjustment:");
            diagnostics.CommonDiagnostics("OriginEast: " + csmCoordinateSystem.HorizAdjustmentOriginEast().ToString(CultureInfo.InvariantCulture));
            diagnostics.CommonDiagnostics("OriginNorth: " + csmCoordinateSystem.HorizAdjustmentOriginNorth().ToString(CultureInfo.InvariantCulture));
            diagnostics.CommonDiagnostics("Rotation: " + csmCoordinateSystem.HorizAdjustmentRotation().ToString(CultureInfo.InvariantCulture));
            diagnostics.CommonDiagnostics("Scale: " + csmCoordinateSystem.HorizAdjustmentScale().ToString(CultureInfo.InvariantCulture));
            diagnostics.CommonDiagnostics("TransEast: " + csmCoordinateSystem.HorizAdjustmentTranslationEast().ToString(CultureInfo.InvariantCulture));
            diagnostics.CommonDiagnostics("TransNorth: " + csmCoordinateSystem.HorizAdjustmentTranslationNorth().ToString(CultureInfo.InvariantCulture));
          }
          if (csmCoordinateSystem.HasVertAdjustment())
          {
            diagnostics.CommonDiagnostics("VerticalAdjustment:");
            diagnostics.CommonDiagnostics("OriginEast: " + csmCoordinateSystem.VertAdjustmentOriginEast().ToString(CultureInfo.InvariantCulture));
            diagnostics.CommonDiagnostics("OriginNorth: " + csmCoordinateSystem.VertAdjustmentOriginNorth().ToString(CultureInfo.InvariantCulture));
            diagnostics.CommonDiagnostics("SlopeEast: " + csmCoordinateSystem.VertAdjustmentSlopeEast().ToString(CultureInfo.InvariantCulture));
            diagnostics.CommonDiagnostics("SlopeNorth: " + csmCoordinateSystem.VertAdjustmentSlopeNorth().ToString(CultureInfo.InvariantCulture));
            diagnostics.CommonDiagnostics("Constant: " + csmCoordinateSystem.VertAdjustmentConstantAdjustment().ToString(CultureInfo.InvariantCulture));
          }
          projection.dRec.datumNameLong = csmCoordinateSystem.DatumName();
          // Datum shift: an unknown type gives zero translations, scale 1 and zero rotations;
          // Molodensky copies the three translations; seven-parameter copies translations, scale
          // and the three rotations. Other datum types leave dRec's shift fields as they were.
          if (csmCoordinateSystem.DatumType() == csmDatumTypes.cdtUnknown)
          {
            projection.dRec.dx = 0.0;
            projection.dRec.dy = 0.0;
            projection.dRec.dz = 0.0;
            projection.dRec.M = 1.0;
            projection.dRec.alpha = 0.0;
            projection.dRec.beta = 0.0;
            projection.dRec.gamma = 0.0;
          }
          else
          {
            if (csmCoordinateSystem.DatumType() == csmDatumTypes.cdtMolodensky || csmCoordinateSystem.DatumType() == csmDatumTypes.cdtSevenParameter)
            {
              projection.dRec.dx = csmCoordinateSystem.DatumTranslationX();
              projection.dRec.dy = csmCoordinateSystem.DatumTranslationY();
              projection.dRec.dz = csmCoordinateSystem.DatumTranslationZ();
            }
            if (csmCoordinateSystem.DatumType() == csmDatumTypes.cdtSevenParameter)
            {
              projection.dRec.M = csmCoordinateSystem.DatumScale();
              projection.dRec.alpha = csmCoordinateSystem.DatumRotationX();
              projection.dRec.beta = csmCoordinateSystem.DatumRotationY();
              projection.dRec.gamma = csmCoordinateSystem.DatumRotationZ();
            }
          }
        }
        // West grids negate easting and south-azimuth zones negate northing through the manager's
        // flags.
        if (csmCoordinateSystem.ZoneIsWestGrid())
        {
          coordinateSystemManager.ENegate = true;
        }
        else
        {
          coordinateSystemManager.ENegate = false;
        }
        if (csmCoordinateSystem.ZoneIsSouthAzimuth())
        {
          coordinateSystemManager.NNegate = true;
        }
        else
        {
          coordinateSystemManager.NNegate = false;
        }
        SouthAzimuth = csmCoordinateSystem.ZoneIsSouthAzimuth();
        CSMCsibBlobContainer csmcsibblobcontainer = new CSMCsibBlobContainer();
        // The CSIB blob of the loaded system feeds both csibData and the grid transformer; without
        // it setup fails.
        csmErrorCode csibError = CsdManagement.csmGetCSIBFromCoordinateSystem(csmCoordinateSystem, false, null, null, csmcsibblobcontainer);
        if ((csibError == csmErrorCode.Success) && (csmcsibblobcontainer.CSIBDataLength > 0))
        {
          GEOCsibBlobContainer systemXMLBlobContainer = new GEOCsibBlobContainer(TGLUtils.IntPtrToSByte(csmcsibblobcontainer.pCSIBData, (int)csmcsibblobcontainer.CSIBDataLength));
          csibData = TGLUtils.IntPtrToByte(csmcsibblobcontainer.pCSIBData, (int)csmcsibblobcontainer.CSIBDataLength);
          // A new holder is created for each load, and a failing creation call leaves transformer
          // unchanged.
          transformerPointer = new PointerPointer_IGeodeticXTransformer();
          geoErrorCode transformerError = GeodeticX.geoCreateTransformer(systemXMLBlobContainer, transformerPointer);
          if (transformerError == geoErrorCode.Success)
          {
            transformer = transformerPointer.get();
            if (transformer == null)
            {
              diagnostics.CommonDiagnostics("CoordinateSystem", "setupTGL: Error reading coordinate system: get transformer");
              return false;
            }
          }
          else
          {
            diagnostics.CommonDiagnostics("CoordinateSystem", "setupTGL: Error 3 reading coordinate system " + transformerError);
            return false;
          }
        }
        else
        {
          diagnostics.CommonDiagnostics("CoordinateSystem", "setupTGL: Error 4 reading coordinate system " + csibError);
          // A missing datum shift grid fills RequiredGridFiles when checkTGL is set, so the caller
          // can see which files are needed.
          if (checkTGL && csibError == csmErrorCode.ErrorProjectionMissingDatumShiftGrid)
          {
            requiredGridFiles = TGLUtils.getRequiredFiles(csmCoordinateSystem);
          }
          return false;
        }
      }
      catch (Exception e)
      {
        // Exceptions during loading are logged and reported as false.
        diagnostics.CommonDiagnostics(e, "CoordinateSystem: setupTGL: Exceptions");
        return false;
      }
      if (checkTGL)
      {
        // With checkTGL the grid file list is rebuilt from the loaded record after a successful
        // load.
        requiredGridFiles = TGLUtils.getRequiredFiles(csmCoordinateSystem);
      }
      try
      {
        // Cleared before rebuilding, so a failure below leaves them null rather than holding the
        // previous system's transformers.
        timeGLTransformer = null;
        timeLGTransformer = null;
        globalDatumEpsg = csmCoordinateSystem.GlobalDatumEPSG();
        referenceGlobalFrameId = csmCoordinateSystem.ReferenceGlobalFrameID();
        CSMStringContainer cstringcontainer = new CSMStringContainer();
        CSMStringContainer cstringcontainer2 = new CSMStringContainer();
        CSMStringContainer cstringcontainer3 = new CSMStringContainer();
        // The global frame is looked up by EPSG code when the frame id is 0, otherwise by frame
        // id; the lookup also writes targetEpoch.
        csmErrorCode frameError = (referenceGlobalFrameId <= 0 ? CsdManagement.csmGetReferenceFrameNameByEPSGID(globalDatumEpsg, cstringcontainer, cstringcontainer2, out targetEpoch, cstringcontainer3) : CsdManagement.csmGetReferenceFrameNameById(referenceGlobalFrameId, cstringcontainer, cstringcontainer2, out targetEpoch, cstringcontainer3));
        if (frameError != csmErrorCode.Success)
        {
          diagnostics.CommonDiagnostics("CoordinateSystem", "RTX time dependent transformation not possible");
          // Without a global frame the grid transformer still works, so setup reports true with
          // both time transformers null.
          return true;
        }
        CSMStringListContainer cstringlistcontainer = new CSMStringListContainer();
        // The frame must also appear in the reference frame list; if it does not, both time
        // transformers stay null and setup returns true.
        if ((CsdManagement.csmGetListOfReferenceFrames(cstringlistcontainer) == csmErrorCode.Success) && (cstringlistcontainer.stringList != null) && cstringlistcontainer.stringList.Contains(cstringcontainer.stringValue))
        {
          CSMRftibBlobContainer curtdToGlRFTIB = new CSMRftibBlobContainer();
          // Global-to-local time transformer: from "ITRF2014" to the system's frame. The geodata
          // path is set before each creation call.
          csmErrorCode curtdToGlRFTIBErrorCode = CsdManagement.csmGetRFTIBFromTDTDSelection("ITRF2014", cstringcontainer.stringValue, null, null, curtdToGlRFTIB);
          if ((curtdToGlRFTIBErrorCode == csmErrorCode.Success) && (curtdToGlRFTIB.RFTIBDataLength > 0))
          {
            GEORftibBlobContainer curtdToGlRFTIBBlob = new GEORftibBlobContainer(TGLUtils.IntPtrToSByte(curtdToGlRFTIB.pRFTIBData, (int)curtdToGlRFTIB.RFTIBDataLength));
            rfTransformerPointer = new PointerPointer_IGeodeticXRFTransformer();
            GeodeticX.geoSetGeodataPath(folderProvider.GeodataDir);
            geoErrorCode rftibErrorCode = GeodeticX.geoCreateRFTransformer(curtdToGlRFTIBBlob, rfTransformerPointer);
            // A creation code other than Success leaves timeGLTransformer null, and setup
            // continues with the reverse direction.
            if (rftibErrorCode == geoErrorCode.Success)
            {
              timeGLTransformer = rfTransformerPointer.get();
              if (timeGLTransformer == null)
              {
                diagnostics.CommonDiagnostics("CoordinateSystem", "setupTGL: Error reading coordinate system: get time transformer");
                return false;
              }
            }
          }
          else
          {
            diagnostics.CommonDiagnostics("CoordinateSystem", "setupTGL: Error 6 reading coordinate system " + curtdToGlRFTIBErrorCode);
            return false;
          }
          CSMRftibBlobContainer curtdltofirstTDLRFTIB = new CSMRftibBlobContainer();
          // Local-to-global time transformer: the reverse selection, from the system's frame to
          // "ITRF2014".
          csmErrorCode curtdltofirstTDLRFTIBErrorCode = CsdManagement.csmGetRFTIBFromTDTDSelection(cstringcontainer.stringValue, "ITRF2014", null, null, curtdltofirstTDLRFTIB);
          if ((curtdltofirstTDLRFTIBErrorCode == csmErrorCode.Success) && (curtdltofirstTDLRFTIB.RFTIBDataLength > 0))
          {
            GEORftibBlobContainer curtdToGlRFTIBBlob2 = new GEORftibBlobContainer(TGLUtils.IntPtrToSByte(curtdltofirstTDLRFTIB.pRFTIBData, (int)curtdltofirstTDLRFTIB.RFTIBDataLength));
            rfTransformerPointer = new PointerPointer_IGeodeticXRFTransformer();
            GeodeticX.geoSetGeodataPath(folderProvider.GeodataDir);
            geoErrorCode rftibErrorCode2 = GeodeticX.geoCreateRFTransformer(curtdToGlRFTIBBlob2, rfTransformerPointer);
            if (rftibErrorCode2 == geoErrorCode.Success)
            {
              timeLGTransformer = rfTransformerPointer.get();
              if (timeLGTransformer == null)
              {
                diagnostics.CommonDiagnostics("CoordinateSystem", "setupTGL: Error reading coordinate system: get time transformer local to global");
                return false;
              }
            }
          }
          else
          {
            diagnostics.CommonDiagnostics("CoordinateSystem", "setupTGL: Error 7 reading coordinate system " + curtdltofirstTDLRFTIBErrorCode);
            return false;
          }
        }
      }
      catch (Exception e)
      {
        // Exceptions while building the time transformers return false, even though the grid
        // transformer was already assigned.
        diagnostics.CommonDiagnostics(e, "CoordinateSystem: setupTGL: time-dependent transformations");
        return false;
      }
      return true;
    }
    /// <summary>
    /// Resets the stored Ntrip transformer.
    /// </summary>
    public void ResetStoredNtripTransformer()
    {
      // Clearing both the transformer and its frame name makes the next frame-aware CalcCoord
      // build a new measurement-frame transformer.
      ntripRFTransformer = null;
      ntripDatumName = "";
    }
    /// <summary>
    /// Picks the reference-frame transformer for a measurement datum and returns the datum's epoch.
    /// The cached transformer is reused when the frame name matches; otherwise a new
    /// measurement-to-global transformer is built and cached.
    /// </summary>
    private bool SetTectonicPlateAccordingGNSSData(string tempdatum, out double epoch, out IGeodeticXRFTransformer usedRFTransformer)
    {
      string frameName = null;
      int frameId = 0;
      int epsgId = 0;
      int isoId = 0;
      epoch = 0.0;
      DatumrecTools.GetReferenceFrameData(tempdatum, ref frameName, ref frameId, ref epsgId, ref isoId, ref epoch);
      // A datum with no frame, EPSG or ISO id gets timeGLTransformer in time-dependent mode and no
      // transformer otherwise; CalcCoord then reports ErrorTransformationNotPossible.
      if ((frameId == 0) && (epsgId == 0) && (isoId == 0))
      {
        usedRFTransformer = (IsTimeDependentTransformation ? timeGLTransformer : null);
        return usedRFTransformer != null;
      }
      if ((ntripRFTransformer != null) && ntripDatumName.Equals(frameName))
      {
        usedRFTransformer = ntripRFTransformer;
        return true;
      }
      CSMStringContainer curGLobalRFName = new CSMStringContainer();
      CSMStringContainer curGlobalRFDescription = new CSMStringContainer();
      CSMStringContainer curGlobalRFInfo = new CSMStringContainer();
      CSMStringContainer measurementRFName = new CSMStringContainer();
      CSMStringContainer measurementRFDescription = new CSMStringContainer();
      CSMStringContainer measurementRFInfo = new CSMStringContainer();
      usedRFTransformer = null;
      csmErrorCode measurementErrorCode = csmErrorCode.ErrorValueNotFound;
      double frameEpoch;
      // Frame id is tried first, then EPSG, then ISO; only the first non-zero id is looked up.
      if (frameId > 0)
      {
        measurementErrorCode = CsdManagement.csmGetReferenceFrameNameById((uint)frameId, measurementRFName, measurementRFDescription, out frameEpoch, measurementRFInfo);
      }
      else if (epsgId > 0)
      {
        measurementErrorCode = CsdManagement.csmGetReferenceFrameNameByEPSGID((uint)epsgId, measurementRFName, measurementRFDescription, out frameEpoch, measurementRFInfo);
      }
      else if (isoId > 0)
      {
        measurementErrorCode = CsdManagement.csmGetReferenceFrameNameByISOID((uint)isoId, measurementRFName, measurementRFDescription, out frameEpoch, measurementRFInfo);
      }
      // The global frame lookup runs on every call that misses the cache and overwrites the
      // targetEpoch field used by the other conversions.
      csmErrorCode globalErrorCode = (referenceGlobalFrameId <= 0) ? CsdManagement.csmGetReferenceFrameNameByEPSGID(globalDatumEpsg, curGLobalRFName, curGlobalRFDescription, out targetEpoch, curGlobalRFInfo) : CsdManagement.csmGetReferenceFrameNameById(referenceGlobalFrameId, curGLobalRFName, curGlobalRFDescription, out targetEpoch, curGlobalRFInfo);
      // A log line is written only when both lookups fail; the transformer request below then runs
      // with whatever names the containers hold.
      if (measurementErrorCode != csmErrorCode.Success)
      {
        if (globalErrorCode != csmErrorCode.Success)
        {
          diagnostics.CommonDiagnostics("CoordinateSystem", "Ntrip reference transformation not possible");
        }
      }
      CSMRftibBlobContainer cSMRftibBlobContainer = new CSMRftibBlobContainer();
      // Builds a transformer from the measurement frame to the system's global frame and caches it
      // with the frame name for reuse.
      if (CsdManagement.csmGetRFTIBFromTDTDSelection(measurementRFName.stringValue, curGLobalRFName.stringValue, null, null, cSMRftibBlobContainer) == csmErrorCode.Success && cSMRftibBlobContainer.RFTIBDataLength > 0)
      {
        GEORftibBlobContainer systemXMLBlobContainer = new GEORftibBlobContainer(TGLUtils.IntPtrToSByte(cSMRftibBlobContainer.pRFTIBData, (int)cSMRftibBlobContainer.RFTIBDataLength));
        PointerPointer_IGeodeticXRFTransformer curRFTransformPointer = new PointerPointer_IGeodeticXRFTransformer();
        GeodeticX.geoSetGeodataPath(folderProvider.GeodataDir);
        if (GeodeticX.geoCreateRFTransformer(systemXMLBlobContainer, curRFTransformPointer) == geoErrorCode.Success)
        {
          usedRFTransformer = curRFTransformPointer.get();
          if (usedRFTransformer == null)
          {
            diagnostics.CommonDiagnostics("CoordinateSystem", "NtripTrafo: Error getting transformer");
          }
          ntripRFTransformer = curRFTransformPointer.get();
          ntripDatumName = frameName;
        }
      }
      if (usedRFTransformer == null)
      {
        diagnostics.CommonDiagnostics("CoordinateSystem", "Not possible to detect time dependent transformation from measurement, use global");
        // When no frame-specific transformer could be built, the global-to-local time transformer
        // is used. This method always returns true on this path, so true does not mean a
        // frame-specific transformer was found.
        usedRFTransformer = timeGLTransformer;
      }
      return true;
    }

    /// <summary>
    /// Coordinate system separator of a system identity.
    /// </summary>
    /// <returns>the separator</returns>
    public static char GetCoordinateSystemSeparator()
    {
      // The same character setupTGL checks for before it parses an identity string.
      return ',';
    }
    /// <summary>
    /// Retrieves the transformation settings.
    /// </summary>
    /// <returns>the setting</returns>
    public byte[] GetCoordinateSystemSettings()
    {
      // Null until setupTGL read CSIB data or SetCoordinateSystemSettings was called; the field's
      // array itself is returned.
      return csibData;
    }
    /// <summary>
    /// Sets the transformation settings that GetCoordinateSystemSettings hands out.
    /// </summary>
    /// <param name="settingsByteArray"></param>
    public void SetCoordinateSystemSettings(byte[] settingsByteArray)
    {
      // Replaces csibData only; the transformer is not rebuilt, so conversions keep using the
      // loaded system.
      csibData = settingsByteArray;
    }
    /// <summary>
    /// Retrieves transformation settings for display
    /// </summary>
    /// <param name="tSystem"></param>
    /// <param name="tZone"></param>
    /// <param name="tDatum"></param>
    /// <param name="altReference"></param>
    public void GetCoordinateSystemSettings4Display(out string tSystem, out string tZone, out string tDatum, out string altReference)
    {
      // Names come from the last successful load and are empty strings before that.
      tSystem = string.Empty;
      tZone = string.Empty;
      tDatum = string.Empty;
      altReference = string.Empty;
      tSystem = crsSystemName;
      tZone = crsZoneName;
      tDatum = crsDatumName;
      altReference = crsGeoidName;
    }

    /// <summary>
    /// Are the coordinate systems different.
    /// </summary>
    /// <returns>the result</returns>
    public bool CRSChanged()
    {
      // Reports false whenever the manager's geodetic-library flag is off.
      if (!coordinateSystemManager.UseBrimetoGeodeticLibrary)
      {
        return false;
      }
      SystemIdentity sy = new SystemIdentity(gnssSettingManager.Survey_SystemSelected);
      string last = gnssSettingManager.LastSurvey_SystemSelected;
      if (string.IsNullOrEmpty(last))
      {
        // With no saved previous system, the fixed identity string is used as the comparison base.
        last = "2959,Germany/UTM";
      }
      SystemIdentity wy = new SystemIdentity(last);
      // Only the SystemId parts of the two identities are compared.
      return !sy.SystemId.Equals(wy.SystemId);
    }
    /// <summary>
    /// Save last used CRS to the MAP as setting.
    /// </summary>
    public void SaveLastUsedCrsSystemForMap()
    {
      // Copies the current system to LastSurvey_SystemSelected only when saveLastUsedCRSSystem is
      // set, then sets the flag; so when the flag was false, the first call only re-arms it and
      // the next call saves.
      if (gnssSettingManager.saveLastUsedCRSSystem)
      {
        gnssSettingManager.LastSurvey_SystemSelected = gnssSettingManager.Survey_SystemSelected;
      }
      gnssSettingManager.saveLastUsedCRSSystem = true;
    }
    /// <summary>
    /// Saves the transformation settings.
    /// </summary>
    public void SaveCoordinateSystemSettings()
    {
      // Does nothing until csibData holds data.
      if (csibData != null)
      {
        WriteCoordinateSystemSettings(csibData);
      }
    }
    /// <summary>
    /// Writes the transformation settings.
    /// </summary>
    /// <param name="settingsByteArray"></param>
    public void WriteCoordinateSystemSettings(byte[] settingsByteArray)
    {
      // Writing needs a loaded coordinate system and non-null bytes; FileMode.Create overwrites
      // CoordTransSettings.bin in the settings folder.
      if (csmCoordinateSystem != null && settingsByteArray != null)
      {
        try
        {
          using FileStream fileStream = new FileStream(Path.Combine(folderProvider.Settings, "CoordTransSettings.bin"), FileMode.Create);
          fileStream.Write(settingsByteArray, 0, settingsByteArray.Length);
        }
        catch (Exception e)
        {
          // Write errors are logged, and trimdatum and trimproj are still refreshed from
          // projection afterwards.
          diagnostics.CommonDiagnostics(e, "WriteCoordinateSystemSettings");
        }
        trimdatum = projection.Datum;
        trimproj = projection.preset;
      }
    }
    /// <summary>
    /// Restores the transformation settings.
    /// </summary>
    public void RestoreCoordinateSystemSettings()
    {
      // Opens CoordTransSettings.bin read-only and reads at most 4096 bytes into a local buffer;
      // any error, including a missing file, is ignored.
      try
      {
        using FileStream fileStream = new FileStream(Path.Combine(folderProvider.Settings, "CoordTransSettings.bin"), FileMode.Open, FileAccess.Read);
        byte[] buffer = new byte[4096];
        fileStream.Read(buffer, 0, 4096);
        fileStream.Close();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Gets full geoid grid file name.
    /// </summary>
    public string GetFullGeoidGridFileName()
    {
      // Empty when the system has no geoid name or no geoid file name; otherwise the file name is
      // resolved in the geodata folder.
      if ((string.IsNullOrEmpty(crsGeoidName)) || (string.IsNullOrEmpty(geoidFileName)))
      {
        return string.Empty;
      }
      return Path.Combine(folderProvider.GeodataDir, geoidFileName);
    }
    ///<summary>
    ///Disposes resources.
    ///</summary>
    public void Dispose()
    {
      // Disposes only the grid transformer holder, and does nothing when no holder was created.
      transformerPointer?.Dispose();
    }
  }
}
