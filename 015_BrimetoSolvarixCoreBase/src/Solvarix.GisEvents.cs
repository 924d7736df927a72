using System;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Vce.Geometry;
namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        /// <summary>
        /// Subscribers get no value unless this part of Solvarix raises the event; a handler attached
        /// after a raise misses it, since .NET events store no past notices.
        /// </summary>
        public event EventHandler<MultiPurposeEventArgs> UpdateStakeoutDistanceUI;
        public event EventHandler<DataEventArgs> UpdateLoadingTextEvent;
        /// <summary>
        /// The name stays lower-case as declared, so handlers must attach to queryGISProcess
        /// exactly.
        /// </summary>
        public event EventHandler<GISlocateGFXEventArgs> queryGISProcess;
        public event EventHandler<MultiPurposeEventArgs> AddGISdialogEvent;
        /// <summary>
        /// Carries GeneralSignalPlusEventArgs, unlike the dialog event, so handlers need that
        /// argument type.
        /// </summary>
        public event EventHandler<GeneralSignalPlusEventArgs> GISforIncompleteFeatureEvent;
    }
}
