/*
 * Event data asking for a radio channel stream. It carries the config index, the names, a channel
 * range, port and frequency lists and the callback desthandler.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSWantRADIOchannelstreamEventArgs : System.EventArgs
    {
        public delegate void RADIOchannelstreamPicked_EventHandler(object sender, GNSSWantRADIOchannelstreamEventArgs e);

        public GPS_CorrCombined_params parameters;
        public int configindex;
        public string configname;
        public string savename;
        /// <summary>
        /// The defaults give channels 1 to 4 and a simple list. The constructor keeps these and
        /// leaves both lists empty.
        /// </summary>
        public int channelmin = 1;
        public int channelmax = 4;
        public bool simplelist = true;
        public List<string> portlist = new List<string>();
        public List<string> frqlist = new List<string>();
        public RADIOchannelstreamPicked_EventHandler desthandler;

        public GNSSWantRADIOchannelstreamEventArgs(GPS_CorrCombined_params Params, int theindex, string thename,
            string thesavename, RADIOchannelstreamPicked_EventHandler receiver)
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
