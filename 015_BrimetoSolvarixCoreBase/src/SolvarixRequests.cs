using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base
{
    /// <summary>
    /// Requests of the drivers and the UI that ISolvarix carries and that the other pieces lacked.
    /// </summary>
    public partial class Solvarix
    {
        /// <summary>
        /// Stores a staked-out GNSS point (as StoreGPS does for the operation) and then signals that a
        /// stakeout action was observed; the GNSS twin of RemotelogStakeoutTSpoint.
        /// </summary>
        public void RemotelogStakeoutGPSpoint(gpsnode node, stakeoutoptype optype, VerifyAcceptMode acceptmode)
        {
            StoreGPS(node, optype, acceptmode);
            SendGeneralSignal(this, GeneralSignal.StakeoutActionObserved);
        }

        /// <summary>
        /// Stores a point entered as coordinates (MBmodal_EnterData hands a coord through the point
        /// number check); callerID tells the first check from the repeat after a point-number warning.
        /// </summary>
        public void StoreEnterData(object data, int callerID)
        {
            if (data is coord c && c.IsValid())
            {
                int result = Store.SendIndexForNewNode(Store.Addfreenode(c));
                IsNodeIndex = true;
                CurrentGraphicID = result;
                RedrawMap(RedrawMapMode.UpdateStoreOnly);
            }
            else
            {
                _diagnostics.CommonDiagnostics("PointNumberAlert_Handler", "EnterData casting exception " + callerID);
            }
        }

        /// <summary>
        /// Progress of a long job shown in the progress dialog: percentText goes in the report line.
        /// </summary>
        public void SendMessBoxProgressCommand(string message, string title, string percentText, int percent, bool close)
        {
            if (_progressDialogEvent != null)
            {
                var args = new MessBoxSlaveEventArgs(message, title, percentText, "", "", percent, close);
                args.ShowPercent = true;
                args.ShowNumbers = false;
                _progressDialogEvent(this, args);
            }
        }

        /// <summary>
        /// ISolvarix has no view event for the total-station running state, so nothing is told.
        /// </summary>
        public void SendTSrunningEvent(bool isrunning)
        {
        }

        /// <summary>
        /// ISolvarix has no view event for Bluetooth scan results, so nothing is told.
        /// </summary>
        public void SendReceivedBluetoothInfoSignal(object sender, List<string> items, List<string> subitems)
        {
        }

        /// <summary>
        /// ISolvarix has no view event for the GSM parameter dialog, so no parameters come back and
        /// desthandler is not called.
        /// </summary>
        public void SendGSMParameterWanted(GPS_CorrCombined_params parameters, int configindex, string configname, string savename, EventHandler<GNSSWantGSMParameterEventArgs> desthandler, bool supportsMobileAtController, List<string> portlistID, List<string> portlistLabel)
        {
        }

        /// <summary>
        /// ISolvarix has no view event for the radio channel dialog, so no channel comes back and
        /// desthandler is not called.
        /// </summary>
        public void SendRADIOchannelstreamWanted(GPS_CorrCombined_params parameters, int configindex, string configname, string savename, EventHandler<GNSSWantRADIOchannelstreamEventArgs> desthandler, int channelmin, int channelmax, bool simplestreams, List<string> portlist, List<string> frqlist)
        {
        }

        /// <summary>
        /// There is no file picker behind ISolvarix: no file is chosen and fullfilename is kept.
        /// </summary>
        public bool RequestFile(string filter, ref string fullfilename)
        {
            return false;
        }

        /// <summary>
        /// Ends a running GNSS collection: the collection counter goes back to idle (-1) and the
        /// receiver stops continuous logging and averaging; useData keeps the averaged epochs.
        /// </summary>
        private void StopGNSSCollection(bool useData)
        {
            _gnssDriverModel.MeasureModeSettings.gpscoll_count = -1;
            if (_gnssUnit == null)
            {
                return;
            }
            if (_gnssUnit.Continuous != ContinuousMode.OFF)
            {
                _gnssUnit.StopContinuous();
            }
            if (useData)
            {
                _gnssUnit.StopAveragingUseData();
            }
            else
            {
                _gnssUnit.StopAveraging("StopGNSSCollection");
            }
        }

        /// <summary>
        /// Sends the rover pole height to the receiver before a measurement.
        /// </summary>
        private void ApplyRoverHeight()
        {
            _gnssUnit?.SetAntenntaHeightToReceiver();
        }
    }
}
