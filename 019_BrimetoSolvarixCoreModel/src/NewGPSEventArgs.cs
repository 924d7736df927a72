/*
 * Event payload holding one gpsnode reference, stored as given without copying.
 */
using Brimeto.Solvarix.Core.Model.Nodes;

#nullable enable

namespace Brimeto.Solvarix.Core.Model
{
    public class NewGPSEventArgs : System.EventArgs
    {
        public gpsnode gps;

        public NewGPSEventArgs(gpsnode gps)
        {
            this.gps = gps;
        }
    }
}
