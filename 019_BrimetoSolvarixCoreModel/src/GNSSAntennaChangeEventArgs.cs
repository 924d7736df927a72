/*
 * Event data naming the sender by an integer id; the constructor always replaces the -1 default.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSAntennaChangeEventArgs : System.EventArgs
    {
        public int senderID = -1;

        public GNSSAntennaChangeEventArgs(int  SenderID)
        {
            senderID = SenderID;
        }
    }
}
