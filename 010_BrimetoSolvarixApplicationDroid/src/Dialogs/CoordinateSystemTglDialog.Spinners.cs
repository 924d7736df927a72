/*
 * Starts coordinate-system loading when the dialog resumes and keeps its spinners in step with a
 * chosen system, zone, datum and geoid. If files are missing, OnResume starts the CRS task at once
 * and records those files as required. Otherwise it arms a timer whose handler starts the task
 * once the dialog or its embedded view becomes visible. Each SetItemInSpinner helper selects the
 * requested item by name or identity and falls back to the first entry. The zone helper also
 * rebuilds the zone list and its adapter before selecting.
 */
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

            // With missing files the task is started right away instead of waiting for visibility,
            // and the missing names replace the required-file list before the values are stored.
            if ((_missingFiles != null) && (_missingFiles.Count > 0)) {

                // A task that is already running is not started a second time.
                if (getCRSTask == null) {

                    StartCrsTask(true);

                }



                OkState = OkState.Unknown;

                _requiredFileNames.Clear();

                _requiredFileNames.AddRange(_missingFiles);

                StoreValues();

            } else {

                // With no missing files the task start is deferred to the update timer, which
                // waits until the view is shown.
                OkState = OkState.Unknown;

                StartUpdateTimer();

            }



            // The OK flag is cleared on every resume, so a press from before the dialog was paused
            // does not carry over.
            _okPressed = false;

            UpdateOptionalViews();

        }



        public sealed override void ReferenceStrings() {

        }



        private void StartUpdateTimer() {

            // The timer is disabled before the handler is attached and enabled only afterwards, so
            // no tick fires while the subscription is being set up.
            _progressTimer.Enabled = false;

            _progressTimer.Elapsed += OnUpdateTimerElapsed;

            _progressTimer.Enabled = true;

        }



        private void OnUpdateTimerElapsed(object sender, ElapsedEventArgs e) {

            try {

                // Each tick does nothing until the dialog is visible, or is embedded with a
                // visible view. The first tick that passes then stops the timer and detaches the
                // handler, so the task is started at most once from here.
                if (IsVisible || (_isEmbedded && (_view.Visibility == ViewStates.Visible))) {

                    _progressTimer.Enabled = false;

                    _progressTimer.Elapsed -= OnUpdateTimerElapsed;

                    if (getCRSTask == null) {

                        StartCrsTask(false);

                    }

                }

            } catch { }

        }



        private void SetCrsOnStartupVisibility(ViewStates visibility) {

            try {

                // Visibility is written only when it differs from the current state.
                if (_systemSelectionLayout.Visibility != visibility) {

                    _systemSelectionLayout.Visibility = visibility;

                }

            } catch (Exception exception) {

                _diagnostics.CommonDiagnostics(exception, "CoordinateSystemTGLDialog Failed. SetCRSOnStartupVisibility.", DiagnosticsLevel.Basic);

            }

        }



        private void SetWarningVisibility(bool visible) {

            try {

                // A hidden warning uses Gone rather than Invisible. The no-grid-file layout and
                // the gray progress bar always switch together.
                ViewStates visibility = (visible) ? ViewStates.Visible : ViewStates.Gone;



                _noGridFileLayout.Visibility = visibility;

                _progressBarGray.Visibility = visibility;

            } catch (Exception exception) {

                _diagnostics.CommonDiagnostics(exception, "CoordinateSystemTGLDialog Failed. SetWarningVisibility.", DiagnosticsLevel.Basic);

            }

        }



        /// <summary>

        /// Sets the item in spinner system.

        /// </summary>

        /// <param name="system">The system.</param>

        private void SetItemInSpinnerSystem(SystemIdentity system = null) {

            if (_systemSpinner == null) {

                return;

            }



            int count = ((AdapterView)_systemSpinner).Count;



            if ((system != null) && !string.IsNullOrWhiteSpace(system.Name)) {

                // The index is searched in _systems when the bbox box is checked, otherwise in
                // _filteredGeoidSystems.
                int index = (_bboxControl.Checked) ? _systems.FindIndex(item => item.Name.Equals(system.Name)) : _filteredGeoidSystems.FindIndex(item => item.Name.Equals(system.Name));



                // The index must also be below the spinner's item count. For example, a match at
                // index 5 with only 3 items falls through to selecting item 0.
                if ((index > -1) && (index < count)) {

                    ((AdapterView)_systemSpinner).SetSelection(index);



                    return;

                }

            }



            // On an empty spinner both the selection and _selectedSystem are left as they were.
            if (count <= 0) {

                return;

            }



            ((AdapterView)_systemSpinner).SetSelection(0);

            // Only this fallback path updates _selectedSystem; a matched selection returns without
            // touching it.
            _selectedSystem = ObjectTypeHelper.Cast<SystemIdentity>(((AdapterView)_systemSpinner).SelectedItem);

        }



        /// <summary>

        /// Sets the item in spinner zone.

        /// </summary>

        /// <param name="system">The system.</param>

        /// <param name="zone">The zone.</param>

        private void SetItemInSpinnerZone(SystemIdentity system, ZoneIdentity zone = null) {

            // The list is cleared first, so any early return leaves the zone list empty.
            _zones.Clear();



            if (((system == null) || string.IsNullOrWhiteSpace(system.Name)) || (_zoneSpinner == null)) {

                return;

            }



            if (_isUserSystem) {

                _zones.AddRange(_filteredTestZones);

            } else {

                // The zone names arrive as one string and are split on the separator, with empty
                // entries dropped. On an error code no zones are added.
                if (CsdManagement.csmGetListOfZones(system.Name, _systemList) == csmErrorCode.NoError) {

                    _zones.AddRange(_systemList.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(zoneName => (ZoneIdentity)zoneName));

                }

            }



            if (zone != null) {

                // The requested zone is appended when the list is empty and the zone has an
                // identity. It is also appended when a non-user system's list lacks it by
                // identity, or when a user system's list lacks a user-defined zone.
                if (((_zones.Count == 0) && !string.IsNullOrEmpty(zone.Identity)) || (!_isUserSystem && (_zones.Count > 0) && (_zones.Find(item => item.Identity == zone.Identity) == null))

                    || (_isUserSystem && (_zones.Count > 0) && (zone.IsUserDefinedCoordSystemZone()) && (_zones.Find(item => item.Identity == zone.Identity) == null))) {

                    _zones.Add(new ZoneIdentity(zone.Identity));

                }

            }



            // A new adapter is built over _zones on every call, so the spinner reflects the
            // rebuilt list.
            _zoneAdapter = new ArrayAdapter<ZoneIdentity>(_view.Context, 2131427621, _zones);

            ((ArrayAdapter)_zoneAdapter).SetDropDownViewResource(17367049);

            ((AdapterView<ISpinnerAdapter>)_zoneSpinner).Adapter = _zoneAdapter;

            if ((zone != null) && !string.IsNullOrWhiteSpace(zone.Name)) {

                // Matching is by Name first; the Identity lookup is used only for user-defined
                // zones.
                int index = _zones.FindIndex(item => item.Name.Equals(zone.Name));

                if (index < 0) {

                    if (zone.IsUserDefinedCoordSystemZone()) {

                        index = _zones.FindIndex(item => item.Identity.Equals(zone.Identity));

                    }

                }



                if (index > -1 && index < ((AdapterView)_zoneSpinner).Count) {

                    ((AdapterView)_zoneSpinner).SetSelection(index);



                    return;

                }

            }



            if (((AdapterView)_zoneSpinner).Count > 0) {

                ((AdapterView)_zoneSpinner).SetSelection(0);

            }

        }



        /// <summary>

        /// Sets the item in spinner datum.

        /// </summary>

        /// <param name="datum">The datum.</param>

        /// <param name="enabled">Whether the datum spinner is enabled.</param>

        private void SetItemInSpinnerDatum(DatumIdentity datum, bool enabled) {

            if (((_datumSpinner == null) || (datum == null)) || string.IsNullOrWhiteSpace(datum.Name)) {

                return;

            }



            // The datum is matched by Identity, even though the guard above checks its Name.
            int index = _datums.FindIndex(item => item.Identity.Equals(datum.Identity));



            // On a match the spinner's enabled state follows the argument; the fallback below
            // always enables it.
            if (index > -1) {

                ((AdapterView)_datumSpinner).SetSelection(index);

                ((AdapterView)_datumSpinner).Enabled = enabled;



                return;

            }



            // With no datums the spinner is left unchanged.
            if (_datums.Count > 0) {

                ((AdapterView)_datumSpinner).SetSelection(0);

                ((AdapterView)_datumSpinner).Enabled = true;

            }

        }



        /// <summary>

        /// Sets the item in spinner geoid.

        /// </summary>

        /// <param name="geoid">The geoid.</param>

        private void SetItemInSpinnerGeoid(GeoidIdentity geoid) {

            if ((_geoidSpinner == null)) {

                return;

            }



            if ((geoid != null) && !string.IsNullOrWhiteSpace(geoid.Name)) {

                // The geoid is matched by Name and must lie within the spinner's item count.
                int index = _geoids.FindIndex(item => geoid.Name.Equals(item.Name));

                if ((index > -1) && (index < ((AdapterView)_geoidSpinner).Count)) {

                    ((AdapterView)_geoidSpinner).SetSelection(index);



                    return;

                }

            }



            if (((AdapterView)_geoidSpinner).Count > 0) {

                ((AdapterView)_geoidSpinner).SetSelection(0);

                // _selectedGeoid is filled from the first item only when it is still null, so an
                // existing choice is kept.
                if (_selectedGeoid is null) {

                    _selectedGeoid = ObjectTypeHelper.Cast<GeoidIdentity>(((AdapterView)_geoidSpinner).SelectedItem);

                }

            }

        }

    }

}
