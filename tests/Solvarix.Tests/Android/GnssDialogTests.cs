using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Solvarix.Tests.Storage;
using Solvarix.Tests.ViewModels;
using Xunit;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;
using AppResource = Brimeto.Solvarix.Application.Droid.Resource;

namespace Solvarix.Tests.Android
{
    /// <summary>
    /// 010's GNSS dialogs on a plain activity, the engine and the host's services recording (HostCalls): the
    /// calibration's observation editor, the base picker's antenna height and the verify's accept.
    /// </summary>
    [Collection("DependencyManager")]
    public class GnssDialogTests : IDisposable
    {
        private readonly Application _app;
        private readonly ISolvarix _engine;

        public GnssDialogTests()
        {
            HostCalls.Reset();
            DependencyManager.ResetService();
            DependencyManager.Add<Brimeto.Solvarix.IDiagnostics.IDiagnostics, RecordingDiagnostics>(InjectionType.SINGLETON);
            foreach (var service in new[] { typeof(ISolvarix), typeof(IToastManager), typeof(IGNSSDriverModel), typeof(ICoordinateSystemManager) })
                HostCalls.Register(service);
            _engine = SolvarixModel.Instance.ApplicationManager.iSolvarix;
            SolvarixModel.Instance.ApplicationManager.iSolvarix = DependencyManager.Get<ISolvarix>();
            _app = (Application)Application.Context ?? new Application();
        }

        public void Dispose()
        {
            SolvarixModel.Instance.ApplicationManager.iSolvarix = _engine;
            DependencyManager.ResetService();
            HostCalls.Reset();
        }

        private static global::Android.OS.Looper Looper => global::Android.OS.Looper.MainLooper;

        /// <summary>Shows the dialog on a new host activity and lets the UI loop run once more (a spinner reports its selection then).</summary>
        private T Show<T>(T dialog) where T : AndroidX.Fragment.App.DialogFragment
        {
            AppViewTests.Show(_app, dialog);
            Looper.RunAndWait(() => { });
            return dialog;
        }

        private static void Click(AndroidX.Fragment.App.DialogFragment dialog, int id)
        {
            Looper.RunAndWait(() => dialog.Dialog.FindViewById<SolvarixButton>(id).PerformClick());
            Looper.RunAndWait(() => { });
        }

        [Fact]
        public void ObservationEditor_StoresTheChoiceOnTheObservationShownAfterNext()
        {
            // Two observations of the calibration point: the first used for plan and height, the second for plan.
            var observations = new List<GNSS_obblock> { new GNSS_obblock(new calibobsrec { idtype = 3 }, 0), new GNSS_obblock(new calibobsrec { idtype = 2 }, 1) };
            var dialog = Show(new GNSSObservationDialog(observations, (r, o) => { }));

            // Next shows the second (its spinner turns to plan), where the user picks height only, then OK.
            Click(dialog, AppResource.Id.Obs_Next);
            Looper.RunAndWait(() => dialog.Dialog.FindViewById<Spinner>(AppResource.Id.ObsDimensionSpinner).SetSelection(2));
            Looper.RunAndWait(() => { });
            Click(dialog, AppResource.Id.Obs_OK);

            Assert.Equal(3, observations[0].theob.idtype);
            Assert.Equal(1, observations[1].theob.idtype);
        }

        [Fact]
        public void ObservationEditor_Cancel_ReportsCancel()
        {
            var results = new List<DialogResult>();
            var observations = new List<GNSS_obblock> { new GNSS_obblock(new calibobsrec { idtype = 3 }, 0) };
            var dialog = Show(new GNSSObservationDialog(observations, (r, o) => results.Add(r)));

            Click(dialog, AppResource.Id.Obs_Cancel);

            Assert.Equal(new[] { DialogResult.Cancel }, results);
        }

        [Fact]
        public void BasePickerAntennaHeight_AnEntryThatFailsAfterTheMenuClosed_ShowsTheErrorToast()
        {
            // The antenna offset opens the height keypad and closes the menu.
            var picker = Show(new GnssBasePickerDialog());
            Click(picker, AppResource.Id.btn_SolvarixPickerChoice2);
            var keypadResult = (Action<DialogResult, object>)HostCalls.Last("KeypadDistance")[6];

            // A result that is not a height (a text) fails: the closed menu shows its error toast.
            Looper.RunAndWait(() => keypadResult(DialogResult.OK, "1.50"));
            Assert.Equal(1, HostCalls.Count("ShowToastShort"));
        }

        [Fact]
        public void VerifyAccept_OfAPointFailingBothChecks_SavesWithNoPointChange()
        {
            // Measured 0.30 m and 0.20 m off the target (limits 0.03 m), not defaulting to a new point.
            var verify = Show(new Info_Verify(new StakeoutAcceptEventArgs { h_err = 0.3, v_err = 0.2, OpType = stakeoutoptype.verifysubmit }, false));
            Click(verify, AppResource.Id.btnAccState_OK);

            Assert.Equal(VerifyAcceptMode.DoNotMakeAnyPointChanges, (VerifyAcceptMode)HostCalls.Last("RemotelogStakeoutGPSpoint")[2]);
        }
    }
}
