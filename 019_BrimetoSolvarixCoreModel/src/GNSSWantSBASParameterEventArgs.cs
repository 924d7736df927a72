/*
 * Event data for a request to pick SBAS correction parameters: the parameter set, config index and
 * names, whether OK was clicked, lists of port IDs and labels, and desthandler, a callback of the
 * nested delegate type.
 */
using System;
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSWantSBASParameterEventArgs : EventArgs
    {
        public GPS_CorrCombined_params parameters;
        public int configindex;
        public string configname;
        public string savename;
        public bool OKClicked;
        public bool supportsMobileAtController;
        public List<string> portlistID;
        public List<string> portlistLabel;
        public GNSSWantSBASParameterEventArgs.SBASParameterPicked_EventHandler desthandler;

        public delegate void SBASParameterPicked_EventHandler(
          object sender,
          GNSSWantSBASParameterEventArgs e);
    }
}
