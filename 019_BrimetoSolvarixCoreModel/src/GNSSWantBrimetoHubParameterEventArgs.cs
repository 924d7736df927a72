/*
 * Event data asking a handler to pick hub correction parameters. It carries the callback
 * desthandler, which should receive the same args type back.
 */
using System;

namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSWantBrimetoHubParameterEventArgs : System.EventArgs
    {
        public delegate void BrimetoHubParameterPicked_EventHandler(object sender, GNSSWantBrimetoHubParameterEventArgs e);

        public GPS_CorrCombined_params parameters;
        public int configindex;
        public string configname;
        public string savename;
        public DateTime subscription;

        /// <summary>
        /// The constructor does not set this, so it starts false.
        /// </summary>
        public bool OKClicked;
        public BrimetoHubParameterPicked_EventHandler desthandler;

        public GNSSWantBrimetoHubParameterEventArgs(GPS_CorrCombined_params Params, int theindex, string thename,
            string thesavename, DateTime theSubscription, BrimetoHubParameterPicked_EventHandler receiver)
        {
            // Builds a new parameters object from Params rather than storing the caller's
            // reference.
            parameters = new GPS_CorrCombined_params(Params);

            configindex = theindex;
            configname = thename;
            savename = thesavename;
            subscription = theSubscription;

            desthandler = receiver;
        }
    }
}
