/*
 * Validates and cleans the point number and point code typed into the action bar before survey
 * results are stored, and adds several unrelated screen helpers to the activity.
 * PNRCodeEventHandler calls PointNumberAndCode first and only then sends the event data to the
 * matching store method on _intaface. StoreCodeval and RestoreCodeval copy the code prompt text
 * into _code and back, and UpdateInitialPNDisplay uses the latter. The remaining methods map
 * fragment IDs to tags, pad the navigation host below the bars, gate drawer items during stakeout,
 * react to numbered model events, and test picked positions against GIS-linked graphics.
 */
namespace Brimeto.Solvarix.Application.Droid
{
    using System;
    using System.Collections.Generic;
    using Android.Content.PM;
    using Android.Widget;
    using AndroidX.Fragment.App;
    using Brimeto.Solvarix.Application.Droid.Activities;
    using Brimeto.Solvarix.Application.Droid.Dialogs;
    using Brimeto.Solvarix.Application.Droid.Fragments;
    using Brimeto.Solvarix.Application.GUI.Droid;
    using Brimeto.Solvarix.Core.Base;
    using Brimeto.Solvarix.Core.Model;
    using Brimeto.Solvarix.Core.Model.Provider;
    using Brimeto.Solvarix.Core.Model.TypesAndEnums;
    using Brimeto.Solvarix.Storage.Core.Types;
    using Brimeto.Solvarix.StringExtension;
    using Brimeto.Solvarix.Tools;
    using Xamarin.Essentials;

    public partial class MainActivity :
        SolvarixActivity, IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>, MapViewFragment.MainActivityCallback,
        DisplayFragment.MainActivityCallback, TolerancesFragment.MainActivityCallback,
        ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// Returns false when the code prompt cannot be found or when a point number alert is
        /// raised. Returns true when no store is requested, when the format is EventOnly, or when
        /// the number passes the empty and length checks. The do/while(false) body returns on its
        /// first pass.
        /// </summary>
        public bool PointNumberAndCode(bool storePoint, PointNumberAlertID source, object data)
        {
            if (_menu == null) return false;
            var actionView = _menu.FindItem(Resource.Id.action_pointcode).ActionView;          
            do
            {
                if (actionView == null) return false;
                var v = actionView.FindViewById<EditText>(Resource.Id.EisPrompt);
                if (v == null) return false;
                // With storePoint false, the call only confirms that the code prompt exists.
                if (!storePoint) return true;
                if (_intaface.Store.Pointsystem.Currentformat == PtnoFormat.EventOnly) return true;
                // pick up a stashed value for re-entry - happens only when use switches off Points on display
                if (_menuItemPNR != null && !_menuItemPNR.IsActionViewExpanded)
                {
                    // The point number editor is read here only while its action view is
                    // collapsed.
                    var pnrText = _menuItemPNR.ActionView?.FindViewById<EditText>(Resource.Id.pointnumber_edittext);
                    if (pnrText == null) return false;
                    var pnr = ((TextView)pnrText).Text;
                    // A null editor text leaves nn empty, so the empty check below raises the
                    // "assign point number" alert.
                    var nn = "";
                    if (pnr != null)
                    {
                        // the alphanumericy needs value
                        if (_intaface.Store.Pointsystem.is_alphanumeric)
                        {
                            // In alphanumeric mode, commas, double quotes, CR and LF are dropped
                            // and everything else is kept, so A,1"2 becomes A12.
                            foreach (char c in pnr)
                            {
                                switch (c)
                                {
                                    case ',':
                                    case '"':
                                    case '\r':
                                    case '\n':
                                        break;
                                    default:
                                        nn += c;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // In numeric mode, only digits and spaces survive, so "12a-3" becomes
                            // "123" and "abc" becomes empty.
                            foreach (char c in pnr)
                            {
                                switch (c)
                                {
                                    case '0':
                                    case '1':
                                    case '2':
                                    case '3':
                                    case '4':
                                    case '5':
                                    case '6':
                                    case '7':
                                    case '8':
                                    case '9':
                                    case ' ':
                                        nn += c;
                                        break;
                                }
                            }

                        }
                    }
                    // The cleaned number and the code text are written back to the point system,
                    // and the checks below read the number from there.
                    _intaface.Store.Pointsystem.Currentnumber = nn;
                    _intaface.Store.Pointsystem.PutCode(((TextView)v).Text);
                }
                // we have a PN if
                if (_intaface.Store.Pointsystem.Currentnumber.Equals(string.Empty))
                {
                    // The alert starts with an empty number and is handed the source and data
                    // along with PointNumberAlert_Handler. Returning false stops the caller from
                    // storing.
                    new PointNumberAlert(this, GetString(Resource.String.PointNumberAlertTitlePointNumberRequiredText),
                        GetString(Resource.String.PointNumberAlertBodyAssignPointNumberText), PointNumberAlert_Handler,
                        string.Empty, source, data);
                    return false;
                }

                // Example: with a display maximum of 8, the 9-character "123456789" raises the
                // too-long alert, prefilled with the current number.
                if (_intaface.Store.Pointsystem.Currentnumber.Length > _intaface.Store.Pointsystem.getdisplaymaxlength())
                {
                    new PointNumberAlert(this, GetString(Resource.String.PointNumberAlertTitlePointNumberRequiredText),
                        GetString(Resource.String.PointNumberAlertBodyNumberTooLongText), PointNumberAlert_Handler,
                        _intaface.Store.Pointsystem.Currentnumber, source, data);
                    return false;
                }
                return true;
            } while (false);
        }
        public string GetPNRval()
        {
            return _intaface.Store.Pointsystem.Currentnumber;
        }
        /// <summary>
        /// Any exception, such as a missing menu, item or view, is swallowed, and _code keeps its
        /// previous value.
        /// </summary>
        private void StoreCodeval()
        {
            try
            {
                var codeText = _menu.FindItem(Resource.Id.action_pointcode).ActionView.FindViewById<EditText>(Resource.Id.EisPrompt);
                _code = ((TextView)codeText).Text;
            } catch (Exception exception)
            {

            }
        }

        private void RestoreCodeval()
        {
            // An empty _code means nothing was saved, so the prompt keeps whatever text it already
            // shows.
            if (_code.Equals(string.Empty)) return;
            try
            {
                var codeText = _menu.FindItem(Resource.Id.action_pointcode).ActionView.FindViewById<EditText>(Resource.Id.EisPrompt);
                ((TextView)codeText).Text = _code;
            }
            catch (Exception exception)
            {
            }
        }

        private void PNRCodeEventHandler(object sender, DataEventArgs dataEventArgs)
        {
            // Storing continues only when validation passes. The event's sender field must hold a
            // PointNumberAlertID, because it is cast both here and below.
            if (!PointNumberAndCode(true, (PointNumberAlertID)dataEventArgs.sender, dataEventArgs.data)) return;

            var e = (PointNumberAlertID)dataEventArgs.sender;
            switch (e)
            {
                case PointNumberAlertID.EnterData:
                    _intaface.StoreEnterData(dataEventArgs.data, 1);
                    break;
                case PointNumberAlertID.Bilateration:
                    _intaface.StoreBilateration(dataEventArgs.data);
                    break;
                case PointNumberAlertID.Extend:
                    _intaface.StoreExtend(dataEventArgs.data);
                    break;
                case PointNumberAlertID.ChainAndOffset:
                    _intaface.StoreChainAndOffset(dataEventArgs.data);
                    break;
                case PointNumberAlertID.Construction:
                    _intaface.StoreConstruction(dataEventArgs.data);
                    break;
                // StoreBlank, and any ID not listed, reaches no store call in this method.
                case PointNumberAlertID.StoreBlank:
                    break;
            }
        }

        /// <summary>
        /// The number fields are refreshed first, and then the saved code is put back into its
        /// prompt.
        /// </summary>
        private void UpdateInitialPNDisplay()
        {
            UpdatePointNumberFields();
            RestoreCodeval();
        }

        /// <summary>
        /// The edit state only selects the alert body text. Every alert from here uses the
        /// Questionable ID with null data and the current number as initial text.
        /// </summary>
        private void PointNumberAlertHelper(EditdataValues value)
        {
            var title = GetString(Resource.String.PointNumberAlertTitlePointNumberRequiredText);
            string message;

            switch (value)
            {
                case EditdataValues.svdPNaddlcode:
                    message = GetString(Resource.String.PointNumberAlertBodyNumberTooLongText);
                    break;
                case EditdataValues.svdAddlcode:
                    message = GetString(Resource.String.PointNumberAlertBodyAssignPointNumberText);
                    break;
                case EditdataValues.svnumblank:
                    message = GetString(Resource.String.PointNumberAlertBodyAssignAdditionalCodeText);
                    break;
                default:
                    message = GetString(Resource.String.PointNumberAlertBodyPointNumberReentryNumberText);
                    break;
            }
            new PointNumberAlert(this, title, message, PointNumberAlert_Handler, _intaface.Store.Pointsystem.Currentnumber, PointNumberAlertID.Questionable, null);
        }

        /// <summary>
        /// Only Inclined mode writes the rover pole height into the config entry. Every mode then
        /// forces a config save, and exceptions go to diagnostics.
        /// </summary>
        private void UpdateAntHgtDisplay(HtDisplayMode HtDisp)
        {
            try
            {
                switch (HtDisp)
                {
                    case HtDisplayMode.Inclined:
                        _gnssDriverModel.RoverPoleHeight.DisplayDistance(out _, Model.Instance.UnitManager.distanceunit);
                        config.UpdateEntry("GPS7_roverpoleht", _gnssDriverModel.RoverPoleHeight);
                        break;
                }
                ModelSerialiser.ForceSaveConfigFile();
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "");
            }
        }

        /// <summary>
        /// IDs not listed map to null, so callers must handle a missing tag.
        /// </summary>
        private string GetTagFromId(FragID fragmentId)
        {
            switch (fragmentId)
            {
                case FragID.mapview: return MAPVIEW;
                case FragID.PointManager: return POINTMANAGER;
                case FragID.GisManager: return GISMANAGER;
                case FragID.LayerManager: return LAYERMANAGER;
                case FragID.ifeature: return IFEATURE;
                case FragID.display: return DISPLAY;
                case FragID.about: return ABOUT;
                case FragID.application: return APPLICATION;
                case FragID.tolerances: return TOLERANCES;
                case FragID.system: return SYSTEM;
                case FragID.general: return GENERAL;
                case FragID.gnss: return GNSS;
                case FragID.inclinometer: return INCLINOMETER;
                default: return null;
            }
        }

        /// <summary>
        /// Property fragments get zero padding. Other fragments are pushed down by the status bar
        /// height plus the action bar height, for example 24 + 56 = 80 px of top padding.
        /// </summary>
        private void StatusAndActionBarPadding(Fragment fragment)
        {
            if (fragment is SolvarixPropertyFragment)
            {
                base.FindViewById<FrameLayout>(Resource.Id.navHostFragment).SetPadding(0, 0, 0, 0);
                return;
            }
            var statusBarHeight = 0;
            const string statusBarResourceName = "status_bar_height";
            const string dimenResourceType = "dimen";
            const string packageName = "android";
            // The status bar height comes from the platform's own dimen resource. If the lookup
            // returns 0, the height stays 0 and only the action bar height is applied.
            var StatusBarResourceId = Resources.GetIdentifier(statusBarResourceName, dimenResourceType, packageName);
            if (StatusBarResourceId > 0)
            {
                statusBarHeight = Resources.GetDimensionPixelSize(StatusBarResourceId);
            }
            var actionBarHeight = ActionBar.Height;
            var view = base.FindViewById<FrameLayout>(Resource.Id.navHostFragment);
            view.SetPadding(0, statusBarHeight + actionBarHeight, 0, 0);
        }
        /// <summary>
        /// Results are forwarded to Xamarin.Essentials so its pending permission requests complete,
        /// and then to the base activity.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Items are refused only while a stakeout toolbox is active with a target set, meaning a
        /// target other than -1. With no modal toolbox, every item is allowed.
        /// </summary>
        private bool NavigationDrawerItemAllowed(FragID id)
        {
            if (id == FragID.mapview) return true;
            // This relies on the FragID order: IDs after gnss up to inclinometer are always
            // allowed.
            if (id > FragID.gnss && id <= FragID.inclinometer) return true;

            var mBmodal = _intaface.MBmodal;
            if (mBmodal == null) return true;
            if (mBmodal.Toolboxtype == toolboxtypes.Stakeout && _intaface.Stakeout.StakeOutTarget != -1) return false;
            return true;
        }

        /// <summary>
        /// Codes are handled by their integer value. Code 6 shows a math error alert, posted to the
        /// main thread because the event may arrive on another thread. Codes 100 and 101 open the
        /// add or alter dialog only when HasBankWithWarning is true, and other codes are ignored.
        /// </summary>
        private void _intaface_ESChange_Event(object sender, MultiPurposeEventArgs e)
        {
            switch (e.an_int)
            {
                case 6:
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        ShowAlertDialog(GetString(Resource.String.MathErrorTitle), GetString(Resource.String.MathErrorBody), true);
                    });
                    break;
                case 100:
                    if (HasBankWithWarning == false)
                    {
                        break;
                    }
                    FragmentTransaction trans = SupportFragmentManager.BeginTransaction();
                    IsInLandscape();
                    new iFeatureAddDialog().Show(trans, "iFeatureAddDialog");
                    break;
                case 101:
                    if (HasBankWithWarning == false) // should never happen             
                    {
                        break;
                    }
                    FragmentTransaction trans2 = SupportFragmentManager.BeginTransaction();
                    new iFeatureAlterDialog().Show(trans2, "iFeatureAlterDialog");
                    break;
            }
        }

        /// <summary>
        /// Returns false for an invalid position, a query mode outside 1..6, or a missing GisMain.
        /// Otherwise it looks for any graphic index that also appears in the GIS list.
        /// </summary>
        private bool ExistsGraphicWithGISUnderPickedPosition(GISlocateGFXEventArgs eventArgs,
            List<int> gisIndexList, List<int> graphicsIndexList)
        {
            if (!eventArgs.c.IsValid()) return false;
            if (eventArgs.gisquerymode < 1 || eventArgs.gisquerymode > 6) return false;
            if (_intaface.GisMain == null) return false;

            foreach (var graphicIndex in graphicsIndexList)
            {
                // BinarySearch needs gisIndexList sorted ascending. For example, with GIS indexes
                // [2,5,9] and graphics [4,9], index 9 is found and the method returns true.
                if (gisIndexList.BinarySearch(graphicIndex) >= 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An invalid position yields an empty list without querying the store.
        /// </summary>
        private List<int> GraphicUnderPickedPosition(GISlocateGFXEventArgs eventArgs)
        {
            return eventArgs.c.IsValid() ? _intaface.Store.GetGraphics(eventArgs.c, eventArgs.RadforScreenPoints) : new List<int>();
        }
    }
}
