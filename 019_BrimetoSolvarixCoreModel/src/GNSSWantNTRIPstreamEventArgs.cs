/*
 * Event data asking for an NTRIP stream choice. It carries the config index, the names, an
 * OKClicked flag that starts false and the callback desthandler.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSWantNTRIPstreamEventArgs : System.EventArgs
    {
        public delegate void NTRIPstreamPicked_EventHandler(object sender, GNSSWantNTRIPstreamEventArgs e);

        public GPS_CorrCombined_params parameters;
        public int configindex;
        public string configname;
        public string savename;
        public bool OKClicked;
        public NTRIPstreamPicked_EventHandler desthandler;

        public GNSSWantNTRIPstreamEventArgs(GPS_CorrCombined_params Params, int theindex, string thename,
            string thesavename, NTRIPstreamPicked_EventHandler receiver)
        {
            // Builds a new parameters object from Params rather than keeping the caller's
            // reference.
            parameters = new GPS_CorrCombined_params(Params);

            configindex = theindex;
            configname = thename;
            savename = thesavename;

            desthandler = receiver;
        }
    }
}
