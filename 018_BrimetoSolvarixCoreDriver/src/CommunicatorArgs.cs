/*
 * Event arguments that carry the communicator a provider reports as ready; the selection helper's
 * handlers cast it to a concrete type.
 */
using System;
using Brimeto.Ssi.Connection;

namespace Brimeto.Solvarix.Core.Driver
{
    public class CommunicatorArgs : EventArgs
    {
        public CommunicatorArgs( ICommunicator communicator)
        {
            Communicator = communicator;
        }

        /*Accessor for communicator*/
        public ICommunicator Communicator { get; private set; }
    }
}
