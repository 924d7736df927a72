using System.Threading.Tasks;
using Android.Content;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity,
        System.IObserver<Core.Model.Provider.GNSSPositionData>, System.IObserver<Core.Model.Provider.GNSSSatelliteData>,
        MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback,
        TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// BACK on a screen opened from the drawer returns to the map; on the map it goes to the open
        /// workflow first (IMBmodal.HandleBack: close, cancel or ask, e.g. the stakeout's discard
        /// prompt), else it asks whether to save and leave the project (ExitProjectAlert), which
        /// nothing else opens.
        /// </summary>
        public override void OnBackPressed()
        {
            if (_fragmentId != FragID.mapview)
            {
                ShowMapView();
                return;
            }

            if (_intaface.MBmodal != null && _intaface.MBmodal.HandleBack())
                return;

            ExitProjectAlert(GetString(Resource.String.exit), Model.Instance.ApplicationManager.lastfilename);
        }

        /// <summary>
        /// Exit prompt: save (or yes) takes the thumbnail first and saves after it; discard leaves
        /// without saving; cancel stays.
        /// </summary>
        private void OnExitClicked(object sender, DialogClickEventArgs e)
        {
            _diagnostics.CommonDiagnostics(diagTag, $"ExitClicked: {e.Which}", DiagnosticsLevel.Information);
            switch (e.Which)
            {
                case (int)DialogButtonType.Positive:
                    TakeThumbnail();
                    break;
                case (int)DialogButtonType.Neutral:
                    LeaveProject(CloseProject);
                    break;
            }
        }

        /// <summary>
        /// Runs once the map thumbnail is written: the project is saved and combined into its
        /// .pdt and the project list is shown and synchronized. A failed save keeps the screen and offers to exit
        /// anyway, naming the backup the store made.
        /// </summary>
        public void LeaveAfterThumbnail()
        {
            LeaveProject(() =>
            {
                var result = _intaface.Store.SaveAndCombine(Model.Instance.ApplicationManager.lastfilename, SaveSurveyCaller.LeaveAfterThumbnail, true, true);
                if (result.SaveResult)
                {
                    CloseProject();
                    return;
                }

                _diagnostics.CommonDiagnostics(diagTag, "Save on exit failed, backup: " + result.BackupPath, DiagnosticsLevel.Failure);
                RunOnUiThread(() => ExitAnywayProjectAlert(GetString(Resource.String.ProjectSaveFailedTitle), string.Format(GetString(Resource.String.ProjectSaveFailedMessage), result.BackupPath)));
            });
        }

        /// <summary>
        /// Exit-anyway prompt after a failed save: exit leaves the project as it is on disk.
        /// </summary>
        private void OnExitAnywayClicked(object sender, DialogClickEventArgs e)
        {
            _diagnostics.CommonDiagnostics(diagTag, $"ExitAnywayClicked: {e.Which}", DiagnosticsLevel.Information);
            if (e.Which == (int)DialogButtonType.Positive)
            {
                CloseProject();
            }
        }

        /// <summary>
        /// Leaving the averaging window: OK stops averaging without using its data; cancel keeps
        /// averaging.
        /// </summary>
        private void LeaveAveragingClicked(object sender, DialogClickEventArgs e)
        {
            if (e.Which == (int)DialogButtonType.Positive)
            {
                _intaface.GNSSUnit.StopAveraging("Leave averaging window");
            }
        }

        private void CloseProject()
        {
            RunOnUiThread(() =>
            {
                _navigationManager.ShowProjectSelectionPage();
                Finish();
                Task.Run(PerformSyncAsync);
            });
        }
    }
}
