/*
 * Declares the public events of the Solvarix class that subscribers attach handlers to; each is a
 * field-like event, so it stays null until a handler is added, and code raising it must check for
 * null first.
 */
using System;
using Brimeto.Solvarix.Core.Model.Models;
using Brimeto.Vce.Geometry;
using System.Runtime.InteropServices.ComTypes;
using Brimeto.Solvarix.Core.Base.Workflows;
using System.Net.Sockets;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.StringExtension;
using TypesAndEnums = Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        public event EventHandler<DataEventArgs> SendData;
        public event EventHandler<CompassChangedEventArgs> AzimuthEvent;
        public event EventHandler<SendCoordsEventArgs> ZoomInEvent;
        /// <summary>
        /// This and the next event use plain EventArgs, so handlers get nothing beyond the sender.
        /// </summary>
        public event EventHandler<EventArgs> SignalEndSearch;
        public event EventHandler<EventArgs> ESCodeEnding_Event;
    }
}
