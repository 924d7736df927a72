/*
 * Builds and wires up the coordinate system dialog view: it fetches the zone groups, datums and
 * geoids from the CsdManagement wrapper, binds each list to a spinner, restores the current
 * selection and attaches the event handlers and buttons. OnCreateViewShared runs all of this
 * inside one try block, so a failure partway through is logged and the view is still returned with
 * whatever was already set up. The show-all checkbox chooses between every system and only those
 * RemoveIncompatibleSystems keeps for the device's GeoIP position, and UpdateSystemListview
 * switches between the two when the box changes. Spinner and button handlers are attached only
 * after the initial selections are made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.CsdManagementWrapper;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class CoordinateSystemTglDialog : InSphereDialogFragment
        {
            /// <summary>
            /// Shared by embedded and standalone use. It resets the OK state and the cancel and OK
            /// flags first. isEmbedded decides whether the radio and switch layouts are hidden and
            /// whether the dialog window is resized at the end.
            /// </summary>
            private View OnCreateViewShared(bool isEmbedded)
            {
                FindViews();
                _isEmbedded = isEmbedded;
                _isCancellable = true;
                OkState = OkState.Unknown;
                _okPressed = false;

                try
                {
                    // Passes true when the store holds at least one node.
                    SetSessionCrs(_solvarix.Store.NodeCount > 0);

                    if (!Brimeto.Solvarix.CoordinateSystem.TGLConfig.SetupEnvironment())
                    {
                        // On failure, setup is tried a second time and the result of that retry is
                        // logged.
                        _diagnostics.CommonDiagnostics(DebugTag, "TGLConfig.SetupEnvironment() failed");
                        var setupResult = TGLConfig.SetupEnvironment();
                        _diagnostics.CommonDiagnostics(DebugTag, "TGLConfig.SetupEnvironment() " + setupResult);
                    }

                    _bboxSwitch.Checked = Model.Instance.ApplicationManager.crsOnStartup; 
                    // The show-all box starts unchecked so the filtered system list is tried first
                    // (see the adapter choice below).
                    _bboxControl.Checked = false;   

                    // change the system progress bar color based on theme
                    try
                    {
                        _progressBarCRS.ProgressDrawable.SetColorFilter(ColorHelper.GetColor(HostActivity, Resource.Color.solvarix___60_neutral___n_6), PorterDuff.Mode.SrcIn);
                    }
                    catch (Exception ex)
                    {
                        // A failure to tint the progress bar is only logged and setup continues.
                        _diagnostics.CommonDiagnostics(ex, "CoordinateSystemTGLDialog Failed, Try to change progress bar.");
                    }

                    _listViewGroupItems = new List<GroupSetupItem>();
                    // The adapter is given the list that was just created, so rows are added to
                    // that list later rather than to a new one.
                    _groupAdapter = new GroupSetupAdapter(HostActivity, _listViewGroupItems, Resource.Layout.coordinatesystem_groupsetuprow);
                    _listView.Adapter = _groupAdapter;

                    _systems = new List<SystemIdentity>();
                    _filteredGeoidSystems = new List<SystemIdentity>();
                    _zones = new List<ZoneIdentity>();

                    _datums = new  List<DatumIdentity>();//list of system type datums
                    _geoids = new List<GeoidIdentity>();//list of system type geoids

                    PopulateZones();

                    // _systemList is reused as the output buffer for all three list queries. Its
                    // stringList is split on STRING_SEPARATOR with empty entries dropped, and each
                    // entry is parsed by the identity constructor. If a query fails, that list
                    // stays empty.
                    if (CsdManagement.csmGetListOfZoneGroups(_systemList) == csmErrorCode.CSM_S_SUCCESS)
                    {
                        _systems.AddRange(_systemList.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(s => new SystemIdentity(s)));
                        // Sorting happens before the current selection is appended, so an appended
                        // selection sits at the end and out of alphabetical order.
                        _systems = _systems.OrderBy(s => s.Name).ToList();

                        if(!IsSessionCrs)
                        {
                            // Systems are matched by Identity, while datums and geoids below are
                            // matched by Name.
                            if(_systems.FindIndex(x => x.Identity==_selectedSystem.Identity) == -1)
                            {
                                _systems.Add(new SystemIdentity(_selectedSystem.Name, _selectedSystem.Identity));
                            }
                        }

                        // The filtered list is built from the full list, including any appended
                        // selection.
                        _filteredGeoidSystems = RemoveIncompatibleSystems(_systems);
                    }

                    if (CsdManagement.csmGetListOfDatums(_systemList) == csmErrorCode.CSM_S_SUCCESS)
                    {
                        _datums.AddRange(_systemList.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(s => new DatumIdentity(s)));

                        if(!IsSessionCrs)
                        {
                            if( _datums.FindIndex(x => x.Name == _selectedDatum.Name) == -1)
                            {
                                _datums.Add(new DatumIdentity(_selectedDatum.Name, _selectedDatum.SystemId,_selectedDatum.Type)); 
                            }
                        }
                    }

                    // The ",,," entry is added first and stands for no geoid, so the geoid list
                    // has at least one row even if the query fails.
                    _geoids.Add(new GeoidIdentity(",,,"));//for none geoid
                    if (CsdManagement.csmGetListOfGeoids(_systemList) == csmErrorCode.CSM_S_SUCCESS)
                    {
                        _geoids.AddRange(_systemList.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(s => new GeoidIdentity(s)));


                        if (!IsSessionCrs)
                        {
                            if (_geoids.FindIndex(x => x.Name == _selectedGeoid.Name) == -1)
                            {
                                _geoids.Add(new GeoidIdentity(_selectedGeoid.Name, _selectedGeoid.SystemId));
                            }
                        }
                    }

                    // The filtered list is used only when it has more than one entry. For example,
                    // if filtering leaves just the selected system (count 1), the full list is
                    // shown and the show-all box is checked. This happens before CheckedChange is
                    // subscribed, so ShowAllChecked does not run here.
                    if (_bboxControl.Checked == false && _filteredGeoidSystems.Count > 1)
                    {
                        _systemAdapter = new ArrayAdapter<SystemIdentity>(_view.Context, Resource.Layout.myspinneritem, _filteredGeoidSystems);
                    }
                    else
                    {
                        _bboxControl.Checked = true;
                        _systemAdapter = new ArrayAdapter<SystemIdentity>(_view.Context, Resource.Layout.myspinneritem, _systems);
                    }

                    _datumAdapter = new ArrayAdapter<DatumIdentity>(_view.Context, Resource.Layout.myspinneritem, _datums);
                    _geoidAdapter = new ArrayAdapter<GeoidIdentity>(_view.Context, Resource.Layout.myspinneritem, _geoids);

                    // The closed spinner uses myspinneritem, while the opened dropdown rows use
                    // the platform's simple dropdown layout.
                    _systemAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    _systemSpinner.Adapter = _systemAdapter;
                    _datumAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    _datumSpinner.Adapter = _datumAdapter;
                    _geoidAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    _geoidSpinner.Adapter = _geoidAdapter;

                    if (IsSessionCrs)
                    {
                        var selectedDatum = new UserDefinedCrsParameter();

                        // JXL text is loaded from disk only when none is held yet and only for a
                        // user-defined zone. A missing file sets _jxlIsNotFound and sends a
                        // notification.
                        if (_currentJxlString == string.Empty)
                        {
                            if (_selectedZone.IsUserDefinedCoordSystemZone())
                            {
                                string saveFile = TGLUtils.GetCorrectJxlFileName(_selectedZone.JxlFilename);

                                if (File.Exists(saveFile))
                                {
                                    using (StreamReader sr = new StreamReader(new FileStream(saveFile, FileMode.Open, FileAccess.Read, FileShare.Read), Encoding.UTF8))
                                    {
                                        _currentJxlString = sr.ReadToEnd();
                                    }
                                }
                                else
                                {
                                    _jxlIsNotFound = true;
                                    ShowcustomToast(SolvarixApplication.CurrentActivity.GetString(Resource.String.solvarix_00186_geodetic_params_save_to_crs_failed_toast));
                                }
                            }
                        }

                        if (_currentJxlString != string.Empty)
                        {
                            _diagnostics.CommonDiagnostics("ParseJXL start");
                            // Fills the geoid and datum fields of selectedDatum from the JXL. When
                            // there is no JXL text, the spinners are filled from a freshly
                            // constructed parameter instead.
                            TGLUtils.ParseJXLGeoidAndDatum(_currentJxlString, ref selectedDatum);
                            _diagnostics.CommonDiagnostics("ParseJXL done");
                        }

                        FillGeoidSpinner(selectedDatum.GeoidName, false);
                        FillDatumSpinner(selectedDatum.DatumName, selectedDatum.DatumType, false);
                    }

                    // The system is selected before the zone, because the zone call is given the
                    // selected system.
                    SetItemInSpinnerSystem(_selectedSystem);
                    SetItemInSpinnerZone(_selectedSystem, _selectedZone);

                    //  Get infor for selected system.
                    var systemIdentity = LoadCoordinateSystemFromSelection(out bool ignoreEvents);
                    // Coordinates count as local only when the loaded system's datum type is
                    // cdtUnknown. A null system leaves this false.
                    bool localCoor = false;
                    if(systemIdentity != null)
                    {
                        localCoor =  systemIdentity.DatumType() == csmDatumTypes.cdtUnknown;
                    }

                    UpdateDatumControlAndParameterListView(_selectedDatum, localCoor);
                    SetItemInSpinnerGeoid(_selectedGeoid);
                    EnableControls(true);

                    // Handlers are attached only after all spinners have been filled and given
                    // their initial selections.
                    _systemSpinner.ItemSelected +=  SystemPicker_OnItemSelected;
                    _zoneSpinner.ItemSelected +=  ZonePicker_OnItemSelected;
                    _datumSpinner.ItemSelected +=  DatumPicker_OnItemSelected;
                    _geoidSpinner.ItemSelected +=  (sender, e) => OnGeoidSelected();
                    _bboxControl.CheckedChange +=  ShowAllChecked;

                    // The three extra buttons all use M_help as their function. All five buttons
                    // share the single Button_Click handler.
                    _cancelButton.ButtonFunction = M_buttonbarfunc.CoordChooserCancel;
                    _cancelButton.Click +=  Button_Click;
                    _okButton.ButtonFunction = M_buttonbarfunc.CoordChooserOk;
                    _okButton.Click +=  Button_Click;
                    _changeFoldersButton.ButtonFunction = M_buttonbarfunc.M_help;
                    _changeFoldersButton.Click +=  Button_Click;
                    _downloadMissingFilesButton.ButtonFunction = M_buttonbarfunc.M_help;
                    _downloadMissingFilesButton.Click +=  Button_Click;
                    _cancelDownloadButton.ButtonFunction = M_buttonbarfunc.M_help;
                    _cancelDownloadButton.Click +=  Button_Click;

                    // The download progress bar and the bottom area start out hidden.
                    _fileDownloadProgressBar.Visibility = ViewStates.Invisible;
                    _haluBottom.Visibility = ViewStates.Invisible;

                    if (!_isEmbedded)
                    {
                        _radioLayout.Visibility = ViewStates.Gone;
                        _switchLayout.Visibility = ViewStates.Gone;
                    }

                    SetContentVisibility(ViewStates.Visible);

                    if(isEmbedded == false)
                    {
                        // A standalone dialog takes the full screen width and 80% of the height.
                        // For example, a 2000 px tall screen gives a 1600 px tall dialog.
                        int dialogWidth = Resources.DisplayMetrics.WidthPixels;
                        int dialogHeight = (int)(Resources.DisplayMetrics.HeightPixels * (0.8));
                        Dialog.Window.SetLayout(dialogWidth , dialogHeight);      
                    }                                  
                }
                catch( Exception ex)
                {
                    // Any exception is logged, and the partly built view is still returned below.
                    _diagnostics.CommonDiagnostics(ex, "CoordinateSystemTGLDialog Failed. Try to create UI.");
                }                                               
                return _view;
            }


            /// <summary>
            /// Notify SolvarixModel
            /// </summary>
            /// <param name="message">message</param>
            private void ShowcustomToast(string message)
            {
                // Forwards the message to the notification manager as a default-type toast.
                _notificationManager.SendSolvarixNotification(message, ToastType.Default);
            }


            /// <summary>
            /// Event listener for show all checked.
            /// </summary>
            /// <param name="sender">sender.</param>
            /// <param name="evn">Events.</param>
            private void ShowAllChecked(object sender, CompoundButton.CheckedChangeEventArgs evn)
            {
                // Every change of the show-all box rebuilds the system spinner's adapter.
                UpdateSystemListview();
            }


            /// <summary>
            /// Update system listview.
            /// </summary>
            private void UpdateSystemListview()
            {
                // In filtered mode, an empty filtered list is recomputed once. If it is still
                // empty, an error notification is sent and the box is checked. Because the handler
                // is subscribed by then, checking the box re-enters this method in show-all mode,
                // which sets _systemAdapter to all systems before the outer call continues below.
                if (_bboxControl.Checked == false)
                {
                    if (_filteredGeoidSystems.Count == 0)
                    {
                        _filteredGeoidSystems = RemoveIncompatibleSystems(_systems);
                    }

                    if (_filteredGeoidSystems.Count != 0)
                    {
                        _systemAdapter = new ArrayAdapter<SystemIdentity>(_view.Context, Resource.Layout.myspinneritem, _filteredGeoidSystems);
                    }
                    else                     
                    {
                        _solvarix.SendNotification(SolvarixApplication.CurrentActivity.GetString(Resource.String.solvarix_cmu_labsession_noFilesFound_message), ToastType.Error); 
                        _bboxControl.Checked = true;
                    }
                }
                else
                {
                    _systemAdapter = new ArrayAdapter<SystemIdentity>(_view.Context, Resource.Layout.myspinneritem, _systems);
                }                                

                _systemSpinner.Adapter = _systemAdapter;  
                // Reselects the current system in the new adapter, since replacing the adapter
                // loses the previous position.
                SetItemInSpinnerSystem(_selectedSystem);        

            }


            /// <summary>
            /// Use the CRSFilter class to filter for Zones based on the current latitude and longitude of the gps stream.
            /// </summary>
            /// <param name="systemIdentities">Systems to filter.</param>
            private List<SystemIdentity> RemoveIncompatibleSystems(List<SystemIdentity> systemIdentities)
            {
                // Returns an empty list when the filter, the input or GeoIP is null. On an
                // exception, it returns whatever had been added before the exception.
                List< SystemIdentity> filteredSystemIdentities = new List<SystemIdentity>();

                try
                {
                    if (_crsFilter != null && systemIdentities != null && Model.Instance.ApplicationManager.GeoIP != null)
                    {
                        var mappedCRSsForZoneIdentities = systemIdentities;

                        var currentCrsList = _crsFilter.FilterCRSForId(Model.Instance.ApplicationManager.GeoIP.latitude, Model.Instance.ApplicationManager.GeoIP.longitude);
                                              
                        if (_selectedSystem != null)
                        {
                            // The selected system is added first only when the location's CRS list
                            // does not contain it, so it stays selectable outside the area. When
                            // the list does contain it, the join below adds it.
                            if (_crsFilter.IsCRSInList(currentCrsList, _selectedSystem.SystemId) == false)
                            {
                                filteredSystemIdentities.Add(_selectedSystem);
                            }                           
                        }

                        if (_filteredTestZones != null)
                        {
                           
                            // A "My Systems" entry with the user system start id is added when
                            // _filteredTestZones has entries.
                            if (_filteredTestZones.Count > 0)
                            {
                                SystemIdentity OldCRSIdentity = new SystemIdentity("My Systems", TGLUtils.UserCoordSystemStartId);
                                if (filteredSystemIdentities.Contains(OldCRSIdentity) == false)
                                {
                                    filteredSystemIdentities.Add(OldCRSIdentity);
                                }
                            }
                        }
                        // Pairs every input system with every CRS id and keeps the pairs whose
                        // SystemId matches ordinally, in input order. For example, inputs A and B
                        // with ids ["B","C"] give [B]. If an id occurs twice in the CRS list, the
                        // matching system is added twice.
                        filteredSystemIdentities.AddRange(mappedCRSsForZoneIdentities
                            .SelectMany(sysID => currentCrsList, (sysID, crsID) => new { systemIdentity = sysID, crsId = crsID })
                            .Where(joined => joined.systemIdentity.SystemId.Equals(joined.crsId, StringComparison.Ordinal))
                            .Select(match => match.systemIdentity)
                            );
                    }                   
                }
                catch (Exception ex)
                {
                    // The exception is logged together with a resource message, and the list built
                    // so far is returned.
                    _diagnostics.CommonDiagnostics(ex, "CoordinateSystemTGLDialog " + SolvarixApplication.CurrentActivity.GetString(Resource.String.solvarix___cannot_find_gkpar));
                }
                return filteredSystemIdentities;
            }


        }
}
