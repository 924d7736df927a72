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
      /// Rebuilds the parameter table from m_CurrentCrs. When there is no loaded system, the table
      /// is left empty but the adapter is still notified, so the list always matches the current
      /// state.
      /// </summary>
      private void PopulateParamTable() {
         // The same list object is kept, because the adapter holds this instance. Clearing it in
         // place, rather than replacing it, keeps the adapter bound.
         var temp = m_CurrentTable;
         temp.Clear();
         if (m_CurrentCrs != null) {
            m_SystemLabel.Text = m_CurrentCrs.SystemName();
            m_ZoneLabel.Text = m_CurrentCrs.ZoneName();
            m_CurrentTable.Add(new ParamItem("> Ellipsoid", m_CurrentCrs.EllipseName()));
            m_CurrentTable.Add(new ParamItem("Semi Major (m)", m_CurrentCrs.EllipseA().ToString(CultureInfo.InvariantCulture)));
            m_CurrentTable.Add(new ParamItem("Flattening (1/f)", m_CurrentCrs.EllipseInverseFlat().ToString(CultureInfo.InvariantCulture)));

            var type = m_CurrentCrs.DatumType();
            // The enum name has its first three characters stripped for display. Every datum type
            // name must therefore be at least three characters long, or Remove throws.
            var datumType = type.ToString().Remove(0, 3);

            // Only Molodensky and BursaWolf carry WGS84 transformation parameters, so only their
            // header gets the "(ToWGS84)" suffix.
            m_CurrentTable.Add(new ParamItem("> Datum" + ((type == csmDatumTypes.Molodensky || type == csmDatumTypes.BursaWolf) ? "(ToWGS84)" : ""), datumType));
            switch (type) {
            case csmDatumTypes.Molodensky:
               m_CurrentTable.Add(new ParamItem("Translation X (m)", m_CurrentCrs.DatumTranslationX().ToString(CultureInfo.InvariantCulture)));
               m_CurrentTable.Add(new ParamItem("Translation Y (m)", m_CurrentCrs.DatumTranslationY().ToString(CultureInfo.InvariantCulture)));
               m_CurrentTable.Add(new ParamItem("Translation Z (m)", m_CurrentCrs.DatumTranslationZ().ToString(CultureInfo.InvariantCulture)));
               break;
            case csmDatumTypes.BursaWolf: {
               m_CurrentTable.Add(new ParamItem("Translation X (m)", m_CurrentCrs.DatumTranslationX().ToString(CultureInfo.InvariantCulture)));
               m_CurrentTable.Add(new ParamItem("Translation Y (m)", m_CurrentCrs.DatumTranslationY().ToString(CultureInfo.InvariantCulture)));
               m_CurrentTable.Add(new ParamItem("Translation Z (m)", m_CurrentCrs.DatumTranslationZ().ToString(CultureInfo.InvariantCulture)));
               m_CurrentTable.Add(new ParamItem("Scale (ppm)", m_CurrentCrs.DatumScale().ToString(CultureInfo.InvariantCulture)));
               // Rotations are stored in radians and shown in arc seconds, via degrees times 3600.
               // For example, 1e-6 rad is about 5.73e-5° and shows as about 0.206.
               m_CurrentTable.Add(new ParamItem("Rotation X (secs)", (SolvarixUnits.RadiansToDegrees(m_CurrentCrs.DatumRotationX()) * 3600).ToString(CultureInfo.InvariantCulture)));
               m_CurrentTable.Add(new ParamItem("Rotation Y (secs)", (SolvarixUnits.RadiansToDegrees(m_CurrentCrs.DatumRotationY()) * 3600).ToString(CultureInfo.InvariantCulture)));
               m_CurrentTable.Add(new ParamItem("Rotation Z (secs)", (SolvarixUnits.RadiansToDegrees(m_CurrentCrs.DatumRotationZ()) * 3600).ToString(CultureInfo.InvariantCulture)));
               break;
            }

            case csmDatumTypes.NTv2: {
               m_CurrentTable.Add(new ParamItem("LatitudeShiftGridFileName", m_CurrentCrs.DatumLatitudeShiftGridFileName()));
               m_CurrentTable.Add(new ParamItem("LongitudeShiftGridFileName", m_CurrentCrs.DatumLongitudeShiftGridFileName()));
               // The height shift grid is optional for NTv2, so its row appears only when a file
               // is present.
               if (m_CurrentCrs.DatumHasHeightShiftGridFile()) {
                  m_CurrentTable.Add(new ParamItem("HeightShiftGridFileName", m_CurrentCrs.DatumHeightShiftGridFileName()));
               }

               break;
            }

            case csmDatumTypes.Rtd:
               m_CurrentTable.Add(new ParamItem("RtdFileName", m_CurrentCrs.DatumRtdFileName()));
               break;
            }

            if (m_CurrentCrs.HasGeoid()) {
               m_CurrentTable.Add(new ParamItem("> Geoid Model", m_CurrentCrs.GeoidName()));
               m_CurrentTable.Add(new ParamItem("Filename", m_CurrentCrs.GeoidFileName()));
            }

            var zoneType = m_CurrentCrs.ZoneType();
            // The "Zone" text is removed from the zone type name after the first three characters
            // are dropped. This keeps the label short.
            m_CurrentTable.Add(new ParamItem("> Zone Type", zoneType.ToString().Remove(0, 3).Replace("Zone", "")));
            if (m_CurrentCrs.ZoneIsSouthAzimuth()) {
               m_CurrentTable.Add(new ParamItem("South Azimuth", "true"));
            }

            m_CurrentTable.Add(new ParamItem("Grid Orientation", (m_CurrentCrs.ZoneIsSouthGrid() ? "South" : "North") + " and " + (m_CurrentCrs.ZoneIsWestGrid() ? "West" : "East")));

            var originLat = m_CurrentCrs.ZoneOriginLatitude();
            m_CurrentTable.Add(new ParamItem("Origin Latitude (°)", SolvarixUnits.RadiansToDegrees(originLat).ToString(CultureInfo.InvariantCulture)));
            var zoneUse = m_CurrentCrs.ZoneOriginLongitude();
            m_CurrentTable.Add(new ParamItem("Origin Longitude (°)", SolvarixUnits.RadiansToDegrees(m_CurrentCrs.ZoneOriginLongitude()).ToString(CultureInfo.InvariantCulture)));
            m_CurrentTable.Add(new ParamItem("False Northing (m)", m_CurrentCrs.ZoneOriginNorth().ToString(CultureInfo.InvariantCulture)));
            m_CurrentTable.Add(new ParamItem("False Easting (m)", m_CurrentCrs.ZoneOriginEast().ToString(CultureInfo.InvariantCulture)));

            // Standard parallels are listed only for the Lccsp, Lccnp and Mercangle zone types.
            // Each parallel is also shown only if the zone reports having it.
            if (zoneType == csmZoneTypes.Lccsp || zoneType == csmZoneTypes.Lccnp || zoneType == csmZoneTypes.Mercangle) {
               if (m_CurrentCrs.ZoneHasNorthParallel()) {
                  zoneUse = m_CurrentCrs.ZoneNorthParallel();
                  m_CurrentTable.Add(new ParamItem("Parallel1  (°)", SolvarixUnits.RadiansToDegrees(zoneUse).ToString(CultureInfo.InvariantCulture)));
               }

               if (m_CurrentCrs.ZoneHasSouthParallel()) {
                  zoneUse = m_CurrentCrs.ZoneSouthParallel();
                  m_CurrentTable.Add(new ParamItem("Parallel2  (°)", SolvarixUnits.RadiansToDegrees(zoneUse).ToString(CultureInfo.InvariantCulture)));
               }
            }

            if (m_CurrentCrs.ZoneHasOriginScale()) {
               var zoneScale = m_CurrentCrs.ZoneOriginScale();
               m_CurrentTable.Add(new ParamItem("Scale", zoneScale.ToString(CultureInfo.InvariantCulture)));
            }

            switch (zoneType) {
            case csmZoneTypes.LambertSw:
               var zoneFerroConstant = m_CurrentCrs.ZoneFerroConstant();
               m_CurrentTable.Add(new ParamItem("Ferro Constant (°)", zoneFerroConstant.ToString(CultureInfo.InvariantCulture)));
               break;

            case csmZoneTypes.Denmark:

               break;
            case csmZoneTypes.Demntrim:

               break;
            case csmZoneTypes.Mercangle:
               var azimType = m_CurrentCrs.ZoneAzimuthType();
               // A value of Lost means no azimuth type is set, so the row is left out instead of
               // showing "Lost".
               if (azimType != csmMercAngleAzimuthType.Lost) {
                  m_CurrentTable.Add(new ParamItem("AzimuthAt", azimType.ToString().Remove(0, 3)));
               }

               var originType = m_CurrentCrs.ZoneOriginType();
               if (originType != csmMercAngleOriginType.Lost) {
                  m_CurrentTable.Add(new ParamItem("OriginType", originType.ToString().Remove(0, 3)));
               }

               m_CurrentTable.Add(new ParamItem("Rectify", m_CurrentCrs.ZoneRectify().ToString(CultureInfo.InvariantCulture)));
               var zoneAzim = m_CurrentCrs.ZoneAzimuth();

               m_CurrentTable.Add(new ParamItem("Azimuth", SolvarixUnits.RadiansToDegrees(zoneAzim).ToString(CultureInfo.InvariantCulture)));
               break;

            case csmZoneTypes.DenmarkCoordinateSystem:
               m_CurrentTable.Add(new ParamItem("Denmark Type", m_CurrentCrs.ZoneDenmarkCoordinateSystem().ToString()));
               break;

            case csmZoneTypes.AreaBased:
               m_CurrentTable.Add(new ParamItem("Grid Filename", m_CurrentCrs.ZoneGridFileName()));
               break;

            case csmZoneTypes.TriangulationBased:
               m_CurrentTable.Add(new ParamItem("North Grid Filename", m_CurrentCrs.ZoneNorthGridFileName()));
               m_CurrentTable.Add(new ParamItem("East Grid Filename", m_CurrentCrs.ZoneEastGridFileName()));
               break;
            case csmZoneTypes.Snake:
               m_CurrentTable.Add(new ParamItem("Snake Grid Filename", m_CurrentCrs.SnakeGridFileName()));
               break;
            }

            if (m_CurrentCrs.ZoneHasShiftGridFile()) {
               m_CurrentTable.Add(new ParamItem("Shift Grid Filename", m_CurrentCrs.ZoneShiftGridFileName()));
            }
         }

         m_TableAdapter.NotifyDataSetChanged();
      }

      private void UpdateCoordinateSystem() {
         if (m_CurrentCrs != null) {
            m_CurrentCrs.Dispose();
         }

         m_CurrentCrs = null;
      }

      /// <summary>
      /// Loads the coordinate system that matches the current picker selection, then refreshes the
      /// table. When act is true and a stock system with a zone is chosen, only the table is
      /// refreshed from the existing m_CurrentCrs.
      /// </summary>
      private void UpdateParameters(bool act) {
         var systemName  = m_System != null ? m_System.Name : "";
         var zoneName    = m_Zone != null ? m_Zone.Name : "";
         var datumName   = m_Datum != null ? m_Datum.Name : "";
         // An empty name and csmDatumTypes.Initial stand for "nothing selected". They take part in
         // the comparison below in the same way as real values.
         var datumType   = m_Datum?.Type ?? csmDatumTypes.Initial;
         var geoidName   = m_Geoid != null ? m_Geoid.Name : "";
         

         // m_CurrentCrs and m_Container are read and replaced only inside this lock.
         lock (m_Lock) {

            if (m_CurrentCrs != null) {         
               // These calls probe whether the existing object still answers. If any call throws,
               // the object is disposed and cleared, so the comparison below cannot fail on it.
               try {
                  m_CurrentCrs.SystemName();
                  m_CurrentCrs.ZoneName();
                  m_CurrentCrs.DatumName();
                  m_CurrentCrs.DatumType();
                  m_CurrentCrs.GeoidName();
               }
               catch (Exception ex) {
                  m_Diags.CommonDiagnostics(ex, "CoordSystem UpdateParameters");
                  if (m_CurrentCrs != null) {
                     m_CurrentCrs.Dispose();
                  }
                  m_CurrentCrs = null;
               }
            }
            // If every selection field matches what is already loaded, loading again is skipped.
            if (m_CurrentCrs != null && m_CurrentCrs.SystemName() == systemName && m_CurrentCrs.ZoneName() == zoneName && m_CurrentCrs.DatumName() == datumName && m_CurrentCrs.DatumType() == datumType && m_CurrentCrs.GeoidName() == geoidName) { //checks if we've already loaded what we're after
               return;
            }

            var stockCrs = false;

            if (m_UseStockCrs && m_Zone != null) {
               stockCrs = true;              
               if (act) {
                  PopulateParamTable();
                  return;
               }
            }

            var errCode = csmErrorCode.Failure;

            // A new container is made on every load. Both the stock path and the CSD path fill
            // this instance.
            m_Container = new CSMCoordinateSystemContainer();

            if (stockCrs) {
               // A stock zone's SystemId is expected to have exactly two '|'-separated parts, with
               // the second passed to the JXL loader. Any other shape leaves errCode at Failure,
               // and no system is loaded.
               var systemArray = m_Zone.SystemId.Split('|');
               if (systemArray.Length == 2) {
                  errCode  = TGLUtils.LoadCoordinateSystemFromJXL(ref m_Container,systemArray[1]);
               }
            }

            if (!stockCrs) {
               errCode = CsdManagement.csmGetCoordinateSystemFromCSDSelection(systemName, zoneName, datumName, datumType, geoidName, false, null, null, m_Container);
               // The receiver CSIB blob is a fallback, tried only when the catalogue lookup fails
               // and the blob exists.
               if (m_GNSSSettingManager.Survey_SystemCSIB != null) {
                  if (errCode != csmErrorCode.Success) {
                     // The byte array is converted element by element to sbyte, which is the type
                     // the CSIB container takes.
                     errCode = CsdManagement.csmImportCoordSysFromCsib(new CSMCsibBlobContainer(Array.ConvertAll(m_GNSSSettingManager.Survey_SystemCSIB, item => (sbyte)item)), m_Container);
                  }
               }
            }

            if ((errCode == csmErrorCode.Success)) {
               // The loaded record is read from the source that filled it: the JXL loader for
               // stock systems, otherwise the container.
               if (stockCrs) {
                  m_CurrentCrs = TGLUtils.GetSelectedRecordJXL();
               }
               else {
                  m_CurrentCrs = m_Container.GetSelectedRecord();
               }
            }
            else {
               m_CurrentCrs = null;
            }

            PopulateParamTable();
         }
      }

      private void SystemPicker_OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) {
         SelectSystem();
      }

      private void ZonePicker_OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) {
         SelectZone();
      }

      private void ParamPicker_OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) {
         SwitchView();
      }

      private void DatumPicker_OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) {
         SelectDatum();
      }

      public void Button_Click(object sender, EventArgs e) {
         switch (((SolvarixButton)sender).ButtonFunction) {
         case M_buttonbarfunc.CoordChooserOk:
            // The query for required files only happens when a system exists in the list and the
            // distance unit changed. In every other case the state is reset to Unknown before the
            // values are stored.
            if (CrsChosen() && m_DistanceUnitChange) {
               OkState = OkState.QueryRequiredFiles;
            }
            else {
               OkState = OkState.Unknown;
            }

            StoreValues();


            break;
         case M_buttonbarfunc.CoordChooserCancel:
            // In the Unknown state, Cancel closes the dialog and reports false. While loading it
            // does nothing, so the callback never fires during a load.
            if (OkState == OkState.Unknown) {
               if (m_Loading) {
                  return;
               }

               m_CoordSysFinishedCb?.Invoke(false);
               Dismiss();
            }
            else {
               switch (OkState) {
               case OkState.Yes: {
                  OkState = OkState.Unknown;
                  // Cancelling from Yes drops the pending confirmation and the distance unit
                  // change, but keeps the dialog open.
                  CancelDokey();
                  m_DistanceUnitChange = false;
                  return;
               }

               case OkState.DownloadRequiredFile: { //cancel the web client download
                  OkState = OkState.Unknown;
                  if (m_Client != null) {
                     // The flag is set before CancelAsync so the completion handler can tell a
                     // user cancel apart from a failed download.
                     m_ClientCancelled = true;
                     m_Client.CancelAsync();
                  }

                  CancelDokey();
                  return;
               }
               }
            }

            break;
         case M_buttonbarfunc.Help:
            if (m_HelpEnabled) {
               PopUpMultiButtonHelp(SolvarixApplication.CurrentActivity.GetString(Resource.String.DCoordinateSystem));
            }

            // For stock systems the parameters are reloaded without act, because the act shortcut
            // would only redraw the table without loading.
            if (m_UseStockCrs && m_Zone != null) {
               UpdateParameters(false);
            }

            // The view toggles between its two children. Going forward uses the up animations and
            // going back uses the down animations, with both animations set before the switch.
            if (m_SwitchingViews.DisplayedChild == 0) {
               m_SwitchingViews.SetInAnimation(m_Content.Context, Resource.Animation.push_up_in);
            }
            else {
               m_SwitchingViews.SetInAnimation(m_Content.Context, Resource.Animation.push_down_in);
               m_SwitchingViews.SetOutAnimation(m_Content.Context, Resource.Animation.push_down_out);
               m_SwitchingViews.ShowPrevious();
               return;
            }

            m_SwitchingViews.SetOutAnimation(m_Content.Context, Resource.Animation.push_up_out);
            m_SwitchingViews.ShowNext();
            break;
         }
      }

      public bool CrsChosen() {
         // Only an adapter with zero items counts as "no system". A missing list or adapter gives
         // null, which is not equal to 0, so the check passes.
         if (m_CSList?.Adapter?.Count == 0) {
            m_Toast.ShowToastLong(SolvarixApplication.CurrentActivity.GetString(Resource.String.NoCoordSystemWarning), ToastType.Error);
            return false;
         }

         return true;
      }
   }
}
