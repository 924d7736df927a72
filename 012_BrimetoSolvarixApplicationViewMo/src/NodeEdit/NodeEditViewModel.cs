using Brimeto.Solvarix.Application.ViewModels.NodeEdit.Results;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Types;
using Xamarin.Forms;

namespace Brimeto.Solvarix.Application.ViewModels.NodeEdit
{
    /// <summary>
    /// The node edit page: which node is edited and whether it was changed. Finish tells the map
    /// (message "NodeEditResult") how the edit ended.
    /// </summary>
    public class NodeEditViewModel : NotificationBase
    {
        private readonly ISolvarix _solvarix;
        private int _nodeId = -1;
        private int _nodeType;
        private bool _nodeChanged;

        public NodeEditViewModel() : this(DependencyManager.Get<ISolvarix>())
        {
        }

        public NodeEditViewModel(ISolvarix solvarix)
        {
            _solvarix = solvarix;
        }

        public int NodeId
        {
            get => _nodeId;
            set => SetProperty(ref _nodeId, value);
        }

        public int NodeType
        {
            get => _nodeType;
            set => SetProperty(ref _nodeType, value);
        }

        public bool NodeChanged
        {
            get => _nodeChanged;
            set => SetProperty(ref _nodeChanged, value);
        }

        /// <summary>
        /// The node's code as the project holds it now; empty for no node.
        /// </summary>
        public string Code
        {
            get
            {
                if (NodeId < 0 || NodeId >= _solvarix.Store.NodeCount)
                {
                    return string.Empty;
                }
                var node = _solvarix.Store.NODE_GetData(NodeId, PointType.FreeNode) as freenode;
                return node == null ? string.Empty : _solvarix.Store.GetPointCodeFromFreenode(node);
            }
        }

        public void Finish()
        {
            MessagingCenter.Send(this, nameof(NodeEditResult), new NodeEditResult { NodeId = NodeId, NodeChanged = NodeChanged });
        }
    }
}
