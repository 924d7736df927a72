/*
 * Handles the selection side of a coordinate-system dialog. Spinner callbacks store the chosen
 * system, datum and geoid, then post the matching change handler to the main thread. A coordinate
 * system is built either from a user JXL file or from the library defaults for the selected system
 * and zone, and is then given grid file names, preferring names it already carries and falling
 * back to names parsed from the cached JXL text. Download completion clears state on failure,
 * removes the partial file, detaches its handlers and signals a wait handle.
 */
using System;
using AndroidX.Fragment.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.IO;
using System.Collections.Generic;
using Brimeto.CsdManagementWrapper;
using System.Linq;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.CoordinateSystem;
using System.ComponentModel;
using Brimeto.Solvarix.IDiagnostics.Types;
using System.Xml;
using System.Xml.XPath;
using Brimeto.Solvarix.IDiagnostics;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class CoordinateSystemTglDialog : InSphereDialogFragment
    {
        /// <summary>
        /// Runs when the download client finishes one grid file; UserState carries the csmGridfile
        /// sent with the request, and when it is missing the handler returns before detaching
        /// handlers or setting _resetWebEvent.
        /// </summary>
        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            var gridFile = (csmGridfile)e.UserState;
            if (gridFile == null)
                return;
            // The switch on this only evaluates the guards in order: cancellation is tested before
            // error, so a cancelled download that also reports an error takes the cancelled
            // branch.
            switch (this)
            {
                case { } when e.Cancelled:
                    _diagnostics.CommonDiagnostics(DebugTag, "Download Cancelled", DiagnosticsLevel.Error);
                    try
                    {
                        // A cancelled download can leave a partial file in the geodata folder, so
                        // it is deleted; a failure to delete is only logged and the state reset
                        // below still runs.
                        if (File.Exists(Path.Combine(_folderProvider.GeodataDir, gridFile.file_name)))
                            File.Delete(Path.Combine(_folderProvider.GeodataDir, gridFile.file_name));
                    }
                    catch (Exception ex)
                    {
                        _diagnostics.CommonDiagnostics(ex, "CoordinateSystemTGLDialog onDownloadCompleted1",
                            DiagnosticsLevel.Error);
                    }

                    // The downloaded total goes back to zero and OkState returns to
                    // QueryRequiredFiles; _bDownloadCancelled records why this pass ended.
                    _DownloadedDataInKB = 0;
                    OkState = OkState.QueryRequiredFiles;
                    _bDownloadCancelled = true;
                    break;
                case { } when e.Error != null:
                    _diagnostics.CommonDiagnostics(DebugTag, $"Download Error {e.Error.Message}", DiagnosticsLevel.Error);
                    _diagnostics.CommonDiagnostics(DebugTag, $"Download Error {e.Error.StackTrace}", DiagnosticsLevel.Error);
                    try
                    {
                        if (File.Exists(Path.Combine(_folderProvider.GeodataDir, gridFile.file_name)))
                            File.Delete(Path.Combine(_folderProvider.GeodataDir, gridFile.file_name));
                    }
                    catch (Exception ex)
                    {
                        _diagnostics.CommonDiagnostics(ex, "CoordinateSystemTGLDialog onDownloadCompleted2",
                            DiagnosticsLevel.Error);
                    }

                    // Same reset as for cancellation, but the error flag is set and the exception
                    // message is kept in _ErrorMessage.
                    _DownloadedDataInKB = 0;
                    OkState = OkState.QueryRequiredFiles;
                    _bDownloadError = true;
                    _ErrorMessage = e.Error.Message;
                    break;
                default:
                    _diagnostics.CommonDiagnostics(DebugTag, "Download Done", DiagnosticsLevel.Error);
                    // On success the file's size is added to the running total as is, so files of
                    // 120 and 80 bring a zero total to 200.
                    _DownloadedDataInKB += gridFile.file_size;
                    break;
            }

            // Both handlers are detached after every completion that carries a grid file, whatever
            // its outcome.
            if (_downloadClient != null)
            {
                _downloadClient.DownloadFileCompleted -= OnDownloadFileCompleted;
                _downloadClient.DownloadProgressChanged -= coordinateSystemD_DownloadProgressChanged;
            }

            // Releases any thread waiting on _resetWebEvent; the null-conditional skips this when
            // no event exists.
            _resetWebEvent?.Set();
        }

        private void OnSystemSelected()
        {
            // While the spinners are being filled, system selection events are ignored.
            if (_spinnersAreLoading)
                return;
            // The zone is cleared only when the system id actually changes, so reselecting the
            // same system keeps the chosen zone.
            var previousSelectedCsysItemId = _selectedSystem.SystemId;
            _selectedSystem = _systemSpinner.SelectedItem.Cast<SystemIdentity>();
            if(!_selectedSystem.SystemId.Equals(previousSelectedCsysItemId))
                _selectedZone = null;
            MainThread.BeginInvokeOnMainThread(OnSystemSelectionChanged);
        }

        private void OnDatumSelected()
        {
            // During loading, a datum selection is still processed when _loadDatumIdentities is
            // set.
            if (_spinnersAreLoading && !_loadDatumIdentities)
                return;
            _selectedDatum = _datumSpinner.SelectedItem.Cast<DatumIdentity>();
            MainThread.BeginInvokeOnMainThread(OnDatumSelectionChanged);
        }

        private void OnGeoidSelected()
        {
            // The first geoid event while loading ends the loading phase and is otherwise ignored;
            // after that, system, datum and geoid events are all handled.
            if (_spinnersAreLoading)
            {
                _spinnersAreLoading = false;
                return;
            }

            _selectedGeoid = _geoidSpinner.SelectedItem.Cast<GeoidIdentity>();
            MainThread.BeginInvokeOnMainThread(OnGeoidSelectionChanged);
        }

        /// <summary>
        /// Builds the coordinate system for the current selection: a user-defined zone whose JXL
        /// file exists is read from that text and sets otherCsys to true, otherwise the library
        /// defaults for the selected system and zone names are used. _selectedZone is dereferenced
        /// on both paths, so a zone must be selected. The JXL text is cached in _currentJxlString
        /// for LoadCoordinateSystemgridFiles, so this must run first.
        /// </summary>
        private ICoordinateSystem LoadCoordinateSystemFromSelection(out bool otherCsys)
        {
            _currentJxlString = LoadJxlToString();
            var csContainer = new CSMCoordinateSystemContainer();
            csmErrorCode errorCode;

            if (!string.IsNullOrEmpty(_currentJxlString))
            {
                otherCsys = true;
                CsdManagement.csmSetEpsgidOnFileGetCoordinateSystem(false);
                errorCode = CsdManagement.csmGetCoordinateSystemFromJxlFile(_currentJxlString, false, null, null,
                    csContainer);
            }
            else
            {
                otherCsys = false;
                errorCode = CsdManagement.csmGetCoordinateSystemFromCSDSelectionDefaults(_selectedSystem.Name,
                    _selectedZone.Name, false, null, null, csContainer);
            }

            // Any error code other than the enum's zero value yields null.
            return errorCode != default(csmErrorCode) ? null : csContainer.GetSelectedRecord();
        }

        /// <summary>
        /// Fills in grid file names on the coordinate system through its setters; the reference
        /// itself is never replaced. A name the system already has wins, and a name from the JXL is
        /// the fallback. It returns false for a null system or when the JXL declares a grid datum
        /// the system lacks, otherwise true.
        /// </summary>
        private bool LoadCoordinateSystemgridFiles(ref ICoordinateSystem currentCoord)
        {
            if (currentCoord == null)
                return false;

            var jxlGridFilenames = new UserDefinedCrsParameter();

            _diagnostics.CommonDiagnostics("ParseJXL start", DiagnosticsLevel.Error);
            // Names parsed from the cached JXL text serve as fallbacks for every grid below.
            TGLUtils.ParseJXLGeoidAndDatum(_currentJxlString, ref jxlGridFilenames);
            _diagnostics.CommonDiagnostics("ParseJXL done", DiagnosticsLevel.Error);

            switch (currentCoord.HasGeoid())
            {
                case true:
                {
                    var geoidGridFileName = currentCoord.GeoidFileName();
                    // Unlike the other grids, the extension check runs after the fallback, so both
                    // sources get .ggf: a system name "abc" or a JXL name "abc" becomes "abc.ggf",
                    // while "abc.bin" is kept.
                    if (string.IsNullOrEmpty(geoidGridFileName))
                        geoidGridFileName = jxlGridFilenames.GeoidGrid;
                    if (string.IsNullOrEmpty(Path.GetExtension(geoidGridFileName)))
                        geoidGridFileName = $"{geoidGridFileName}.ggf";
                    currentCoord.SetGeoidFileName(geoidGridFileName);
                    break;
                }
                case false:
                {
                    // Without a geoid in the system, the JXL geoid is applied only when both its
                    // name and grid differ from the empty string.
                    if (jxlGridFilenames.GeoidName != string.Empty)
                        if (jxlGridFilenames.GeoidGrid != string.Empty)
                        {
                            currentCoord.SetGeoidName(jxlGridFilenames.GeoidName);
                            currentCoord.SetGeoidFileName(jxlGridFilenames.GeoidGrid);
                        }

                    break;
                }
            }

            switch (currentCoord.ZoneHasShiftGridFile())
            {
                case true:
                {
                    var zoneShiftGridFilename = currentCoord.ZoneShiftGridFileName();
                    // Here .sgf is appended only to the system's own name, for example "xyz"
                    // becomes "xyz.sgf"; a JXL name is used unchanged.
                    if (string.IsNullOrEmpty(zoneShiftGridFilename))
                        zoneShiftGridFilename = jxlGridFilenames.ShiftGridName;
                    else if (string.IsNullOrEmpty(Path.GetExtension(zoneShiftGridFilename)))
                        zoneShiftGridFilename = $"{zoneShiftGridFilename}.sgf";
                    currentCoord.SetZoneShiftGridFileName(zoneShiftGridFilename);
                    break;
                }
                case false:
                {
                    if (jxlGridFilenames.ShiftGridName != string.Empty)
                        currentCoord.SetZoneShiftGridFileName(jxlGridFilenames.ShiftGridName);
                    break;
                }
            }

            var projectionGridFileName = currentCoord.ZoneGridFileName();
            // The projection grid is set only when at least one source names it; .pjg is added to
            // an extensionless system name.
            if (!string.IsNullOrEmpty(projectionGridFileName) || jxlGridFilenames.ProjectionGridName != string.Empty)
            {
                if (string.IsNullOrEmpty(projectionGridFileName))
                    projectionGridFileName = jxlGridFilenames.ProjectionGridName;
                else if (string.IsNullOrEmpty(Path.GetExtension(projectionGridFileName)))
                    projectionGridFileName = $"{projectionGridFileName}.pjg";
                currentCoord.SetZoneGridFileName(projectionGridFileName);
            }

            var snakeGridFilename = currentCoord.SnakeGridFileName();
            // The snake grid follows the same rule with .dat.
            if (!string.IsNullOrEmpty(snakeGridFilename) || jxlGridFilenames.ProjectionSnakeGridName != string.Empty)
            {
                if (string.IsNullOrEmpty(snakeGridFilename))
                    snakeGridFilename = jxlGridFilenames.ProjectionSnakeGridName;
                else if (string.IsNullOrEmpty(Path.GetExtension(snakeGridFilename)))
                    snakeGridFilename = $"{snakeGridFilename}.dat";
                currentCoord.SetSnakeGridFileName(snakeGridFilename);
            }

            // British National zones also take north and east grid names, both given .pgf when the
            // system's name lacks an extension.
            if (currentCoord.ZoneType() == csmZoneTypes.ctzBritishNational)
            {
                var ukNorthGridFilename = currentCoord.ZoneNorthGridFileName();
                if (!string.IsNullOrEmpty(ukNorthGridFilename) || jxlGridFilenames.UKNorthGridName != string.Empty)
                {
                    if (string.IsNullOrEmpty(ukNorthGridFilename))
                        ukNorthGridFilename = jxlGridFilenames.UKNorthGridName;
                    else if (string.IsNullOrEmpty(Path.GetExtension(ukNorthGridFilename)))
                        ukNorthGridFilename = $"{ukNorthGridFilename}.pgf";
                    currentCoord.SetZoneNorthGridFileName(ukNorthGridFilename);
                }

                var ukEastGridFilename = currentCoord.ZoneEastGridFileName();
                if (!string.IsNullOrEmpty(ukEastGridFilename) || jxlGridFilenames.UKEastGridName != string.Empty)
                {
                    if (string.IsNullOrEmpty(ukEastGridFilename))
                        ukEastGridFilename = jxlGridFilenames.UKEastGridName;
                    else if (string.IsNullOrEmpty(Path.GetExtension(ukEastGridFilename)))
                        ukEastGridFilename = $"{ukEastGridFilename}.pgf";
                    currentCoord.SetZoneEastGridFileName(ukEastGridFilename);
                }
            }

            var datumType = currentCoord.DatumType();
            // When the JXL declares a grid datum but the system's datum type differs, an alert is
            // shown and false is returned. Grid names set above stay on the system.
            if (jxlGridFilenames.DatumType == "cdtGridDatum" && datumType.ToString() != jxlGridFilenames.DatumType)
            {
                Alert(SolvarixApplication.CurrentActivity.GetString(Resource.String.jxl_error));
                return false;
            }

            // The datum grid steps below apply only to grid datums.
            if (datumType != csmDatumTypes.cdtGridDatum)
                return true;

            switch (string.IsNullOrEmpty(currentCoord.DatumName()))
            {
                case true:
                    currentCoord.SetDatumName(jxlGridFilenames.DatumName);
                    break;
            }

            // Latitude and longitude shift grids come from the JXL only when the system has none,
            // and no extension is added.
            var latitudeShiftGridFilename = currentCoord.DatumLatitudeShiftGridFileName();
            if (string.IsNullOrEmpty(latitudeShiftGridFilename))
            {
                latitudeShiftGridFilename = jxlGridFilenames.DatumGridLat;
                currentCoord.SetDatumLatitudeShiftGridFileName(latitudeShiftGridFilename);
            }

            var longitudeShiftGridFilename = currentCoord.DatumLongitudeShiftGridFileName();
            if (string.IsNullOrEmpty(longitudeShiftGridFilename))
            {
                longitudeShiftGridFilename = jxlGridFilenames.DatumGridLon;
                currentCoord.SetDatumLongitudeShiftGridFileName(longitudeShiftGridFilename);
            }

            if (currentCoord.DatumHasHeightShiftGridFile())
            {
                var heightShiftGridFilename = currentCoord.DatumHeightShiftGridFileName();
                switch (string.IsNullOrEmpty(heightShiftGridFilename))
                {
                    case true:
                        // The height grid name is built from the JXL datum name, so datum "abc"
                        // gives "abchgt.dgf", even when the system carried its own datum name.
                        heightShiftGridFilename = $"{jxlGridFilenames.DatumName}hgt.dgf";
                        currentCoord.SetDatumHeightShiftGridFileName(heightShiftGridFilename);
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the JXL text of a user-defined zone, or null for any other zone or when its file
        /// is absent. The not-found flag is reset first so an earlier miss does not carry over.
        /// </summary>
        private string LoadJxlToString()
        {
            _jxlIsNotFound = false;
            switch (_selectedZone.IsUserDefinedCoordSystemZone())
            {
                case false:
                    return null;
            }

            var file = TGLUtils.GetCorrectJxlFileName(_selectedZone.JxlFilename);
            switch (File.Exists(file))
            {
                case false:
                    _jxlIsNotFound = true;
                    return null;
            }

            return File.ReadAllText(file);
        }

        /// <summary>
        /// Scans the geodata folder for .jxl files, replaces _filteredTestZones, and adds a "My
        /// Systems" system when any file exists. Each file with a nonempty SystemName and ZoneName
        /// becomes a zone named "system|zone" with identity "number|path". Numbers start one above
        /// UserCoordSystemStartId and grow only for accepted files: with start N, the first
        /// accepted file gets N+1 even when an earlier file was skipped.
        /// </summary>
        private void PopulateZones()
        {
            string name = null;
            var jxlFiles = Directory.EnumerateFiles(_folderProvider.GeodataDir, "*.jxl").ToList();

            _filteredTestZones = new List<ZoneIdentity>();
            if (jxlFiles.ToList().Count > 0)
            {
                var systemIdentity = new SystemIdentity(
                    "My Systems", TGLUtils.UserCoordSystemStartId);
                if (!_systems.Contains(systemIdentity))
                    _systems.Add(systemIdentity);
            }

            var zoneNumber = TGLUtils.UserCoordSystemStartId;
            foreach (var jxlFile in jxlFiles)
            {
                var systemName = string.Empty;
                var zoneName = string.Empty;
                try
                {
                    XPathNavigator navigator;
                    // DTDs are ignored and no resolver is set, so reading the file does not fetch
                    // external resources.
                    var readerSettings = new XmlReaderSettings
                    {
                        DtdProcessing = DtdProcessing.Ignore,
                        XmlResolver = null
                    };
                    using (var reader = XmlReader.Create(jxlFile, readerSettings))
                        navigator = new XPathDocument(reader).CreateNavigator();
                    var node = navigator.SelectSingleNode(
                        "/JOBFile/Environment/CoordinateSystem/SystemName");
                    if (node != null)
                        systemName = node.Value;
                    node =
                        navigator.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/ZoneName");
                    if (node != null)
                        zoneName = node.Value;
                }
                catch
                {
                    // A file that cannot be opened or parsed is skipped without logging.
                    continue;
                }

                if (string.IsNullOrEmpty(systemName))
                    continue;
                if (string.IsNullOrEmpty(zoneName))
                    continue;
                name = systemName + "|" + zoneName;
                ++zoneNumber;
                _filteredTestZones.Add(new ZoneIdentity(name, zoneNumber + "|" + jxlFile));
            }
        }

        private static readonly object ManagerInitLock = new();

        /// <summary>
        /// Each of these three compares the identity strings ordinally, so case differences count.
        /// </summary>
        private bool SystemIdentityHasChanged(SystemIdentity currentSystemIdentity) =>
            currentSystemIdentity.Identity.Equals(_selectedSystem.Identity,
                StringComparison.Ordinal);

        private bool DatumIdentityHasChanged(DatumIdentity currentDatumIdentity) =>
            currentDatumIdentity.Identity.Equals(_selectedDatum.Identity,
                StringComparison.Ordinal);

        private bool GeoidIdentityHasChanged(GeoidIdentity currentGeoidIdentity) =>
            currentGeoidIdentity.Identity.Equals(_selectedGeoid.Identity,
                StringComparison.Ordinal);

        /// <summary>
        /// Loads the grid files listed in _csmGridfiles, then clears _loadManagerTask.
        /// </summary>
        private void OnPerformOk()
        {
            LoadGridFiles(_csmGridfiles);
            _loadManagerTask = null;
        }
    }
}
