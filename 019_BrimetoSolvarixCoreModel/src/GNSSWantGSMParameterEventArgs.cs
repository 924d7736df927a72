/*
 * Event data asking for GSM correction parameters. It carries the config index, the names and the
 * callback desthandler, which takes the same args type.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSWantGSMParameterEventArgs : System.EventArgs
    {
        public delegate void GSMParameterPicked_EventHandler(object sender, GNSSWantGSMParameterEventArgs e);

        public GPS_CorrCombined_params parameters;
        public int configindex;
        public string configname;
        public string savename;
        /// <summary>
        /// Both port lists start empty and the constructor does not fill them, so callers must add
        /// entries after construction.
        /// </summary>
        public List<string> portlistID = new List<string>();
        public List<string> portlistLabel = new List<string>();
        public bool supportsMobileAtController = false;
        public GSMParameterPicked_EventHandler desthandler;

        public GNSSWantGSMParameterEventArgs(GPS_CorrCombined_params Params, int theindex, string thename,
            string thesavename, GSMParameterPicked_EventHandler receiver)
        {
            // Builds a new parameters object from Params instead of keeping the caller's
            // reference.
            parameters = new GPS_CorrCombined_params(Params);

            configindex = theindex;
            configname = thename;
            savename = thesavename;

            desthandler = receiver;
        }
    }
}
