/*
 * Declares the public events of this part of the Solvarix class; as field-like events, each stays
 * null until a handler subscribes.
 */
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        public event EventHandler<MultiPurposeEventArgs> AddGISexistingEvent;
        public event EventHandler<NotificationEventArgs> NotificationEvent;
        public event EventHandler<ErrorEventArgs> ErrorEvent;
        /// <summary>
        /// This and the next event use plain EventArgs, so handlers get a signal with no payload.
        /// </summary>
        public event EventHandler<EventArgs> ShowNotSupportedMessageEvent;
        public event EventHandler<EventArgs> ShowCRSDialog;
    }
}
