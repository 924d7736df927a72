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
            /// Builds the dialog content for both the embedded and the standalone form. Any
            /// exception is only logged, so the root view is returned even when the setup stops
            /// partway.
            /// </summary>
            private View OnCreateViewShared(bool isEmbedded)
            {
                InitializeViews();
                ca = isEmbedded;
                cb = true;
                OkState = OkState.Unknown;
                df = false;

                try
                {
                    // The session CRS is in use once the store holds at least one node.
                    SetSessionCrs(cjt.Store.NodeCount > 0);

                    // When setup fails, the failure is logged, setup is retried once, and the
                    // result of the retry is logged. Loading carries on either way.
                    if (!Brimeto.Solvarix.CoordinateSystem.TGLConfig.SetupEnvironment())
                    {
                        cjp.CommonDiagnostics(bd, "TGLConfig.SetupEnvironment() failed");
                        var setupResult = TGLConfig.SetupEnvironment();
                        cjp.CommonDiagnostics(bd, "TGLConfig.SetupEnvironment() " + setupResult);
                    }

                    ec.Checked = Model.Instance.ApplicationManager.crsOnStartup; 
                    bq.Checked = false;   

                    // change the system progress bar color based on theme
                    try
                    {
                        br.ProgressDrawable.SetColorFilter(ColorHelper.GetColor(hostActivity, Resource.Color.solvarix___60_neutral___n_6), PorterDuff.Mode.SrcIn);
                    }
                    catch (Exception ex)
                    {
                        cjp.CommonDiagnostics(ex, "CoordinateSystemTGLDialog Failed, Try to change progress bar.");
                    }

                    cn = new List<GroupSetupItem>();
                    cm = new GroupSetupAdapter(hostActivity, cn, Resource.Layout.coordinatesystem_groupsetuprow);
                    cl.Adapter = cm;

                    cd = new List<SystemIdentity>();
                    ce = new List<SystemIdentity>();
                    cf = new List<ZoneIdentity>();

                    cg = new  List<DatumIdentity>();//list of system type datums
                    ch = new List<GeoidIdentity>();//list of system type geoids

                    LoadCoordinateSystemData();

                    if (CsdManagement.csmGetListOfZoneGroups(cj) == csmErrorCode.CSM_S_SUCCESS)
                    {
                        cd.AddRange(cj.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(s => new SystemIdentity(s)));
                        // The list is sorted before the current system is appended, so a current
                        // system not returned by the library sits at the end, outside the name
                        // order.
                        cd = cd.OrderBy(s => s.Name).ToList();

                        if(!IsSessionCrs)
                        {
                            // Systems are matched by Identity, while datums and geoids below are
                            // matched by Name.
                            if(cd.FindIndex(x => x.Identity==bw.Identity) == -1)
                            {
                                cd.Add(new SystemIdentity(bw.Name, bw.Identity));
                            }
                        }

                        ce = RemoveIncompatibleSystems(cd);
                    }

                    if (CsdManagement.csmGetListOfDatums(cj) == csmErrorCode.CSM_S_SUCCESS)
                    {
                        cg.AddRange(cj.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(s => new DatumIdentity(s)));

                        if(!IsSessionCrs)
                        {
                            if( cg.FindIndex(x => x.Name == by.Name) == -1)
                            {
                                cg.Add(new DatumIdentity(by.Name, by.SystemId,by.Type)); 
                            }
                        }
                    }

                    // The placeholder for no geoid is added before the library geoids, so it is
                    // always the first entry, even when the geoid query fails.
                    ch.Add(new GeoidIdentity(",,,"));//for none geoid
                    if (CsdManagement.csmGetListOfGeoids(cj) == csmErrorCode.CSM_S_SUCCESS)
                    {
                        ch.AddRange(cj.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(s => new GeoidIdentity(s)));


                        if (!IsSessionCrs)
                        {
                            if (ch.FindIndex(x => x.Name == bz.Name) == -1)
                            {
                                ch.Add(new GeoidIdentity(bz.Name, bz.SystemId));
                            }
                        }
                    }

                    // The location-filtered list is offered only when it has at least two entries.
                    // Otherwise the full list is shown and show-all is forced on, which happens
                    // before its CheckedChange handler is attached.
                    if (bq.Checked == false && ce.Count > 1)
                    {
                        bs = new ArrayAdapter<SystemIdentity>(cju.Context, Resource.Layout.myspinneritem, ce);
                    }
                    else
                    {
                        bq.Checked = true;
                        bs = new ArrayAdapter<SystemIdentity>(cju.Context, Resource.Layout.myspinneritem, cd);
                    }

                    bu = new ArrayAdapter<DatumIdentity>(cju.Context, Resource.Layout.myspinneritem, cg);
                    bv = new ArrayAdapter<GeoidIdentity>(cju.Context, Resource.Layout.myspinneritem, ch);

                    bs.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    bm.Adapter = bs;
                    bu.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    bo.Adapter = bu;
                    bv.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    bp.Adapter = bv;

                    if (IsSessionCrs)
                    {
                        var selectedDatum = new UserDefinedCrsParameter();

                        // The user-defined system file is read only while cp is still empty, so
                        // text loaded earlier is reused.
                        if (cp == string.Empty)
                        {
                            if (bx.IsUserDefinedCoordSystemZone())
                            {
                                string saveFile = TGLUtils.GetCorrectJxlFileName(bx.JxlFilename);

                                if (File.Exists(saveFile))
                                {
                                    using (StreamReader sr = new StreamReader(new FileStream(saveFile, FileMode.Open, FileAccess.Read, FileShare.Read), Encoding.UTF8))
                                    {
                                        cp = sr.ReadToEnd();
                                    }
                                }
                                else
                                {
                                    // A missing file sets cs and warns the user. The datum and
                                    // geoid selections then fall back to an empty
                                    // UserDefinedCrsParameter.
                                    cs = true;
                                    ShowcustomToast(SolvarixApplication.CurrentActivity.GetString(Resource.String.solvarix_00186_geodetic_params_save_to_crs_failed_toast));
                                }
                            }
                        }

                        if (cp != string.Empty)
                        {
                            cjp.CommonDiagnostics("ParseJXL start");
                            TGLUtils.ParseJXLGeoidAndDatum(cp, ref selectedDatum);
                            cjp.CommonDiagnostics("ParseJXL done");
                        }

                        // The geoid and datum selections are applied before the system spinner is
                        // set up, and the false argument is passed on both calls.
                        UpdateGeoidSpinnerSelection(selectedDatum.GeoidName, false);
                        UpdateDatumSpinnerSelection(selectedDatum.DatumName, selectedDatum.DatumType, false);
                    }

                    UpdateSystemSpinnerAdapter(bw);
                    UpdateSystemSpinnerSelection(bw, bx);

                    //  Get infor for selected system.
                    var systemIdentity = GetSelectedSystemIdentity(out bool ignoreEvents);
                    // When no system is selected, the datum controls are treated as non-local.
                    bool localCoor = false;
                    if(systemIdentity != null)
                    {
                        localCoor =  systemIdentity.DatumType() == DatumType.LOCAL;
                    }

                    UpdateDatumControlAndParameterListView(by, localCoor);
                    UpdateGeoidControl(bz);
                    EnableControls(true);

                    // Handlers are attached only after the adapters and initial selections are in
                    // place, so the setup above never fires them. This includes forcing the
                    // show-all box to checked.
                    bm.ItemSelected +=  OnSystemsSelected;
                    bn.ItemSelected +=  OnZoneSelected;
                    bo.ItemSelected +=  OnDatumSelected;
                    bp.ItemSelected +=  OnGeoidSelected;
                    bq.CheckedChange +=  ShowAllChecked;

                    dv.ButtonFunction = M_buttonbarfunc.bbfCancel;
                    dv.Click +=  Button_Click;
                    dw.ButtonFunction = M_buttonbarfunc.bbfOk;
                    dw.Click +=  Button_Click;
                    dx.ButtonFunction = M_buttonbarfunc.closecrsdialog;
                    dx.Click +=  Button_Click;
                    dy.ButtonFunction = M_buttonbarfunc.closecrsdialog;
                    dy.Click +=  Button_Click;
                    dz.ButtonFunction = M_buttonbarfunc.closecrsdialog;
                    dz.Click +=  Button_Click;

                    el.Visibility = ViewStates.Invisible;
                    ej.Visibility = ViewStates.Invisible;

                    // In the standalone dialog these two views are removed from the layout, not
                    // just hidden.
                    if (!ca)
                    {
                        ea.Visibility = ViewStates.Gone;
                        eb.Visibility = ViewStates.Gone;
                    }

                    SetContentVisibility(ViewStates.Visible);

                    if(isEmbedded == false)
                    {
                        int dialogWidth = Resources.DisplayMetrics.WidthPixels;
                        // The dialog takes the full screen width and 80% of its height. For
                        // example, a 2000-pixel-high screen gives a height of 1600 pixels.
                        int dialogHeight = (int)(Resources.DisplayMetrics.HeightPixels * (0.8));
                        Dialog.Window.SetLayout(dialogWidth , dialogHeight);      
                    }                                  
                }
                catch( Exception ex)
                {
                    cjp.CommonDiagnostics(ex, "CoordinateSystemTGLDialog Failed. Try to create UI.");
                }                                               
                return cju;
            }


            /// <summary>
            /// Notify SolvarixModel
            /// </summary>
            /// <param name="message">message</param>
            private void ShowcustomToast(string message)
            {
                bh.SendSolvarixNotification(message, ToastType.Default);
            }


            /// <summary>
            /// Event listener for show all checked.
            /// </summary>
            /// <param name="sender">sender.</param>
            /// <param name="evn">Events.</param>
            private void ShowAllChecked(object sender, CompoundButton.CheckedChangeEventArgs evn)
            {
                UpdateSystemListview();
            }


            /// <summary>
            /// Update system listview.
            /// </summary>
            private void UpdateSystemListview()
            {
                if (bq.Checked == false)
                {
                    // An empty filtered list is rebuilt once. It can still be empty when the
                    // filter has no location, no CRS filter or no systems, because
                    // RemoveIncompatibleSystems returns an empty list in those cases.
                    if (ce.Count == 0)
                    {
                        ce = RemoveIncompatibleSystems(cd);
                    }

                    if (ce.Count != 0)
                    {
                        bs = new ArrayAdapter<SystemIdentity>(cju.Context, Resource.Layout.myspinneritem, ce);
                    }
                    else                     
                    {
                        cjt.SendNotification(SolvarixApplication.CurrentActivity.GetString(Resource.String.solvarix_cmu_labsession_noFilesFound_message), ToastType.Error); 
                        // Setting Checked here runs ShowAllChecked while this call is still
                        // active, and that nested call installs the full list. The assignment
                        // below then reuses whatever adapter bs holds at that point.
                        bq.Checked = true;
                    }
                }
                else
                {
                    bs = new ArrayAdapter<SystemIdentity>(cju.Context, Resource.Layout.myspinneritem, cd);
                }                                

                bm.Adapter = bs;  
                // The system spinner adapter is refreshed for bw after every list switch.
                UpdateSystemSpinnerAdapter(bw);        

            }


            /// <summary>
            /// Use the CRSFilter class to filter for Zones based on the current latitude and longitude of the gps stream.
            /// </summary>
            /// <param name="systemIdentities">Systems to filter.</param>
            private List<SystemIdentity> RemoveIncompatibleSystems(List<SystemIdentity> systemIdentities)
            {
                List< SystemIdentity> filteredSystemIdentities = new List<SystemIdentity>();

                try
                {
                    // Returns an empty list when the CRS filter, the input or the GeoIP position
                    // is missing, and also when anything below throws.
                    if (dt != null && systemIdentities != null && Model.Instance.ApplicationManager.GeoIP != null)
                    {
                        var mappedCRSsForZoneIdentities = systemIdentities;

                        var currentCrsList = dt.FilterCRSForId(Model.Instance.ApplicationManager.GeoIP.latitude, Model.Instance.ApplicationManager.GeoIP.longitude);
                                              
                        if (bw != null)
                        {
                            // The current system is put first when its SystemId is not among the
                            // ids found for the position.
                            if (dt.IsCRSInList(currentCrsList, bw.SystemId) == false)
                            {
                                filteredSystemIdentities.Add(bw);
                            }                           
                        }

                        if (ci != null)
                        {
                           
                            if (ci.Count > 0)
                            {
                                // Adds a single "My Systems" entry when ci has items. The Contains
                                // check relies on how SystemIdentity defines equality.
                                SystemIdentity OldCRSIdentity = new SystemIdentity("My Systems", TGLUtils.UserCoordSystemStartId);
                                if (filteredSystemIdentities.Contains(OldCRSIdentity) == false)
                                {
                                    filteredSystemIdentities.Add(OldCRSIdentity);
                                }
                            }
                        }
                        // Keeps each input system whose SystemId matches an id for the position by
                        // ordinal comparison. The output follows the input order, and a repeated
                        // id in currentCrsList adds the same system more than once. Systems added
                        // above can appear again here.
                        filteredSystemIdentities.AddRange(mappedCRSsForZoneIdentities
                            .SelectMany(sysID => currentCrsList, (sysID, crsID) => new { systemIdentity = sysID, crsId = crsID })
                            .Where(joined => joined.systemIdentity.SystemId.Equals(joined.crsId, StringComparison.Ordinal))
                            .Select(match => match.systemIdentity)
                            );
                    }                   
                }
                catch (Exception ex)
                {
                    cjp.CommonDiagnostics(ex, "CoordinateSystemTGLDialog " + SolvarixApplication.CurrentActivity.GetString(Resource.String.solvarix___cannot_find_gkpar));
                }
                return filteredSystemIdentities;
            }


        }
}
