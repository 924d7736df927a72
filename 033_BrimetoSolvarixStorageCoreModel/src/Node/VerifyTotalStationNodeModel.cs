namespace Brimeto.Solvarix.Storage.Core.Model.Node
{
    /// <summary>
    /// VerifyTotalStationNodeModel.
    /// </summary>
    public class VerifyTotalStationNodeModel : TotalStationNodeModel
    {
    }
}
