/*
 * Lists the parameters of the loaded coordinate system and reloads that system whenever it no
 * longer matches the current system, zone, datum and geoid selection. UpdateParameters compares
 * _csmLocalCoordSys with the selection while holding m_Lock. On a mismatch it loads either from
 * the JXL-backed zone of a user system through TGLUtils, or from the CSD selection with a CSIB
 * fallback, and then calls PopulateParamTable. PopulateParamTable rebuilds _listViewGroupItems and
 * notifies _groupAdapter. The spinner handlers forward to the selection methods, and Button_Click
 * drives the OK, cancel and help flows through OkState and _viewFlipper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.CsdManagementWrapper;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using SystemIdentity = Brimeto.Solvarix.CoordinateSystem.SystemIdentity;

namespace Brimeto.Solvarix.Application.Droid.Dialogs {
   public partial class CoordinateSystemTglDialog : InSphereDialogFragment {
      /// <summary>
      /// Rebuilds the rows from _csmLocalCoordSys in a fixed order: ellipsoid, datum, geoid, zone.
      /// Labels starting with "&gt; " open each group. With no system loaded, the list is cleared
      /// and stays empty.
      /// </summary>
      private void PopulateParamTable() {
         // temp is the same list object as _listViewGroupItems, so Clear empties the field's list
         // before any rows are added.
         var temp = _listViewGroupItems;
         temp.Clear();
         if (_csmLocalCoordSys != null) {
            // The header and info text views show the system and zone names of the loaded system.
            _missingGridFilesHeader.Text = _csmLocalCoordSys.SystemName();
            _missingGridFilesInfo.Text = _csmLocalCoordSys.ZoneName();
            _listViewGroupItems.Add(new GroupSetupItem("> Ellipsoid", _csmLocalCoordSys.EllipseName()));
            _listViewGroupItems.Add(new GroupSetupItem("Semi Major (m)", _csmLocalCoordSys.EllipseA().ToString(CultureInfo.InvariantCulture)));
            _listViewGroupItems.Add(new GroupSetupItem("Flattening (1/f)", _csmLocalCoordSys.EllipseInverseFlat().ToString(CultureInfo.InvariantCulture)));

            var type = _csmLocalCoordSys.DatumType();
            // Drops the first three characters of the enum name, so cdtMolodensky is shown as
            // "Molodensky".
            var datumType = type.ToString().Remove(0, 3);

            // "(ToWGS84)" is appended only for Molodensky and seven-parameter datums, the two
            // types whose translation values are listed below.
            _listViewGroupItems.Add(new GroupSetupItem("> Datum" + ((type == csmDatumTypes.cdtMolodensky || type == csmDatumTypes.cdtSevenParameter) ? "(ToWGS84)" : ""), datumType));
            switch (type) {
            case csmDatumTypes.cdtMolodensky:
               _listViewGroupItems.Add(new GroupSetupItem("Translation X (m)", _csmLocalCoordSys.DatumTranslationX().ToString(CultureInfo.InvariantCulture)));
               _listViewGroupItems.Add(new GroupSetupItem("Translation Y (m)", _csmLocalCoordSys.DatumTranslationY().ToString(CultureInfo.InvariantCulture)));
               _listViewGroupItems.Add(new GroupSetupItem("Translation Z (m)", _csmLocalCoordSys.DatumTranslationZ().ToString(CultureInfo.InvariantCulture)));
               break;
            case csmDatumTypes.cdtSevenParameter: {
               _listViewGroupItems.Add(new GroupSetupItem("Translation X (m)", _csmLocalCoordSys.DatumTranslationX().ToString(CultureInfo.InvariantCulture)));
               _listViewGroupItems.Add(new GroupSetupItem("Translation Y (m)", _csmLocalCoordSys.DatumTranslationY().ToString(CultureInfo.InvariantCulture)));
               _listViewGroupItems.Add(new GroupSetupItem("Translation Z (m)", _csmLocalCoordSys.DatumTranslationZ().ToString(CultureInfo.InvariantCulture)));
               _listViewGroupItems.Add(new GroupSetupItem("Scale (ppm)", _csmLocalCoordSys.DatumScale().ToString(CultureInfo.InvariantCulture)));
               // Rotations come back in radians. Converting to degrees and multiplying by 3600
               // gives arc seconds: 0.0001 rad ≈ 0.0057296° ≈ 20.63 secs.
               _listViewGroupItems.Add(new GroupSetupItem("Rotation X (secs)", (SolvarixUnits.RadiansToDegrees(_csmLocalCoordSys.DatumRotationX()) * 3600).ToString(CultureInfo.InvariantCulture)));
               _listViewGroupItems.Add(new GroupSetupItem("Rotation Y (secs)", (SolvarixUnits.RadiansToDegrees(_csmLocalCoordSys.DatumRotationY()) * 3600).ToString(CultureInfo.InvariantCulture)));
               _listViewGroupItems.Add(new GroupSetupItem("Rotation Z (secs)", (SolvarixUnits.RadiansToDegrees(_csmLocalCoordSys.DatumRotationZ()) * 3600).ToString(CultureInfo.InvariantCulture)));
               break;
            }

            case csmDatumTypes.cdtGridDatum: {
               _listViewGroupItems.Add(new GroupSetupItem("LatitudeShiftGridFileName", _csmLocalCoordSys.DatumLatitudeShiftGridFileName()));
               _listViewGroupItems.Add(new GroupSetupItem("LongitudeShiftGridFileName", _csmLocalCoordSys.DatumLongitudeShiftGridFileName()));
               // The height grid row is added only when the datum reports a height shift grid
               // file. The latitude and longitude rows are always listed for grid datums.
               if (_csmLocalCoordSys.DatumHasHeightShiftGridFile()) {
                  _listViewGroupItems.Add(new GroupSetupItem("HeightShiftGridFileName", _csmLocalCoordSys.DatumHeightShiftGridFileName()));
               }

               break;
            }

            case csmDatumTypes.cdtRtcmDatum:
               _listViewGroupItems.Add(new GroupSetupItem("RtdFileName", _csmLocalCoordSys.DatumRtdFileName()));
               break;
            }

            // The geoid group is omitted entirely when the system has no geoid.
            if (_csmLocalCoordSys.HasGeoid()) {
               _listViewGroupItems.Add(new GroupSetupItem("> Geoid Model", _csmLocalCoordSys.GeoidName()));
               _listViewGroupItems.Add(new GroupSetupItem("Filename", _csmLocalCoordSys.GeoidFileName()));
            }

            var zoneType = _csmLocalCoordSys.ZoneType();
            // The label drops the first three characters of the zone type name and removes every
            // "Zone" substring from what remains.
            _listViewGroupItems.Add(new GroupSetupItem("> Zone Type", zoneType.ToString().Remove(0, 3).Replace("Zone", "")));
            if (_csmLocalCoordSys.ZoneIsSouthAzimuth()) {
               _listViewGroupItems.Add(new GroupSetupItem("South Azimuth", "true"));
            }

            // The two flags are combined into one label. With neither south nor west set, the row
            // reads "North and East".
            _listViewGroupItems.Add(new GroupSetupItem("Grid Orientation", (_csmLocalCoordSys.ZoneIsSouthGrid() ? "South" : "North") + " and " + (_csmLocalCoordSys.ZoneIsWestGrid() ? "West" : "East")));

            var originLat = _csmLocalCoordSys.ZoneOriginLatitude();
            _listViewGroupItems.Add(new GroupSetupItem("Origin Latitude (°)", SolvarixUnits.RadiansToDegrees(originLat).ToString(CultureInfo.InvariantCulture)));
            // zoneUse is reused below as a scratch value for whichever standard parallel is being
            // listed.
            var zoneUse = _csmLocalCoordSys.ZoneOriginLongitude();
            _listViewGroupItems.Add(new GroupSetupItem("Origin Longitude (°)", SolvarixUnits.RadiansToDegrees(_csmLocalCoordSys.ZoneOriginLongitude()).ToString(CultureInfo.InvariantCulture)));
            _listViewGroupItems.Add(new GroupSetupItem("False Northing (m)", _csmLocalCoordSys.ZoneOriginNorth().ToString(CultureInfo.InvariantCulture)));
            _listViewGroupItems.Add(new GroupSetupItem("False Easting (m)", _csmLocalCoordSys.ZoneOriginEast().ToString(CultureInfo.InvariantCulture)));

            // Standard parallels are listed only for these three zone types, and each one only
            // when the system reports it.
            if (zoneType == csmZoneTypes.Lccsp || zoneType == csmZoneTypes.Lccnp || zoneType == csmZoneTypes.Mercangle) {
               if (_csmLocalCoordSys.ZoneHasNorthParallel()) {
                  zoneUse = _csmLocalCoordSys.ZoneNorthParallel();
                  _listViewGroupItems.Add(new GroupSetupItem("Parallel1  (°)", SolvarixUnits.RadiansToDegrees(zoneUse).ToString(CultureInfo.InvariantCulture)));
               }

               if (_csmLocalCoordSys.ZoneHasSouthParallel()) {
                  zoneUse = _csmLocalCoordSys.ZoneSouthParallel();
                  _listViewGroupItems.Add(new GroupSetupItem("Parallel2  (°)", SolvarixUnits.RadiansToDegrees(zoneUse).ToString(CultureInfo.InvariantCulture)));
               }
            }

            // The scale row appears only when the zone reports an origin scale, for any zone type.
            if (_csmLocalCoordSys.ZoneHasOriginScale()) {
               var zoneScale = _csmLocalCoordSys.ZoneOriginScale();
               _listViewGroupItems.Add(new GroupSetupItem("Scale", zoneScale.ToString(CultureInfo.InvariantCulture)));
            }

            switch (zoneType) {
            case csmZoneTypes.LambertSw:
               var zoneFerroConstant = _csmLocalCoordSys.ZoneFerroConstant();
               // The Ferro constant is shown as returned, with no radians-to-degrees step, unlike
               // the other angles here.
               _listViewGroupItems.Add(new GroupSetupItem("Ferro Constant (°)", zoneFerroConstant.ToString(CultureInfo.InvariantCulture)));
               break;

            // Denmark and Demntrim zones add no extra rows.
            case csmZoneTypes.Denmark:

               break;
            case csmZoneTypes.Demntrim:

               break;
            case csmZoneTypes.Mercangle:
               var azimType = _csmLocalCoordSys.ZoneAzimuthType();
               // Values equal to Lost are skipped. Other values have their first three characters
               // dropped before display.
               if (azimType != csmMercAngleAzimuthType.Lost) {
                  _listViewGroupItems.Add(new GroupSetupItem("AzimuthAt", azimType.ToString().Remove(0, 3)));
               }

               var originType = _csmLocalCoordSys.ZoneOriginType();
               if (originType != csmMercAngleOriginType.Lost) {
                  _listViewGroupItems.Add(new GroupSetupItem("OriginType", originType.ToString().Remove(0, 3)));
               }

               _listViewGroupItems.Add(new GroupSetupItem("Rectify", _csmLocalCoordSys.ZoneRectify().ToString(CultureInfo.InvariantCulture)));
               var zoneAzim = _csmLocalCoordSys.ZoneAzimuth();

               _listViewGroupItems.Add(new GroupSetupItem("Azimuth", SolvarixUnits.RadiansToDegrees(zoneAzim).ToString(CultureInfo.InvariantCulture)));
               break;

            case csmZoneTypes.DenmarkCoordinateSystem:
               _listViewGroupItems.Add(new GroupSetupItem("Denmark Type", _csmLocalCoordSys.ZoneDenmarkCoordinateSystem().ToString()));
               break;

            case csmZoneTypes.AreaBased:
               _listViewGroupItems.Add(new GroupSetupItem("Grid Filename", _csmLocalCoordSys.ZoneGridFileName()));
               break;

            case csmZoneTypes.TriangulationBased:
               _listViewGroupItems.Add(new GroupSetupItem("North Grid Filename", _csmLocalCoordSys.ZoneNorthGridFileName()));
               _listViewGroupItems.Add(new GroupSetupItem("East Grid Filename", _csmLocalCoordSys.ZoneEastGridFileName()));
               break;
            case csmZoneTypes.Snake:
               _listViewGroupItems.Add(new GroupSetupItem("Snake Grid Filename", _csmLocalCoordSys.SnakeGridFileName()));
               break;
            }

            // The shift grid row is checked after the zone-type switch and applies to any zone
            // type.
            if (_csmLocalCoordSys.ZoneHasShiftGridFile()) {
               _listViewGroupItems.Add(new GroupSetupItem("Shift Grid Filename", _csmLocalCoordSys.ZoneShiftGridFileName()));
            }
         }

         // The adapter is notified even when the list is empty, so the view clears when no system
         // is loaded.
         _groupAdapter.NotifyDataSetChanged();
      }

      /// <summary>
      /// Disposes the loaded system and clears the reference. The next UpdateParameters then finds
      /// no match and performs a full reload.
      /// </summary>
      private void UpdateCoordinateSystem() {
         if (_csmLocalCoordSys != null) {
            _csmLocalCoordSys.Dispose();
         }

         _csmLocalCoordSys = null;
      }

      /// <summary>
      /// When act is true and a user system zone is selected, it only redraws the table from
      /// whatever is already loaded and returns without loading. The help button calls it with
      /// false so the JXL load actually runs.
      /// </summary>
      private void UpdateParameters(bool act) {
         // Missing selections become empty names so they can be compared directly with the loaded
         // system's getters.
         var systemName  = _selectedSystem != null ? _selectedSystem.Name : "";
         var zoneName    = _selectedZone != null ? _selectedZone.Name : "";
         var datumName   = _selectedDatum != null ? _selectedDatum.Name : "";
         // An empty name and csmDatumTypes.cdtUnknown stand for "nothing selected". They take part in
         // the comparison below in the same way as real values.
         var datumType   = _selectedDatum?.Type ?? csmDatumTypes.cdtUnknown;
         var geoidName   = _selectedGeoid != null ? _selectedGeoid.Name : "";
         

         // Probing, reloading and repopulating all happen under m_Lock, so concurrent callers
         // cannot interleave a dispose with a read.
         lock (m_Lock) {

            if (_csmLocalCoordSys != null) {         
               // Probes every getter used in the match test below. If any of them throws, the
               // native object is treated as unusable: it is logged, disposed and nulled, which
               // forces a fresh load.
               try {
                  _csmLocalCoordSys.SystemName();
                  _csmLocalCoordSys.ZoneName();
                  _csmLocalCoordSys.DatumName();
                  _csmLocalCoordSys.DatumType();
                  _csmLocalCoordSys.GeoidName();
               }
               catch (Exception ex) {
                  _diagnostics.CommonDiagnostics(ex, "CoordSystem UpdateParameters");
                  if (_csmLocalCoordSys != null) {
                     _csmLocalCoordSys.Dispose();
                  }
                  _csmLocalCoordSys = null;
               }
            }
            // On a full match it returns without repopulating, so the table keeps its current
            // rows.
            if (_csmLocalCoordSys != null && _csmLocalCoordSys.SystemName() == systemName && _csmLocalCoordSys.ZoneName() == zoneName && _csmLocalCoordSys.DatumName() == datumName && _csmLocalCoordSys.DatumType() == datumType && _csmLocalCoordSys.GeoidName() == geoidName) { //checks if we've already loaded what we're after
               return;
            }

            var stockCrs = false;

            // A user system with a selected zone takes the stock path, loading from the zone's
            // SystemId instead of the CSD selection.
            if (_isUserSystem && _selectedZone != null) {
               stockCrs = true;              
               if (act) {
                  PopulateParamTable();
                  return;
               }
            }

            // Starting at Failure means the stock path leaves _csmLocalCoordSys null unless the
            // JXL load succeeds.
            var errCode = csmErrorCode.Failure;

            // Each reload creates a fresh container, replacing the previous one held in
            // _csmFilteredProjectionsSystem.
            _csmFilteredProjectionsSystem = new CSMCoordinateSystemContainer();

            if (stockCrs) {
               // SystemId must split on '|' into exactly two parts, and only the second is passed
               // on. "A|B" loads "B"; anything else keeps errCode at Failure.
               var systemArray = _selectedZone.SystemId.Split('|');
               if (systemArray.Length == 2) {
                  errCode  = TGLUtils.LoadCoordinateSystemFromJXL(ref _csmFilteredProjectionsSystem,systemArray[1]);
               }
            }

            if (!stockCrs) {
               errCode = CsdManagement.csmGetCoordinateSystemFromCSDSelection(systemName, zoneName, datumName, datumType, geoidName, false, null, null, _csmFilteredProjectionsSystem);
               // The CSIB import runs only when the CSD lookup failed and a CSIB blob is stored.
               // Each element is cast to sbyte for the container.
               if (_ignssSettingManager.Survey_SystemCSIB != null) {
                  if (errCode != csmErrorCode.Success) {
                     errCode = CsdManagement.csmImportCoordSysFromCsib(new CSMCsibBlobContainer(Array.ConvertAll(_ignssSettingManager.Survey_SystemCSIB, item => (sbyte)item)), _csmFilteredProjectionsSystem);
                  }
               }
            }

            // On success the record comes from TGLUtils on the stock path and from the filtered
            // container otherwise. Any failure leaves no loaded system.
            if ((errCode == csmErrorCode.Success)) {
               if (stockCrs) {
                  _csmLocalCoordSys = TGLUtils.GetSelectedRecordJXL();
               }
               else {
                  _csmLocalCoordSys = _csmFilteredProjectionsSystem.GetSelectedRecord();
               }
            }
            else {
               _csmLocalCoordSys = null;
            }

            // Runs after failures too, which shows an empty table.
            PopulateParamTable();
         }
      }

      /// <summary>
      /// The spinner handlers ignore their event arguments and forward to the matching selection
      /// logic.
      /// </summary>
      private void SystemPicker_OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) {
         OnSystemSelected();
      }

      private void ZonePicker_OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) {
         OnZoneSelected();
      }

      private void ParamPicker_OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) {
         SwitchView();
      }

      private void DatumPicker_OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) {
         OnDatumSelected();
      }

      /// <summary>
      /// Dispatches on the ButtonFunction of the sender, which must be a SolvarixButton for the
      /// cast to succeed.
      /// </summary>
      public void Button_Click(object sender, EventArgs e) {
         switch (((SolvarixButton)sender).ButtonFunction) {
         case M_buttonbarfunc.dlgcmd_ok:
         case M_buttonbarfunc.CoordChooserOk:
            // Asks for required files only when a system is available and the distance unit
            // changed. StoreValues runs in both cases.
            if (CrsChosen() && m_DistanceUnitChange) {
               OkState = OkState.QueryRequiredFiles;
            }
            else {
               OkState = OkState.Unknown;
            }

            StoreValues();


            break;
         case M_buttonbarfunc.CoordChooserCancel:
            // In the Unknown state, cancel closes the dialog, reporting false to
            // _npsActivityAction, unless a load is in progress.
            if (OkState == OkState.Unknown) {
               if (m_Loading) {
                  return;
               }

               _npsActivityAction?.Invoke(false);
               Dismiss();
            }
            else {
               switch (OkState) {
               // Cancelling the Yes state keeps the dialog open, resets the state and clears the
               // pending distance unit change.
               case OkState.Yes: {
                  OkState = OkState.Unknown;
                  CancelDokey();
                  m_DistanceUnitChange = false;
                  return;
               }

               // The cancelled flag is set before CancelAsync so the client's cancellation is
               // marked. The dialog stays open in this case as well.
               case OkState.DownloadRequiredFile: { //cancel the web client download
                  OkState = OkState.Unknown;
                  if (_downloadClient != null) {
                     m_ClientCancelled = true;
                     _downloadClient.CancelAsync();
                  }

                  CancelDokey();
                  return;
               }
               }
            }

            // Other OkState values fall through here without any action.
            break;
         case M_buttonbarfunc.M_help:
            // The help text is shown only when help is enabled. The view flip below happens either
            // way.
            if (m_HelpEnabled) {
               Alert(SolvarixApplication.CurrentActivity.GetString(Resource.String.DCoordinateSystem));
            }

            // For a user system zone, this forces the JXL load so the parameter page has data
            // before it is shown.
            if (_isUserSystem && _selectedZone != null) {
               UpdateParameters(false);
            }

            // From the first child it moves forward with push-up animations. From any other child
            // it returns to the previous child with push-down animations and exits early.
            if (_viewFlipper.DisplayedChild == 0) {
               _viewFlipper.SetInAnimation(_view.Context, Resource.Animation.push_up_in);
            }
            else {
               _viewFlipper.SetInAnimation(_view.Context, Resource.Animation.push_down_in);
               _viewFlipper.SetOutAnimation(_view.Context, Resource.Animation.push_down_out);
               _viewFlipper.ShowPrevious();
               return;
            }

            _viewFlipper.SetOutAnimation(_view.Context, Resource.Animation.push_up_out);
            _viewFlipper.ShowNext();
            break;
         }
      }

      /// <summary>
      /// Returns false and shows an error toast only when the system spinner has an adapter whose
      /// count is zero. A null spinner or adapter makes the comparison false, so the result is
      /// true.
      /// </summary>
      public bool CrsChosen() {
         if (_systemSpinner?.Adapter?.Count == 0) {
            _toastManager.ShowToastLong(SolvarixApplication.CurrentActivity.GetString(Resource.String.NoCoordSystemWarning), ToastType.Error);
            return false;
         }

         return true;
      }
   }
}
