/*
 * Declares the public events of this part of the Solvarix class, through which subscribers get
 * main-button broadcasts, mouse-down coordinates and GNSS status notifications.
 */
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        public event EventHandler<MainButtonEventArgs> MainButtonBroadcastHandler;
        public event EventHandler<MouseCoordEventArgs> MouseDownEvent;
        /// <summary>
        /// All three GNSS events share MultiPurposeEventArgs, so handlers tell them apart by the
        /// event they subscribed to, not by argument type.
        /// </summary>
        public event EventHandler<MultiPurposeEventArgs> GNSSrunningEvent;
        public event EventHandler<MultiPurposeEventArgs> GNSSNumberOfSatellitesEvent;
        public event EventHandler<MultiPurposeEventArgs> GNSSNotCorrectNTRIPModeEvent;
    }
}
