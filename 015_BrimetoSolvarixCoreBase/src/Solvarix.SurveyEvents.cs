/*
 * Exposes five events on the Solvarix partial class; three pass bare EventArgs to their handlers,
 * while two pass typed argument objects.
 */
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        public event EventHandler<MultiPurposeEventArgs> ESChange_Event;
        public event EventHandler<EventArgs> NewSurveyEvent;
        public event EventHandler<EventArgs> NewSymbolsEvent;
        public event EventHandler<EventArgs> NewLayersEvent;
        /// <summary>
        /// Unlike NewLayersEvent above, handlers here receive a LayersChangedEventArgs object
        /// rather than bare EventArgs.
        /// </summary>
        public event EventHandler<LayersChangedEventArgs> LayersChangedEvent;
    }
}
