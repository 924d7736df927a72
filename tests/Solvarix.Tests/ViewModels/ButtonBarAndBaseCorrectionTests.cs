/*
 * Drives two view models through an engine host built per test: the button bar configuration view
 * model and the base corrections view model. The button bar view model keeps its visibility
 * choices only when Ok is executed, and a fresh instance reads them back. The base corrections
 * view model fills its radio, channel and stream lists from the chosen receiver, selects the
 * stored values where it can, and posts its choice through MessagingCenter. Each test assigns
 * _host itself, and Dispose releases only the last one assigned, so a test that starts a second
 * host must dispose the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.Application.ViewModels.ButtonBarConfigurationPage;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection.Result;
using Brimeto.Solvarix.Core.Base.ButtonBar;
using Brimeto.Solvarix.Core.Base.Interfaces;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Driver.Licensing;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Xamarin.Forms;
using Xunit;

namespace Solvarix.Tests.ViewModels
{
    /// <summary>
    /// The button bar configuration page (N2) and the base corrections dialog (L4) through their
    /// view models, with the engine (and for L4 the receiver drivers) joined as the app joins them.
    /// </summary>
    [Collection("DependencyManager")]
    public class ButtonBarAndBaseCorrectionTests : IDisposable
    {
        /// <summary>
        /// Assigned by each test rather than by a constructor, because the registrations passed to
        /// EngineHost differ per test; it stays null if a test fails before creating it, which the
        /// null-conditional in Dispose allows for.
        /// </summary>
        private EngineHost _host;

        public void Dispose() => _host?.Dispose();

        /// <summary>
        /// The Android part of the factory gives each button its caption from the app's strings;
        /// here the caption is the function's name.
        /// </summary>
        public sealed class CaptionedButtonBarFactory : ButtonBarFactory
        {
            public CaptionedButtonBarFactory(ISolvarix solvarix, IVersionInfo versionInfo) : base(solvarix, versionInfo)
            {
            }

            public override string GetStringId(M_buttonbarfunc buttonBarFunction) => buttonBarFunction.ToString();
        }

        [Fact]
        public void ButtonBarConfiguration_N2_HiddenButtonsStayHiddenAfterOk()
        {
            // The callback adds this test's own registrations: IVersionInfo goes through
            // HostCalls, and IButtonBarFactory resolves to the captioned factory so the view model
            // can build its buttons.
            _host = new EngineHost(() =>
            {
                HostCalls.Register(typeof(IVersionInfo));
                DependencyManager.Add<IButtonBarFactory, CaptionedButtonBarFactory>();
            });
            var vm = new ButtonBarConfigurationViewModel();
            // The starting bar has these five functions in this order, all visible; index 1 is the
            // new-point button and index 3 the Listen button used below.
            Assert.Equal(new[] { M_buttonbarfunc.mbf_GNSSController, M_buttonbarfunc.mbf_SurveyNewPoint, M_buttonbarfunc.S_STAKEOUT, M_buttonbarfunc.mbf_Listen, M_buttonbarfunc.mbf_QueryFeatures },
                vm.ButtonBarViewModelList.Select(b => b.This.MButtonBarFunction));
            Assert.All(vm.ButtonBarViewModelList, b => Assert.True(b.Visibility));

            // Hides the Listen button; the toggle at the snap sub-button then hides a child of
            // another button, so both levels are checked.
            vm.ButtonBarViewModelList[3].ToggleVisibilityCommand.Execute(null);
            // The new-point button carries the collect bar as its sub-buttons.
            var snap = vm.ButtonBarViewModelList[1].ChildElements.Single(c => c.This.MButtonBarFunction == M_buttonbarfunc.M_SNAP);
            snap.ToggleVisibilityCommand.Execute(null);
            // Ok stores the visibilities and pops the page, which is why a new instance sees the
            // change and PopPage is counted once.
            vm.OkCommand.Execute(null);

            var reopened = new ButtonBarConfigurationViewModel();
            // The new instance reads the stored state: position 3 hidden, the other four visible,
            // and the snap sub-button under the new-point button still hidden.
            Assert.Equal(new[] { true, true, true, false, true }, reopened.ButtonBarViewModelList.Select(b => b.Visibility));
            Assert.False(reopened.ButtonBarViewModelList[1].ChildElements.Single(c => c.This.MButtonBarFunction == M_buttonbarfunc.M_SNAP).Visibility);
            // At this point only Ok has popped the page.
            Assert.Equal(1, HostCalls.Count("PopPage"));

            // Shown again, the button goes back to its own place on the bar.
            reopened.ButtonBarViewModelList[3].ToggleVisibilityCommand.Execute(null);
            // Cancel does not store the pending toggle, so a new instance still reads position 3
            // as hidden.
            reopened.CancelCommand.Execute(null);
            Assert.False(new ButtonBarConfigurationViewModel().ButtonBarViewModelList[3].Visibility);
            // Ok on the same instance after Cancel still stores the toggle made before it, so
            // Cancel leaves the view model's own state as it was and only skips storing.
            reopened.OkCommand.Execute(null);
            Assert.True(new ButtonBarConfigurationViewModel().ButtonBarViewModelList[3].Visibility);
        }

        /// <summary>
        /// The version check of the button bar upgrade (the app's IVersionInfo): a missing part counts as 0.
        /// </summary>
        [Fact]
        public void ButtonBarUpgrade_VersionsOfDifferentLengthsCompare()
        {
            // Both constructor arguments are null; CompareVersions uses neither here.
            var versionInfo = new Brimeto.Solvarix.Application.Droid.Implementations.VersionInfo_Android(null, null);
            Assert.Equal(-1, versionInfo.CompareVersions("11.4.0", "11.4.0.2106"));
            Assert.Equal(1, versionInfo.CompareVersions("11.4.0.2106.1", "11.4.0.2106"));
            Assert.Equal(0, versionInfo.CompareVersions("11.4.0.0", "11.4.0"));
        }

        /// <summary>
        /// The engine with the receiver drivers of 018 as SolvarixApplication registers them, an
        /// R-series receiver chosen over Bluetooth (the SDK stand-in answers for it).
        /// </summary>
        private void StartWithReceiver()
        {
            // Makes sure an Android application context exists before the drivers and licensing
            // below are created; a new Application is made only when Context is null, and the
            // value is discarded.
            _ = global::Android.App.Application.Context ?? new global::Android.App.Application();
            _host = new EngineHost(() =>
            {
                // Adds the device factory, licensing as a singleton, and the host-side interfaces
                // routed through HostCalls.
                DependencyManager.Add<IGnssDeviceFactory, GnssDeviceFactory>();
                DependencyManager.Add<IBrimetoLicensingV2, BrimetoLicensingV2_Android>(InjectionType.SINGLETON);
                foreach (var host in new[] { typeof(IAuthenticationHandler), typeof(IGeomagneticField), typeof(IVersionInfo), typeof(IServiceUrlProvider), typeof(ILicensingPreferencesShared), typeof(IProxyInfoProvider) })
                    HostCalls.Register(host);
            }, ownDeviceFactory: true);
            // The test stops here if the receiver cannot be set, so the L4 assertions never run
            // without a selected device.
            Assert.True(_host.S.SetGNSSdevice(gpsmanufacturer.brimeto, GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries, TrotterGnssAntenna.Intern, "", null,
                new BrimetoPrecisionSDKparams { Connection = TrmConnectionType.Bluetooth, BTAdress = "00:11:22:33:44:55" }, 0));
        }

        [Fact]
        public async Task BaseCorrections_L4_ListsTheReceiversRadiosAndReturnsTheChoice()
        {
            StartWithReceiver();
            GnssBaseCorrectionResult result = null;
            var vm = new GnssBaseCorrectionViewModel();
            // Subscribing before Ok lets the handler copy the posted result into the local, which
            // the test reads right after Execute returns.
            MessagingCenter.Subscribe<GnssBaseCorrectionViewModel, GnssBaseCorrectionResult>(this, "GnssBaseCorrectionResult", (s, r) => result = r);
            try
            {
                // As the dialog: the stored base settings first, then the refresh.
                vm.SetStoredValues(radiotype.T900_linkup, 3, streamtype.SiteVision);
                // Refresh reads the receiver's radios, channels and streams and then selects the
                // stored values that appear among them.
                await vm.RefreshPage();

                // Only the receiver's two radios are listed, in this order; the stored T900_linkup
                // is among them and is therefore selected.
                Assert.Equal(new[] { radiotype.T900_solvarix, radiotype.T900_linkup }, vm.AvailableRadioViewModelList.Select(r => r.RadioType));
                // The receiver names no frequencies: its channels are listed without them.
                Assert.Equal(new[] { 1, 2, 3, 4 }, vm.AvailableChannelViewModelList.Select(c => c.ChannelNumber));
                Assert.Equal(3, vm.AvailableStreamViewModelList.Count);
                Assert.Equal(radiotype.T900_linkup, vm.SelectedRadioViewModel.RadioType);
                Assert.Equal(3, vm.SelectedChannelViewModel.ChannelNumber);
                Assert.Equal(streamtype.SiteVision, vm.SelectedStreamViewModel.StreamType);

                // Only the channel changes; radio and stream keep their stored values, as the
                // result shows.
                vm.SelectedChannelViewModel = vm.AvailableChannelViewModelList[0];
                vm.OkCommand.Execute(null);
                Assert.Equal(radiotype.T900_linkup, result.RadioType);
                Assert.Equal(1, result.ChannelNumber);
                Assert.Equal(streamtype.SiteVision, result.StreamType);

                // Cancel posts a null result that overwrites the earlier one, which is what the
                // null check shows.
                vm.CancelCommand.Execute(null);
                Assert.Null(result);
            }
            finally
            {
                // Unsubscribing in finally keeps a failed assertion from leaving the handler bound
                // to this instance when later tests post the same message.
                MessagingCenter.Unsubscribe<GnssBaseCorrectionViewModel, GnssBaseCorrectionResult>(this, "GnssBaseCorrectionResult");
            }
        }

        [Fact]
        public async Task BaseCorrections_WithoutAReceiverOrStoredValuesTheFirstEntriesOrNothingIsChosen()
        {
            // A host with no receiver gives empty lists and no selections after refresh.
            _host = new EngineHost();
            var vm = new GnssBaseCorrectionViewModel();
            await vm.RefreshPage();
            Assert.Empty(vm.AvailableRadioViewModelList);
            Assert.Null(vm.SelectedRadioViewModel);
            Assert.Null(vm.SelectedChannelViewModel);

            // The first host is disposed here because StartWithReceiver replaces _host, and
            // Dispose releases only the last one.
            _host.Dispose();
            StartWithReceiver();
            vm = new GnssBaseCorrectionViewModel();
            // A stored radio the receiver lacks is not chosen.
            vm.SetStoredValues(radiotype.tdl_450, -1, streamtype.none);
            await vm.RefreshPage();
            // tdl_450 is not among the receiver's radios, so the first listed radio is chosen.
            Assert.Equal(radiotype.T900_solvarix, vm.SelectedRadioViewModel.RadioType);
            Assert.Equal(1, vm.SelectedChannelViewModel.ChannelNumber);
            Assert.Equal(vm.AvailableStreamViewModelList[0], vm.SelectedStreamViewModel);
        }
    }
}
