namespace Brimeto.Solvarix.Application.ViewModels.NodeEdit.Results
{
    /// <summary>
    /// How a node edit ended: the node and whether it was changed.
    /// </summary>
    public class NodeEditResult
    {
        public int NodeId { get; set; }

        public bool NodeChanged { get; set; }
    }
}
