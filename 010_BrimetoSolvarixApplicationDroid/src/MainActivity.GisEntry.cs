/*
 * Handles GIS data entry and a few map and point-number actions for the main activity, passing
 * most work to the EscodeWorker, GisMain and Store services behind _intaface. When a GIS record is
 * added to a graphic, ChooseGISforAdd finds the matching table templates. AddGIStoExistingGraphic
 * then either launches GisDisplayActivity or creates the record in place, depending on
 * StartGisDisplay. Node edits go out through the navigation manager and come back once through a
 * MessagingCenter subscription. The map-related members forward to the MapViewFragment found by
 * tag. If that fragment is absent, they do nothing or return -1.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.Application.ViewModels;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Mathematics;
using Android.Net;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.DependencyInjection;
using Environment = Android.OS.Environment;
using Brimeto.Solvarix.MapView.Droid;
using Xamarin.Forms;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.ViewModels.NodeEdit;
using Brimeto.Solvarix.Application.ViewModels.NodeEdit.Results;
using Brimeto.Solvarix.Core.Driver;
using System.Numerics;
using Android.Content.Res;
using Android.Locations;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.CoordinateSystem;
using Math = System.Math;
using Brimeto.Solvarix.Core.Cloud;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync;
using Message = Android.OS.Message;
using Brimeto.Solvarix.Application.Droid.ViewHolder;
using Android.Text;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Android.Locations;
using Android.Gms.Common.Apis;
using Java.Lang;
using Com.Telvavo.Cameraview;
using Com.Telvavo.Cameraview.Controls;
using Android.Hardware;
using System.Runtime;
using System.Runtime.CompilerServices;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.OBVANEX.Elements;
using Brimeto.Identity;
using Brimeto.Identity.OAuth;
using Brimeto.Connect.Client.Common;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Application.Droid.Activities;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>, MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback, TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// Ignores the click while a section replace or split is pending. GIS can only be added in
        /// Draw or Edit mode; any other mode shows the wrong-mode warning instead.
        /// </summary>
        private void iFeatGIS_Click(object sender, EventArgs e)
        {
            if (_intaface.EscodeWorker.ReplaceSectionPending || _intaface.EscodeWorker.SplitPending)
            {
                return;
            }

            if (Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Draw || Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Edit)
            {
                _intaface.EscodeWorker.ESCODE_AddGIS();
            }
            else
            {
                WrongModeWarning();
            }
        }

        /// <summary>
        /// These three overloads forward a record request to the worker. They differ only in how
        /// the target is given: none, a numeric index, or a UID string.
        /// </summary>
        public void iFeatRecordPoint(escoderecordtype rectype)
        {
            _intaface.EscodeWorker.ESCODE_RecordPoint(rectype);
        }

        public void iFeatRecordPoint(escoderecordtype rectype, int index)
        {
            _intaface.EscodeWorker.ESCODE_RecordPoint(rectype, index);
        }

        public void iFeatRecordPoint(escoderecordtype rectype, string UID)
        {
            _intaface.EscodeWorker.ESCODE_RecordPoint(rectype, UID);
        }

        /// <summary>
        /// A missing current code is treated like a code with nothing to undo, so both cases show
        /// the same warning toast instead of calling the worker.
        /// </summary>
        public void iFeatUndo()
        {
            var code = _intaface.EscodeWorker.ESCODE_GetCurrentCode();
            if (code != null && code.CanUndo)
            {
                _intaface.EscodeWorker.ESCODE_UndoRequested();
            }
            else
            {
                _toastManager.ShowToastShort(GetString(Resource.String.string_alert_no_undo), ToastType.Warning);
            }
        }

        /// <summary>
        /// Mirrors iFeatUndo, but checks CanRedo and sends a redo request.
        /// </summary>
        public void iFeatRedo()
        {
            var code = _intaface.EscodeWorker.ESCODE_GetCurrentCode();
            if (code != null && code.CanRedo)
            {
                _intaface.EscodeWorker.ESCODE_RedoRequested();
            }
            else
            {
                _toastManager.ShowToastShort(GetString(Resource.String.string_alert_no_redo), ToastType.Warning);
            }
        }

        /// <summary>
        /// Takes a template display name and attaches that GIS table to graphic gfxselection,
        /// either in this activity or through GisDisplayActivity.
        /// </summary>
        private void AddGIStoExistingGraphic(string GIStablename, int gfxselection)
        {
            // Cuts the name at the first " (" so only the table name is passed on; for example
            // "Manhole (Historic)" gives index 7 and becomes "Manhole". Because the test is lo >
            // 0, a name that begins with " (" is left whole.
            int lo = GIStablename.IndexOf(" (");
            if (lo > 0)
            {
                GIStablename = GIStablename.Substring(0, lo);
            }
            // In the in-place path the record is created here and the feature-end check below
            // still runs. The launch path returns early, so it skips that check.
            if (StartGisDisplay() == false)
            {
                SetupGisEntry(GIStablename, gfxselection);
            }
            else
            {
                GisDisplayActivity.Launch(this, GisEntryStatus.AddGisToGraphic, gfxselection, GIStablename);
                return;
            }
            // Only when a feature-end callback other than none is set does the project get the
            // chance to save and exit for the worker's FeatureEndGraphicID.
            if ((_intaface.EscodeWorker != null) && (_intaface.EscodeWorker.FeatureEndCallback != IFeatureEndCallback.none))
            {
                CanSaveAndExitProject(_intaface.EscodeWorker.FeatureEndGraphicID);
            }
        }

        /// <summary>
        /// Does nothing for a null code or one with no GIS name. Otherwise it opens
        /// GisDisplayActivity in unfinished-graphic mode, passing -1 as the graphic id.
        /// </summary>
        public void AddGIStoUnfinishedFeature(escode esc)
        {
            if (esc == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(esc.GISname))
            {
                return;
            }
            GisDisplayActivity.Launch(this, GisEntryStatus.AddGisToUnfinishedGraphic, -1, esc.GISname);
        }

        /// <summary>
        /// No table name is passed; the activity gets only the EditGis status and the graphic id.
        /// </summary>
        private void EditExistingGIS(int gfxselection)
        {
            GisDisplayActivity.Launch(this, GisEntryStatus.EditGis, gfxselection, null);
        }

        /// <summary>
        /// Stops quietly if there is no current code or no GIS definition exists for tableName. The
        /// record is flagged as new only when no record model can yet be read for the graphic.
        /// </summary>
        private void SetupGisEntry(string tableName, int graphicId)
        {
            var code = _intaface.EscodeWorker.ESCODE_GetCurrentCode();
            if (code == null)
            {
                return;
            }
            GisDefinitionModel def = _intaface.GisMain.GetGisDefinition(tableName);
            if (def == null)
            {
                return;
            }
            bool bIsNew = false;
            if (_intaface.GisMain.ReadGisRecordModelForGraphic(graphicId, false, false) == null)
            {
                bIsNew = true;
            }
            _intaface.GisMain.CreateGisRecordModelForGraphic(graphicId, tableName, bIsNew, false);
        }

        /// <summary>
        /// Returns false, so GIS entry is set up in place, when gpscoll_count is 0 or more, when an
        /// external measured point is set, or when IsInVeKosNrw is true. Only if none of these hold
        /// does it return true and send entry to GisDisplayActivity.
        /// </summary>
        private bool StartGisDisplay()
        {
            if (_gnssDriverModel.MeasureModeSettings.gpscoll_count >= 0)
            {
                return false;
            }
            if (_intaface.ExternalMeasuredPoint != null)
            {
                return false;
            }

            return !_intaface.IsInVeKosNrw();
        }

        /// <summary>
        /// Shows the GIS values of a graphic as one "caption: value" line per item in a dialog. If
        /// GisMain is null or the graphic has no values, no dialog appears.
        /// </summary>
        private void ViewExistingGIS(int gfxselection)
        {
            if (_intaface.GisMain == null)
            {
                return;
            }
            string tablename = "";
            var res = _intaface.GisMain.GIS_GISforGraphicfromGisRecord(gfxselection, out tablename);
            if (res.Count > 0)
            {
                var sb = new System.Text.StringBuilder();
                foreach (GISdatainfo item in res)
                {
                    // A failure while formatting one item skips only that line, and the rest of
                    // the values are still shown.
                    try
                    {
                        sb.AppendLine($"{item.ColumnCaption}: {item.dataval}");
                    }
                    catch
                    {
                        // ignore
                    }
                }
                AlertDialog.Builder warningbody = new AlertDialog.Builder(this);
                warningbody.SetTitle("GIS values");
                warningbody.SetMessage(sb.ToString());
                warningbody.SetPositiveButton("OK", OnGisShowExitClicked);
                warningbody.Show();
            }
        }

        /// <summary>
        /// Each map helper here returns when MapContainer is null. MapContainer searches the
        /// fragment manager again on every access.
        /// </summary>
        public void DrawGFXinWhite(int gfxID)
        {
            if (MapContainer == null)
            {
                return;
            }
            MapContainer?.WhiteOutOneGraphic(gfxID);
        }

        public void DrawGFXinLayerCol(int gfxID, bool highlighted)
        {
            if (MapContainer == null)
            {
                return;
            }
            MapContainer?.DrawOneGraphic(gfxID, highlighted);
        }

        /// <summary>
        /// When onlyHighLightedGraphic is true, only the highlighted temporary graphic is removed;
        /// the default false clears all of them.
        /// </summary>
        public void ClearAllTempGraphics(bool onlyHighLightedGraphic = false)
        {
            if (MapContainer == null)
            {
                return;
            }
            MapContainer?.ClearTemporarySolvarixGraphics(onlyHighLightedGraphic);
        }

        /// <summary>
        /// Subscribes to "NodeEditResult" before the edit page opens, so the result cannot arrive
        /// unheard. If no free node exists at nodeIdx, nothing is subscribed or shown.
        /// </summary>
        private void EditExistingNode(int nodeIdx)
        {
            var node = _intaface.Store.GetAnyFreenode(nodeIdx);
            if (node != null)
            {
                MessagingCenter.Subscribe<NodeEditViewModel, NodeEditResult>(this, "NodeEditResult", NodeEditFinished);
                _navigationManager.ShowEditNodePage(node.common_index, node.mytype);
            }
        }

        private void NodeEditFinished(NodeEditViewModel sender, NodeEditResult nodeEditResult)
        {
            // Unsubscribes first, so each subscription serves exactly one result. This also holds
            // when the edit was cancelled or left the node unchanged.
            MessagingCenter.Unsubscribe<NodeEditViewModel, NodeEditResult>(this, "NodeEditResult");

            if (nodeEditResult == null || !nodeEditResult.NodeChanged)
            {
                return;
            }

            var mapContainer = MapContainer;
            if (mapContainer == null)
            {
                return;
            }

            var mapView = mapContainer.MapView;
            if (mapView == null)
            {
                return;
            }

            // Redraws only the edited node, not the whole map, and only when both the fragment and
            // its map view exist.
            mapView.RedrawSpecificElement(true, nodeEditResult.NodeId, true);
        }

        /// <summary>
        /// Validates a point number from PointNumberAlert, stores it as the current number, and
        /// then runs the action chosen by id with the data that came with the alert.
        /// </summary>
        private void PointNumberAlert_Handler(string pointnumber, PointNumberAlertID id, object data)
        {
            if (pointnumber.Length == 0)
            {
                // An empty number reopens the same alert with an empty-number message and an empty
                // field. The same id and data are kept, so the action can still finish later.
                new PointNumberAlert(this, GetString(Resource.String.string_notification), GetString(Resource.String.string_emtpty_pointnumber), PointNumberAlert_Handler, string.Empty, id, data);
                return;
            }
            // reject invalid pointnumber
            if (pointnumber.Length > _intaface.Store.Pointsystem.getdisplaymaxlength())
            {
                // A number longer than the point system's maximum display length reopens the alert
                // and keeps the typed text so it can be shortened. For example, with a maximum of
                // 8, a 9-character number is sent back.
                new PointNumberAlert(this, GetString(Resource.String.string_notification), GetString(Resource.String.string_too_long_pointnumber), PointNumberAlert_Handler, pointnumber, id, data);
                return;
            }

            // accept new pointnumber
            _intaface.Store.Pointsystem.Currentnumber = pointnumber;

            // Currentnumber is already set at this point, so every store action below uses the
            // accepted number. Ids without a case only update Currentnumber.
            switch (id)
            {
                case PointNumberAlertID.FreeNode:
                    // For a free-node save, the data must be SolvarixSaveEventArgs. Any other data
                    // is logged as a failure and nothing is saved.
                    SolvarixSaveEventArgs solvarixSaveEventArgs = data as SolvarixSaveEventArgs;
                    if (solvarixSaveEventArgs != null)
                    {
                        MapContainer?.OnSaveFreeNode(solvarixSaveEventArgs);
                        return;
                    }
                    _diagnostics.CommonDiagnostics(nameof(PointNumberAlert_Handler), "FreeNode casting exception", DiagnosticsLevel.Failure);
                    break;
                case PointNumberAlertID.GNSS:
                    _intaface.ReactGNSSButton();
                    break;
                case PointNumberAlertID.PointNumberWarning_OnFinishEnterData:
                    UpdatePointNumberFields();
                    break;
                case PointNumberAlertID.EnterData:
                    _intaface.StoreEnterData(data, 2);
                    break;
                case PointNumberAlertID.Bilateration:
                    _intaface.StoreBilateration(data);
                    break;
                case PointNumberAlertID.Extend:
                    _intaface.StoreExtend(data);
                    break;
                case PointNumberAlertID.ChainAndOffset:
                    _intaface.StoreChainAndOffset(data);
                    break;
                case PointNumberAlertID.PointNumberWarning_OnFinishSettings:
                case PointNumberAlertID.SinglePointNumberEdit:
                    UpdatePointNumberFields();
                    break;
                case PointNumberAlertID.Construction:
                    _intaface.StoreConstruction(data);
                    break;
            }
        }

        public void NotImplementedToast()
        {
            _toastManager.ShowToastShort(GetString(Resource.String.string_notimplmented), ToastType.Info);
        }

        /// <summary>
        /// Returns early if _intaface or its Store is null. The Store reports three flags for the
        /// graphic (historic, allowed, pipecase), which together with four localized group captions
        /// choose the table names.
        /// </summary>
        public void ChooseGISforAdd(int gfxindex)
        {
            if (_intaface == null)
            {
                return;
            }
            if (_intaface.Store == null)
            {
                return;
            }
            _intaface.Store.FindListTypeOfCurrentGraphic(gfxindex, out bool historic, out bool allowed, out bool pipecase);
            var availableGISgroups = new List<string>(4);
            availableGISgroups.Add(GetString(Resource.String.string_historic_gis));
            availableGISgroups.Add(GetString(Resource.String.string_types_case));
            availableGISgroups.Add(GetString(Resource.String.string_general));
            availableGISgroups.Add(GetString(Resource.String.string_types_allowed));

            List<string> templates = _intaface.GisMain.GIS_GetTableNames(availableGISgroups, historic, allowed, pipecase);
            var count = templates.Count;
            // With no template, a warning toast is shown; with exactly one, it is attached
            // straight away without asking the user.
            if (count == 0)
            {
                _toastManager.ShowToastShort("No GIS Template found", ToastType.Warning);
                return;
            }
            if (count == 1)
            {
                AddGIStoExistingGraphic(templates[0], gfxindex);
                return;
            }
            // With several templates, the choice is made in a RadioBox tagged GIS_controller and
            // carrying gfxindex, so the selected table is handled through that signal.
            new RadioBox(this, "GIS type", templates, GeneralSignalPlus.GIS_controller, gfxindex);
        }
        
        /// <summary>
        /// Combines the display rotation with the pixel size to find the device's natural
        /// orientation. Unrotated and taller than wide, or turned 90/270 and wider than tall, means
        /// a portrait-natural device, so landscape equals sideways; otherwise the result is
        /// inverted. For example, a phone at Rotation90 with 1920x1080 is sideways and wide, so the
        /// result is true. A square screen gives true at 0/180 and false at 90/270.
        /// </summary>
        private bool IsInLandscape()
        {
            var rotation = this.WindowManager.DefaultDisplay.Rotation;
            DisplayMetrics metrics = new DisplayMetrics();
            this.WindowManager.DefaultDisplay.GetMetrics(metrics);
            bool sideways = rotation == SurfaceOrientation.Rotation90 || rotation == SurfaceOrientation.Rotation270;
            if (((rotation == SurfaceOrientation.Rotation0 || rotation == SurfaceOrientation.Rotation180) && metrics.HeightPixels > metrics.WidthPixels)
                || (sideways && metrics.WidthPixels > metrics.HeightPixels))
            {
                return sideways;
            }
            return !sideways;
        }

        /// <summary>
        /// Looked up by the MAPVIEW tag on every access. It is null when no fragment has that tag
        /// or the fragment is not a MapViewFragment.
        /// </summary>
        private MapViewFragment MapContainer
        {
            get { return SupportFragmentManager.FindFragmentByTag(MAPVIEW) as MapViewFragment; }
        }

        /// <summary>
        /// Write-only; the value is dropped when the map fragment is absent.
        /// </summary>
        public bool StartShowMapViewAgain
        {
            set
            {
                if (MapContainer != null)
                {
                    MapContainer.StartShowMapViewAgain = value;
                }
            }
        }

        /// <summary>
        /// Reads -1 when the map fragment is absent, and a value written then is lost.
        /// </summary>
        public int ShowNodesInMap
        {
            get
            {
                return MapContainer != null ? MapContainer.ShowNodesInMap : -1;
            }
            set
            {
                if (MapContainer != null)
                {
                    MapContainer.ShowNodesInMap = value;
                }
            }
        }

        /// <summary>
        /// Write-only; setting it makes the fragment render or hide the GIS labels at once, rather
        /// than storing a flag.
        /// </summary>
        public bool ShowCommentsInMap
        {
            set
            {
                if (MapContainer != null)
                {
                    MapContainer.RenderGISLabels(value);
                }
            }
        }

        /// <summary>
        /// -1 stands for no map fragment, in the same way as ShowNodesInMap.
        /// </summary>
        public int CurrentZoomLevel => MapContainer != null ? MapContainer.CurrentZoomLevel : -1;

        public bool SmoothZoom
        {
            set
            {
                if (MapContainer != null)
                {
                    MapContainer.SmoothZoom = value;
                }
            }
        }
    }
}
