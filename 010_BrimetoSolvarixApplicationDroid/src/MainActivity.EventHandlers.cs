using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Storage.Core.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Application.Droid
{
    /// <summary>
    /// What a GIS graphics query (GISlocateGFXEventArgs.gisquerymode) is for. Info mode sends 1
    /// (read); the edit modes follow, the If_ ones limited to one kind of graphic.
    /// </summary>
    public enum GIS_FindGraphicsMode
    {
        mode_Read_ExistingGIS = 1,
        mode_Edit_ExistingGIS = 2,
        mode_Edit_If_Node = 3,
        mode_Edit_If_Linear = 4,
        mode_Edit_If_Area = 5,
        mode_Edit_AnyDrawn = 6,
    }

    /// <summary>
    /// The handlers OnStart hooks on the engine's dialog, button-bar and signal events, and the
    /// main button bar's lists. Engine events may come from any thread; every handler that touches
    /// a view runs on the main thread.
    /// </summary>
    public partial class MainActivity
    {
        #region Main button bar
        /// <summary>The buttons of the bar as drawn, in order; GnssButton is the one for GNSS.</summary>
        public List<SolvarixButton> MainButtons = new List<SolvarixButton>();

        /// <summary>The frame around each drawn button, by the same index as MainButtons.</summary>
        public List<RelativeLayout> MainButtonContainers = new List<RelativeLayout>();

        /// <summary>First button of the current list shown on the bar.</summary>
        public int MainScrollPos;

        public List<MainButtonContent> MainHome = new List<MainButtonContent>();
        public List<MainButtonContent> MainHome123 = new List<MainButtonContent>();
        public List<MainButtonContent> MainConstrStart = new List<MainButtonContent>();
        public List<MainButtonContent> MainCollect = new List<MainButtonContent>();
        public List<MainButtonContent> MainStakeGNSS = new List<MainButtonContent>();

        /// <summary>The buttons a workflow (MBmodal_*) asks for through MainModalStateEvent.</summary>
        public List<MainButtonContent> MainModal = new List<MainButtonContent>();

        /// <summary>The list CreateMainList last took; _currentMain indexes it.</summary>
        private List<MainButtonContent> _currentMainList;

        /// <summary>
        /// Shows the buttons of the given mode on the bar and keeps the mode as the current one.
        /// </summary>
        public void SetMainButtons(MainButtonMode mode)
        {
            Model.Instance.ApplicationManager.mainButtonMode = mode;

            switch (mode)
            {
                case MainButtonMode.none:
                    SetMainNoMode();
                    break;
                case MainButtonMode.home123:
                    SetMainHome123Mode();
                    break;
                case MainButtonMode.constr_start:
                case MainButtonMode.constr_start123:
                    SetMainConstrStartMode();
                    break;
                case MainButtonMode.featurecollect:
                case MainButtonMode.nodecollect:
                    SetMainCollectMode();
                    break;
                case MainButtonMode.modal_none:
                case MainButtonMode.modal_home:
                case MainButtonMode.modal_collect:
                case MainButtonMode.modal_stakeGPSPoint:
                case MainButtonMode.modal_stakeGPSLine:
                case MainButtonMode.modal_navigateLine:
                case MainButtonMode.modal_selectlines:
                case MainButtonMode.modal_baseConfiguration:
                    SetMainModalMode();
                    break;
                case MainButtonMode.stakeoutGPS:
                    CreateMainList(MainStakeGNSS);
                    MainScrollPos = 0;
                    SetMainButtonImages();
                    break;
                default:
                    CreateMainList(MainHome);
                    MainScrollPos = 0;
                    SetMainButtonImages();
                    break;
            }
        }

        /// <summary>
        /// Draws the current list on the bar from MainScrollPos, at most maxMainButtons buttons;
        /// each button carries its function, latch and caption; a tap goes to MainButton_Click, a long press to MainButton_LongClick.
        /// </summary>
        public void SetMainButtonImages()
        {
            var bar = FindViewById<LinearLayout>(Resource.Id.buttonbar);
            if (bar == null)
                return;

            bar.RemoveAllViews();
            ClearMainButtons();
            if (_currentMainList == null)
                return;

            int maxButtons = Model.Instance.ApplicationManager.maxMainButtons;
            for (int i = MainScrollPos; i < _currentMain.Count && MainButtons.Count < maxButtons; i++)
            {
                var content = _currentMainList[_currentMain[i]];
                // The calibration's GNSS button is the calibration button: its badge counts the observations.
                var button = content.Function == M_buttonbarfunc.GNSS && CollectSubMode == MainButtonCollectSubMode.Calibrate ? new SolvarixCalibrationButton(this) : new SolvarixButton(this);
                button.ButtonFunction = content.Function;
                button.Latched = content.Latched;
                var caption = string.IsNullOrEmpty(content.Text) ? _mainActivityHelper.GetTextFromMButtonType(content.Function) : content.Text;
                button.SetText(caption, TextView.BufferType.Normal);
                button.Click += MainButton_Click;
                button.LongClick += MainButton_LongClick;
                // Each place on the bar has its own id (MainButton_0 to MainButton_11).
                button.Id = MainButtonIds[MainButtons.Count];

                var container = SetMainButtonContainer(button);
                AddMainButtons(button, container);
                bar.AddView(container);
            }
        }

        private static readonly int[] MainButtonIds =
        {
            Resource.Id.MainButton_0, Resource.Id.MainButton_1, Resource.Id.MainButton_2, Resource.Id.MainButton_3,
            Resource.Id.MainButton_4, Resource.Id.MainButton_5, Resource.Id.MainButton_6, Resource.Id.MainButton_7,
            Resource.Id.MainButton_8, Resource.Id.MainButton_9, Resource.Id.MainButton_10, Resource.Id.MainButton_11
        };

        /// <summary>The collect sub-mode the last collect button selected.</summary>
        public MainButtonCollectSubMode CollectSubMode { get; set; }

        public SolvarixButton GnssButton
        {
            get { return MainButtons?.FirstOrDefault(b => b != null && b.ButtonFunction == M_buttonbarfunc.GNSS); }
        }

        /// <summary>Height of the system status bar in pixels, 0 where the platform has none.</summary>
        public int StatusBarHeight()
        {
            int result = 0;
            int resourceId = Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                result = Resources.GetDimensionPixelSize(resourceId);
            }
            return result;
        }
        #endregion

        #region Dialog events
        /// <summary>
        /// A plain message from the engine (messx_SimpleWarning): title, text and an OK button.
        /// Ids 2000 and 2001 are the calibration's backsight confirm and GNSS observation dialogs
        /// (SendShowBacksideConfirmDialog, SendShowGNSSObservationDialog).
        /// </summary>
        private void ShowMessageBoxHandler(object sender, MessageBoxEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (e.Id == 2000)
                    {
                        new BacksideConfirmDialog(e.bool1, e.bool2, (OperationMode)e.intVal1, e.intVal2, e.ReturnCallback).Show(SupportFragmentManager.BeginTransaction(), "BacksideConfirmDialog");
                        return;
                    }
                    if (e.Id == 2001)
                    {
                        new GNSSObservationDialog(e.data as List<GNSS_obblock>, e.ReturnCallback).Show(SupportFragmentManager.BeginTransaction(), "GNSSObservationDialog");
                        return;
                    }
                    var alert = new AlertDialog.Builder(this)
                        .SetTitle(e.Title)
                        .SetMessage(e.Message)
                        .SetPositiveButton(Resources.GetString(Resource.String.str_ok), (EventHandler<DialogClickEventArgs>)((s, ev) =>
                        {
                            e.ReturnCallback?.Invoke(DialogResult.OK, e.data);
                        }));
                    alert.Show();
                }
                catch (Exception ex)
                {
                    _diagnostics.CommonDiagnostics(ex, "");
                }
            });
        }

        /// <summary>
        /// An alert with the engine's button texts; the chosen index goes to the helper's
        /// ChoiceAlert_Handler with the function id and data of the request.
        /// </summary>
        private void ShowChoiceAlert(object sender, MessageBoxEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                new ChoiceAlert(this, e.Title, e.Message, e.Items, _mainActivityHelper.ChoiceAlert_Handler, e.functionID, e.data);
            });
        }

        /// <summary>
        /// The choice dialog; the chosen index goes to the helper's ChoiceDialog_Handler.
        /// </summary>
        private void ShowChoiceDialog(object sender, MessageBoxEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var transaction = SupportFragmentManager.BeginTransaction();
                new ChoiceDialog(e.Title, e.Message, e.Items, _mainActivityHelper.ChoiceDialog_Handler, e.functionID, e.data).Show(transaction, "ChoiceDialog");
            });
        }

        /// <summary>
        /// The choice dialog whose answer goes to the handler the request carries instead of the
        /// helper's.
        /// </summary>
        private void ShowChoiceDialogWithHandler(object sender, MessageBoxEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var transaction = SupportFragmentManager.BeginTransaction();
                new ChoiceDialog(e.Title, e.Message, e.Items, e.Handler, e.functionID, e.data).Show(transaction, "ChoiceDialog");
            });
        }

        /// <summary>
        /// A list to pick one entry from; button and entry go to the helper's SpinnerDialog_Handler.
        /// </summary>
        private void ShowSpinnerDialog(object sender, MessageBoxEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var transaction = SupportFragmentManager.BeginTransaction();
                new SpinnerDialog(e.Title, e.Message, e.Items, _mainActivityHelper.SpinnerDialog_Handler, e.functionID, e.data).Show(transaction, "SpinnerDialog");
            });
        }

        /// <summary>
        /// The engine's input dialogs: Id tells which one (MessageBoxDialogType, the lat/lon keypad
        /// and the measurement mode); the values travel in the generic slots as the engine's
        /// Keypad*/SendShow* methods fill them, and the answer goes to ReturnCallback. Any other id
        /// (the feature text request) opens the text keypad that hands the same args back.
        /// </summary>
        private void ShowDialogHandler(object sender, MessageBoxEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    var transaction = SupportFragmentManager.BeginTransaction();
                    if (e.Id == (int)Brimeto.Solvarix.Storage.Core.Interfaces.MessageBoxDialogType.LatLonvalue)
                    {
                        new keypad_latlon(e.Title, e.Message, (Keypadtype)e.intVal1, e.ReturnCallback).Show(transaction, "keypad_latlon");
                        return;
                    }
                    if (e.Id == (int)Brimeto.Solvarix.Storage.Core.Interfaces.MessageBoxDialogType.MeasurementMode)
                    {
                        new GNSSMeasurementMode(e.Title, e.ReturnCallback).Show(transaction, "GNSSMeasurementMode");
                        return;
                    }

                    switch ((MessageBoxDialogType)e.Id)
                    {
                        case MessageBoxDialogType.ShowCalibrationResultsDialog:
                            new GNSSCalibrationResultsDialog(e.data as List<mainlistitem>, e.intVal1, e.bool1, e.B0, e.ReturnCallback).Show(transaction, "GNSSCalibrationResultsDialog");
                            break;
                        case MessageBoxDialogType.GNSSCalibrationSettingsDialog:
                            var settings = e.data as Brimeto.Solvarix.Core.Base.Workflows.GNSSCalibrationSettings;
                            new GNSSCalibrationSettingsDialog(settings.Scale, settings.IsFixed, settings.CalcLevel, e.ReturnCallback).Show(transaction, "GNSSCalibrationSettingsDialog");
                            break;
                        case MessageBoxDialogType.Distance:
                            new keypad_distance(e.Title, e.Message, (DistUnitType)e.intVal1, e.bool1, e.bool2, e.bool3, e.ReturnCallback, false).Show(transaction, "keypad_distance");
                            break;
                        case MessageBoxDialogType.Distance2:
                            new keypad_distance(e.Title, e.Message, (DistUnitType)e.intVal1, e.bool1, e.bool2, e.bool3, e.ReturnCallback, true).Show(transaction, "keypad_distance");
                            break;
                        case MessageBoxDialogType.Distance3:
                            new keypad_distance(e.Title, e.Message, (DistUnitType)e.intVal1, e.bool1, e.bool2, e.bool3, e.B0, e.ReturnCallbackPlus, true).Show(transaction, "keypad_distance");
                            break;
                        case MessageBoxDialogType.Angle:
                            new keypad_angle(e.Title, e.Message, (angleunittype)e.intVal1, e.bool1, false, false, e.ReturnCallback, false).Show(transaction, "keypad_angle");
                            break;
                        case MessageBoxDialogType.Text:
                            new keypad_text(e.Title, e.Message, e.ReturnCallback).Show(transaction, "keypad_text");
                            break;
                        case MessageBoxDialogType.TextWithHint:
                            new keypad_text(e.Title, e.Hint, e.Message, e.ReturnCallback).Show(transaction, "keypad_text");
                            break;
                        default:
                            new keypad_text(e).Show(transaction, "keypad_text");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    _diagnostics.CommonDiagnostics(ex, "");
                }
            });
        }

        /// <summary>
        /// The engine's progress box: a request that does not close opens the box; the box itself
        /// listens to the same event for its updates and for the close.
        /// </summary>
        private void ShowMessageBoxSlaveHandler(object sender, MessBoxSlaveEventArgs e)
        {
            if (e.Close)
                return;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (SupportFragmentManager.FindFragmentByTag("MessageBoxSlaveDialog") != null)
                    return;

                var transaction = SupportFragmentManager.BeginTransaction();
                new MessageBoxSlaveDialog(e.SubTitle, e.Title, e.percentage).Show(transaction, "MessageBoxSlaveDialog");
            });
        }

        /// <summary>
        /// The connected device cannot do what was asked.
        /// </summary>
        private void ShowNotSupportedMessage(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _toastManager.ShowToastShort(Resources.GetString(Resource.String.DeviceNotSupported), ToastType.Warning);
            });
        }
        #endregion

        #region Button bar events
        /// <summary>
        /// A workflow sets its own buttons: the bar shows the list it sends, the button it names
        /// is latched, and the mode is kept so the workflow's end can restore it.
        /// </summary>
        private void MainModalStateEventHandler(object sender, MainModalEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // The workflow's sub-mode (its end sends DeleteCurrent).
                CollectSubMode = e.submode;
                // A workflow's end (MBmodal_Parent.CloseModal) sends no buttons, only the mode it
                // was entered from: that mode's bar comes back.
                if (e.buts.Count == 0)
                {
                    SetMainButtons(e.restoremode);
                    return;
                }
                MainModal.Clear();
                for (int i = 0; i < e.buts.Count; i++)
                {
                    var content = new MainButtonContent(e.buts[i], e.buts[i] == e.latchme);
                    if (i < e.butText.Count && !string.IsNullOrEmpty(e.butText[i]))
                        content.Text = e.butText[i];
                    MainModal.Add(content);
                }
                // The calibration's commands are its left buttons; the GNSS button stays beside them: a point it
                // stores (logGPSpoint) is the calibration's observation of the reference point (NODE_STORED).
                if (e.submode == MainButtonCollectSubMode.Calibrate)
                    MainModal.Add(new MainButtonContent(M_buttonbarfunc.GNSS, false));

                Model.Instance.ApplicationManager.mainButtonMode = e.settomode;
                SetMainModalMode();
            });
        }

        /// <summary>
        /// Enables or disables the named buttons; with clearfirst every other button takes the
        /// opposite state first.
        /// </summary>
        private void MainModalEnableHandler(object sender, MainModalEnableArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                foreach (var button in MainButtons)
                {
                    if (button == null)
                        continue;

                    if (e.buts.Contains(button.ButtonFunction))
                        button.Enabled = e.enable;
                    else if (e.clearfirst)
                        button.Enabled = !e.enable;
                }
            });
        }

        /// <summary>
        /// The first function in the list must be on the modal bar: it takes the place of the
        /// first of the others (the functions it can stand in for) that is there.
        /// </summary>
        private void MainModalEnsureHandler(object sender, MainModalEnableArgs e)
        {
            if (e.buts.Count < 2)
                return;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                var newFunction = e.buts[0];
                if (MainModal.Any(c => c.Function == newFunction))
                    return;

                for (int i = 0; i < MainModal.Count; i++)
                {
                    if (e.buts.Skip(1).Contains(MainModal[i].Function))
                    {
                        MainModal[i] = new MainButtonContent(newFunction, false);
                        SetMainButtonImages();
                        return;
                    }
                }
            });
        }

        /// <summary>
        /// Latches or releases the button of the given function on the bar.
        /// </summary>
        private void LatchButtonEventHandler(object sender, LatchButtonEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                foreach (var button in MainButtons)
                {
                    if (button != null && button.ButtonFunction == e.ID)
                        button.Latched = e.Latch;
                }
            });
        }

        /// <summary>
        /// The engine changed what the bar's buttons show; they are drawn again.
        /// </summary>
        private void MainButtonUpdate_Event(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(SetMainButtonImages);
        }
        #endregion

        #region GNSS and signal events
        /// <summary>
        /// GNSS was started by the engine: the zoom-to-position button shows GNSS as on.
        /// </summary>
        private void GNSSStartEventHandler(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(CallToSetGNSSOn);
        }

        /// <summary>
        /// A GNSS progress text (a_string) shows on the GNSS button while it is valid (a_bool).
        /// </summary>
        private void GNSSProgressUpdate_Event(object sender, MultiPurposeEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var button = GnssButton;
                if (button == null || !e.a_bool)
                    return;

                button.SetText(e.a_string ?? string.Empty, TextView.BufferType.Normal);
            });
        }

        /// <summary>
        /// The engine's plain signals to the screen.
        /// </summary>
        private void GeneralSignalEventHandler(object sender, GeneralSignalEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                switch (e.Signal)
                {
                    case GeneralSignal.switchtoHome:
                        SetMainButtons(MainButtonMode.home);
                        break;
                    case GeneralSignal.updatebattery:
                        _mainActivityHelper.UpdateBatteryDisplay();
                        break;
                    case GeneralSignal.GPSsuddenOff:
                        CallToSetGNSSOff();
                        break;
                    case GeneralSignal.GPShasPosition:
                        CallToSetGNSSOn();
                        break;
                    case GeneralSignal.MBmodalEventDone:
                        // A workflow ended (the measure tool's back): its inverse result leaves the action bar.
                        if (_IsInverseResultFieldVisible)
                        {
                            _inverseResultView.Visibility = ViewStates.Invisible;
                            _IsInverseResultFieldVisible = false;
                        }
                        break;
                    default:
                        _diagnostics.CommonDiagnostics(diagTag, "GeneralSignal: " + e.Signal.ToString(), DiagnosticsLevel.Information);
                        break;
                }
            });
        }

        /// <summary>
        /// The GIS table a feature's size question (Escode_SetGISnameForDialog) names for the next
        /// Escode_CreateAsk* signal.
        /// </summary>
        private string _escodeDialogGISname;

        /// <summary>
        /// The engine's signals that carry data: the edit steps (move node, split line, replace
        /// section) go on in the edit worker; the map's tap during a move or split ends it; a code
        /// picked in the feature list is added to the strip; a circle or rectangle feature without
        /// its size asks it through the feature worker's keypad; a GIS table chosen for a graphic
        /// gets its record; the rest are noted.
        /// </summary>
        private void GeneralSignalPlusEventHandler(object sender, GeneralSignalPlusEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                switch (e.Signal)
                {
                    case GeneralSignalPlus.MoveNode_Event:
                        _mainActivityHelper.StartMoveNodeFunction(e.data as MoveNodeType);
                        break;
                    case GeneralSignalPlus.SolvarixGetMoveCoordinate:
                    case GeneralSignalPlus.movenodenodeinfo:
                        _mainActivityHelper.HandleFinishMoveNodeFunction((coord)e.data, false);
                        break;
                    case GeneralSignalPlus.id_SPLITLINE:
                        _intaface.EditFunctionWorker.StartSplitLine(e.data as LineSplitType);
                        break;
                    case GeneralSignalPlus.SaveFreeNode:
                    case GeneralSignalPlus.splitlineinfo:
                        _mainActivityHelper.HandleFinishSplitLineFunction((coord)e.data);
                        break;
                    case GeneralSignalPlus.ReplaceSectionStart:
                        _intaface.EditFunctionWorker.FindGFXObjectToEdit(e.data as ReplaceSectionType, e.Signal);
                        break;
                    case GeneralSignalPlus.ReplaceSectionStartToReplaceSectionSearchGFX:
                    case GeneralSignalPlus.GraphicSelectionsForReplaceSection:
                        _intaface.EditFunctionWorker.StartGFXReplace(e.data as ReplaceSectionType);
                        break;
                    case GeneralSignalPlus.ReplaceSectionNoSplit:
                        _intaface.EditFunctionWorker.ReplaceSelectGraphic(e.data as ReplaceSectionType, e.Signal);
                        break;
                    case GeneralSignalPlus.ES_AddCode:
                        AddOneCode((string)e.data);
                        break;
                    case GeneralSignalPlus.Escode_SetGISnameForDialog:
                        _escodeDialogGISname = e.data as string;
                        break;
                    case GeneralSignalPlus.Escode_CreateAskCircle1:
                        _intaface.EscodeWorker.ESCODE_ProcessCircle1(e.data, _escodeDialogGISname);
                        _escodeDialogGISname = null;
                        break;
                    case GeneralSignalPlus.Escode_CreateAskRect2:
                        _intaface.EscodeWorker.ESCODE_ProcessRect2(e.data, _escodeDialogGISname);
                        _escodeDialogGISname = null;
                        break;
                    case GeneralSignalPlus.RequestSnap_Event:
                    case GeneralSignalPlus.SendSnapMode:
                    case GeneralSignalPlus.REQUEST_SNAP_NODE:
                    case GeneralSignalPlus.setSnap:
                    case GeneralSignalPlus.NNZetRequestSnap:
                    case GeneralSignalPlus.RequestSnap:
                    case GeneralSignalPlus.RequestSnaps:
                    case GeneralSignalPlus.SNAPSEARCH_EVENT_LISTEN:
                    case GeneralSignalPlus.SetModeFindDump:
                    case GeneralSignalPlus.SnapModeChangeRequested:
                        // A workflow's node search: the map answers its taps with the workflow's message; a
                        // graphic search (the navigate line's line pick) looks for lines until the next request.
                        if (MapContainer != null && e.data is RequestSnapEventArgs snap)
                        {
                            MapContainer.MessageID = snap.messageID;
                            MapContainer.UseMainSnapFunction = snap.snapMode != snapPointMode.graphics;
                        }
                        break;
                    case GeneralSignalPlus.MeasureResults:
                        ShowInverseResult((Core.Base.Workflows.MeasureDisplay)e.data);
                        break;
                    case GeneralSignalPlus.GIS_controller:
                        // The GIS table chosen for a graphic (ChooseGISforAdd's radio box).
                        if (e.data is RadioBoxResult gisTable)
                            AddGIStoExistingGraphic(gisTable.selstring, gisTable.gfxindex);
                        break;
                    case GeneralSignalPlus.ObservationCount:
                        (GnssButton as SolvarixCalibrationButton)?.SetBadgeCount((int)e.data);
                        break;
                    case GeneralSignalPlus.id_fOCUSMODE_GRAPHIC:
                        // A workflow's line search: the map's taps look for lines until it asks otherwise.
                        if (MapContainer != null && e.data is RequestSnapEventArgs lineSnap)
                            MapContainer.UseMainSnapFunction = lineSnap.snapMode != snapPointMode.line;
                        break;
                    default:
                        _diagnostics.CommonDiagnostics(diagTag, "GeneralSignalPlus: " + e.Signal.ToString(), DiagnosticsLevel.Information);
                        break;
                }
            });
        }

        /// <summary>
        /// The measure tool's result (MBmodal_Measure): distance and bearing between its two points, in the
        /// user's units, in the action bar's inverse result view, which takes the place of the entry views.
        /// </summary>
        private void ShowInverseResult(Core.Base.Workflows.MeasureDisplay result)
        {
            var view = _inverseResultView;
            if (view == null)
                return;
            var units = Model.Instance.UnitManager;
            view.FindViewById<TextView>(Resource.Id.ab_DistanceValue).Text =
                $"{Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(result.distance, units.distanceunit)} {Brimeto.Solvarix.Tools.SolvarixString.getunitsShort(units.distanceunit)}";
            view.FindViewById<TextView>(Resource.Id.ab_BearingValue).Text =
                $"{Brimeto.Solvarix.Tools.SolvarixString.DisplayAngle(Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(result.bearing), units.angleunit)}";
            _mainActivityHelper.CollapseAllActionViews();
            view.Visibility = ViewStates.Visible;
            _IsInverseResultFieldVisible = true;
        }
        #endregion
    }
}
