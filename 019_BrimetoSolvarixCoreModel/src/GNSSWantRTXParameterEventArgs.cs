/*
 * Event data asking for RTX parameters. It carries the config index, the names, a subscription
 * time and the callback desthandler, which takes the same args type.
 */
using System;

namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSWantRTXParameterEventArgs : System.EventArgs
    {
        public delegate void RTXParameterPicked_EventHandler(object sender, GNSSWantRTXParameterEventArgs e);

        public GPS_CorrCombined_params parameters;
        public int configindex;
        public string configname;
        public string savename;
        public DateTime subscription; 

        /// <summary>
        /// Starts false because the constructor does not set it.
        /// </summary>
        public bool OKClicked;
        public RTXParameterPicked_EventHandler desthandler;

        public GNSSWantRTXParameterEventArgs(GPS_CorrCombined_params Params, int theindex, string thename,
            string thesavename, DateTime theSubscription, RTXParameterPicked_EventHandler receiver)
        {
            // Builds a new parameters object from Params instead of sharing the caller's instance.
            parameters = new GPS_CorrCombined_params(Params);

            configindex = theindex;
            configname = thename;
            savename = thesavename;
            subscription = theSubscription;

            desthandler = receiver;
        }
    }
}
