namespace Brimeto.Solvarix.Application.Droid.Dialogs {

    using System;

    using System.Linq;

    using System.Timers;



    using Android.Views;

    using Android.Widget;



    using Brimeto.CsdManagementWrapper;

    using Brimeto.Solvarix.CoordinateSystem;

    using Brimeto.Solvarix.IDiagnostics.Types;



    public partial class CoordinateSystemTglDialog : InSphereDialogFragment {

        public override void OnResume() {

            base.OnResume();

            if ((dd != null) && (dd.Count > 0)) {

                if (ck == null) {

                    r(true);

                }



                // Resetting OkState before db is reloaded from dd means the OK state is recomputed
                // from the restored values, not the previous ones.
                OkState = OkState.Unknown;

                db.Clear();

                db.AddRange(dd);

                StoreValues();

            } else {

                OkState = OkState.Unknown;

                // With no values in dd, the spinners are filled later by the timer instead of
                // during resume.
                StartUpdateTimer();

            }



            // Cleared before f runs.
            df = false;

            f();

        }



        /// <summary>
        /// Left empty on purpose; this dialog registers no strings of its own.
        /// </summary>
        public sealed override void ReferenceStrings() {

        }



        private void StartUpdateTimer() {

            dp.Enabled = false;

            // Disabling first keeps the timer from firing while the handler is being attached.
            dp.Elapsed += OnUpdateTimerElapsed;

            dp.Enabled = true;

        }



        private void OnUpdateTimerElapsed(object sender, ElapsedEventArgs e) {

            try {

                // The dialog may not be shown yet when the timer fires; it keeps polling until it
                // or cju is visible, then detaches itself so r runs only once.
                if (IsVisible || (ca && (cju.Visibility == ViewStates.Visible))) {

                    dp.Enabled = false;

                    dp.Elapsed -= OnUpdateTimerElapsed;

                    if (ck == null) {

                        r(false);

                    }

                }

            } catch { }

        }



        private void SetCrsOnStartupVisibility(ViewStates visibility) {

            try {

                // The visibility is only assigned when it changes, so a repeated call with the
                // same state leaves the view alone.
                if (ef.Visibility != visibility) {

                    ef.Visibility = visibility;

                }

            } catch (Exception exception) {

                cjp.CommonDiagnostics(exception, "CoordinateSystemTGLDialog Failed. SetCRSOnStartupVisibility.", DiagnosticsLevel.Basic);

            }

        }



        private void SetWarningVisibility(bool visible) {

            try {

                // Hidden warnings use Gone, not Invisible, so they take no layout space.
                ViewStates visibility = (visible) ? ViewStates.Visible : ViewStates.Gone;



                ee.Visibility = visibility;

                ed.Visibility = visibility;

            } catch (Exception exception) {

                cjp.CommonDiagnostics(exception, "CoordinateSystemTGLDialog Failed. SetWarningVisibility.", DiagnosticsLevel.Basic);

            }

        }



        /// <summary>

        /// Sets the item in spinner system.

        /// </summary>

        /// <param name="system">The system.</param>

        private void SetItemInSpinnerSystem(SystemIdentity system = null) {

            if (bm == null) {

                return;

            }



            // The adapter count bounds the index, because cd or ce can hold more entries than the
            // spinner shows.
            int count = ((AdapterView)bm).Count;



            if ((system != null) && !string.IsNullOrWhiteSpace(system.Name)) {

                // bq chooses which list backs the spinner, cd when checked and ce otherwise, so
                // the lookup has to match that choice.
                int index = (bq.Checked) ? cd.FindIndex(item => item.Name.Equals(system.Name)) : ce.FindIndex(item => item.Name.Equals(system.Name));



                if ((index > -1) && (index < count)) {

                    ((AdapterView)bm).SetSelection(index);



                    return;

                }

            }



            if (count <= 0) {

                return;

            }



            ((AdapterView)bm).SetSelection(0);

            // bw is only refreshed on the fallback to the first entry; a match found by name
            // leaves bw unchanged.
            bw = ObjectTypeHelper.Cast<SystemIdentity>(((AdapterView)bm).SelectedItem);

        }



        /// <summary>

        /// Sets the item in spinner zone.

        /// </summary>

        /// <param name="system">The system.</param>

        /// <param name="zone">The zone.</param>

        private void SetItemInSpinnerZone(SystemIdentity system, ZoneIdentity zone = null) {

            // cf is cleared before the guard, so a null system leaves the zone list empty.
            cf.Clear();



            if (((system == null) || string.IsNullOrWhiteSpace(system.Name)) || (bn == null)) {

                return;

            }



            if (j_) {

                cf.AddRange(ci);

            } else {

                if (CsdManagement.csmGetListOfZones(system.Name, cj) == csmErrorCode.NoError) {

                    // Empty entries are dropped, so a trailing separator adds no blank zone.
                    cf.AddRange(cj.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(zoneName => (ZoneIdentity)zoneName));

                }

            }



            if (zone != null) {

                // A requested zone that is not in the list is added so it can still be selected.
                // When j_ is set this applies only to user-defined zones, unless the list is
                // empty.
                if (((cf.Count == 0) && !string.IsNullOrEmpty(zone.Identity)) || (!j_ && (cf.Count > 0) && (cf.Find(item => item.Identity == zone.Identity) == null))

                    || (j_ && (cf.Count > 0) && (zone.IsUserDefinedCoordSystemZone()) && (cf.Find(item => item.Identity == zone.Identity) == null))) {

                    cf.Add(new ZoneIdentity(zone.Identity));

                }

            }



            bt = new ArrayAdapter<ZoneIdentity>(cju.Context, 2131427621, cf);

            ((ArrayAdapter)bt).SetDropDownViewResource(17367049);

            ((AdapterView<ISpinnerAdapter>)bn).Adapter = bt;

            if ((zone != null) && !string.IsNullOrWhiteSpace(zone.Name)) {

                int index = cf.FindIndex(item => item.Name.Equals(zone.Name));

                // If the name finds nothing, a user-defined zone is matched again by Identity,
                // since its added entry may carry a different Name.
                if (index < 0) {

                    if (zone.IsUserDefinedCoordSystemZone()) {

                        index = cf.FindIndex(item => item.Identity.Equals(zone.Identity));

                    }

                }



                if (index > -1 && index < ((AdapterView)bn).Count) {

                    ((AdapterView)bn).SetSelection(index);



                    return;

                }

            }



            if (((AdapterView)bn).Count > 0) {

                ((AdapterView)bn).SetSelection(0);

            }

        }



        /// <summary>

        /// Sets the item in spinner datum.

        /// </summary>

        /// <param name="datum">The datum.</param>

        /// <param name="enabled">Whether the datum spinner is enabled.</param>

        private void SetItemInSpinnerDatum(DatumIdentity datum, bool enabled) {

            if (((bo == null) || (datum == null)) || string.IsNullOrWhiteSpace(datum.Name)) {

                return;

            }



            // The datum is matched by Identity, not by Name as the other spinners are.
            int index = cg.FindIndex(item => item.Identity.Equals(datum.Identity));



            if (index > -1) {

                ((AdapterView)bo).SetSelection(index);

                ((AdapterView)bo).Enabled = enabled;



                return;

            }



            // If the datum is not found, the spinner falls back to the first entry and is always
            // enabled, whatever enabled says.
            if (cg.Count > 0) {

                ((AdapterView)bo).SetSelection(0);

                ((AdapterView)bo).Enabled = true;

            }

        }



        /// <summary>

        /// Sets the item in spinner geoid.

        /// </summary>

        /// <param name="geoid">The geoid.</param>

        private void SetItemInSpinnerGeoid(GeoidIdentity geoid) {

            if ((bp == null)) {

                return;

            }



            if ((geoid != null) && !string.IsNullOrWhiteSpace(geoid.Name)) {

                int index = ch.FindIndex(item => item.Name.Equals(geoid.Name));

                if ((index > -1) && (index < ((AdapterView)bp).Count)) {

                    ((AdapterView)bp).SetSelection(index);



                    return;

                }

            }



            if (((AdapterView)bp).Count > 0) {

                ((AdapterView)bp).SetSelection(0);

                // bz is only set on the fallback when it is still null, so an earlier geoid choice
                // is kept.
                if (bz is null) {

                    bz = ObjectTypeHelper.Cast<GeoidIdentity>(((AdapterView)bp).SelectedItem);

                }

            }

        }

    }

}
