/*
 * Exposes notification events on the Solvarix class that callers subscribe to for progress, GNSS
 * signal, point-number and map-publishing updates.
 */
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        #region Public events 
        /// <summary>
        /// Field-like events stay null until a handler subscribes, so any raise must check for
        /// null; this one carries only plain EventArgs.
        /// </summary>
        public event EventHandler<EventArgs> MainButtonUpdateEvent;
        public event EventHandler<MultiPurposeEventArgs> GNSSProgressEvent;
        public event EventHandler<GeneralSignalEventArgs> GNSSSignalEvent;
        public event EventHandler<PointEventArgs> PointNumberUpdateEvent;
        public event EventHandler<MapPublisherEventArgs> MapPublisherEvent;
        #endregion

    }
}
