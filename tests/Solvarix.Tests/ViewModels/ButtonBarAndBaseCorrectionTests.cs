using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Brimeto.Solvarix.Application.ViewModels.ButtonBarConfigurationPage;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection.Result;
using Brimeto.Solvarix.Core.Base.ButtonBar;
using Brimeto.Solvarix.Core.Base.Interfaces;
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
    /// view models, with the engine joined as the app joins it.
    /// </summary>
    [Collection("DependencyManager")]
    public class ButtonBarAndBaseCorrectionTests : IDisposable
    {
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

        /// <summary>
        /// Makes the receiver the user picked: one answering the radios, streams and channel
        /// frequencies a base receiver reports (the driver part 018 stands in the app).
        /// </summary>
        public sealed class BaseReceiverFactory : IGnssDeviceFactory
        {
            public IGNSSUnit GetGnssUnit(ISolvarix solvarix, gpsmanufacturer gnssManufacturer, GpsModel gnssModel, BrimetoPrecisionSDKparams brimetoPrecisionSdKparams)
            {
                return DispatchProxy.Create<IGNSSUnit, BaseReceiver>();
            }
        }

        public class BaseReceiver : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                switch (targetMethod.Name)
                {
                    case "get_RadioTypeList":
                        return new List<radiotype> { radiotype.Internal, radiotype.tdl_450 };
                    case "get_StreamTypeList":
                        return new List<streamtype> { streamtype.rtcm3, streamtype.cmrplus };
                    case "GetAllRadioFrequencies":
                        args[0] = 1;
                        args[1] = 3;
                        return new List<string> { "", "430.000", "440.500", "450.125" };
                }
                var t = targetMethod.ReturnType;
                return t.IsValueType && t != typeof(void) ? Activator.CreateInstance(t) : null;
            }
        }

        [Fact]
        public void ButtonBarConfiguration_N2_HiddenButtonsStayHiddenAfterOk()
        {
            _host = new EngineHost(() =>
            {
                HostCalls.Register(typeof(IVersionInfo));
                DependencyManager.Add<IButtonBarFactory, CaptionedButtonBarFactory>();
            });
            var vm = new ButtonBarConfigurationViewModel();
            Assert.Equal(new[] { M_buttonbarfunc.mbf_GNSSController, M_buttonbarfunc.mbf_SurveyNewPoint, M_buttonbarfunc.mbf_StakeOutSetButton, M_buttonbarfunc.mbf_Listen },
                vm.ButtonBarViewModelList.Select(b => b.This.MButtonBarFunction));
            Assert.All(vm.ButtonBarViewModelList, b => Assert.True(b.Visibility));

            vm.ButtonBarViewModelList[3].ToggleVisibilityCommand.Execute(null);
            // The new-point button carries the collect bar as its sub-buttons.
            var snap = vm.ButtonBarViewModelList[1].ChildElements.Single(c => c.This.MButtonBarFunction == M_buttonbarfunc.m_Edit_Snap);
            snap.ToggleVisibilityCommand.Execute(null);
            vm.OkCommand.Execute(null);

            var reopened = new ButtonBarConfigurationViewModel();
            Assert.Equal(new[] { true, true, true, false }, reopened.ButtonBarViewModelList.Select(b => b.Visibility));
            Assert.False(reopened.ButtonBarViewModelList[1].ChildElements.Single(c => c.This.MButtonBarFunction == M_buttonbarfunc.m_Edit_Snap).Visibility);
            Assert.Equal(1, HostCalls.Count("PopPage"));

            // Shown again, the button goes back to its own place on the bar.
            reopened.ButtonBarViewModelList[3].ToggleVisibilityCommand.Execute(null);
            reopened.CancelCommand.Execute(null);
            Assert.False(new ButtonBarConfigurationViewModel().ButtonBarViewModelList[3].Visibility);
            reopened.OkCommand.Execute(null);
            Assert.True(new ButtonBarConfigurationViewModel().ButtonBarViewModelList[3].Visibility);
        }

        [Fact]
        public async Task BaseCorrections_L4_ListsTheReceiversRadiosAndReturnsTheChoice()
        {
            _host = new EngineHost(() => DependencyManager.Add<IGnssDeviceFactory, BaseReceiverFactory>(InjectionType.SINGLETON), ownDeviceFactory: true);
            Assert.True(_host.S.SetGNSSdevice(gpsmanufacturer.demo, default(GpsModel), default(TrotterGnssAntenna), "", new comparams(), new BrimetoPrecisionSDKparams(), 0));
            GnssBaseCorrectionResult result = null;
            var vm = new GnssBaseCorrectionViewModel();
            MessagingCenter.Subscribe<GnssBaseCorrectionViewModel, GnssBaseCorrectionResult>(this, "GnssBaseCorrectionResult", (s, r) => result = r);
            try
            {
                // As the dialog: the stored base settings first, then the refresh.
                vm.SetStoredValues(radiotype.tdl_450, 2, streamtype.cmrplus);
                await vm.RefreshPage();

                Assert.Equal(new[] { "Internal", "TDL 450" }, vm.AvailableRadioViewModelList.Select(r => r.Name));
                Assert.Equal(new[] { 1, 2, 3 }, vm.AvailableChannelViewModelList.Select(c => c.ChannelNumber));
                Assert.Equal("440.500", vm.AvailableChannelViewModelList[1].Frequency);
                Assert.Equal(radiotype.tdl_450, vm.SelectedRadioViewModel.RadioType);
                Assert.Equal(2, vm.SelectedChannelViewModel.ChannelNumber);
                Assert.Equal(streamtype.cmrplus, vm.SelectedStreamViewModel.StreamType);

                vm.SelectedChannelViewModel = vm.AvailableChannelViewModelList[2];
                vm.OkCommand.Execute(null);
                Assert.Equal(radiotype.tdl_450, result.RadioType);
                Assert.Equal(3, result.ChannelNumber);
                Assert.Equal(streamtype.cmrplus, result.StreamType);

                vm.CancelCommand.Execute(null);
                Assert.Null(result);
            }
            finally
            {
                MessagingCenter.Unsubscribe<GnssBaseCorrectionViewModel, GnssBaseCorrectionResult>(this, "GnssBaseCorrectionResult");
            }
        }

        [Fact]
        public async Task BaseCorrections_WithoutAReceiverOrStoredValuesTheFirstEntriesOrNothingIsChosen()
        {
            _host = new EngineHost();
            var vm = new GnssBaseCorrectionViewModel();
            await vm.RefreshPage();
            Assert.Empty(vm.AvailableRadioViewModelList);
            Assert.Null(vm.SelectedRadioViewModel);
            Assert.Null(vm.SelectedChannelViewModel);

            _host.Dispose();
            _host = new EngineHost(() => DependencyManager.Add<IGnssDeviceFactory, BaseReceiverFactory>(InjectionType.SINGLETON), ownDeviceFactory: true);
            _host.S.SetGNSSdevice(gpsmanufacturer.demo, default(GpsModel), default(TrotterGnssAntenna), "", new comparams(), new BrimetoPrecisionSDKparams(), 0);
            vm = new GnssBaseCorrectionViewModel();
            // A stored radio the receiver lacks is not chosen.
            vm.SetStoredValues(radiotype.T900_linkup, -1, streamtype.none);
            await vm.RefreshPage();
            Assert.Equal(radiotype.Internal, vm.SelectedRadioViewModel.RadioType);
            Assert.Equal(1, vm.SelectedChannelViewModel.ChannelNumber);
            Assert.Equal(streamtype.rtcm3, vm.SelectedStreamViewModel.StreamType);
        }
    }
}
