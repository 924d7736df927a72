/*
 * Declares events of the partial Solvarix class that other code subscribes to; as field-like
 * events, each stays null until a handler is attached.
 */
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        /// <summary>
        /// This event and the next pass plain EventArgs, so their handlers get no data beyond the
        /// sender.
        /// </summary>
        public event EventHandler<EventArgs> GNSSButtonOffEvent;
        public event EventHandler<EventArgs> GNSSStartEvent;
        public event EventHandler<DataEventArgs> ActionBarEvent;
        public event EventHandler<GNSSAntennaChangeEventArgs> RoverAntHtChangedEvent;
        public event EventHandler<SendCoordsEventArgs> SendCoords;
    }
}
