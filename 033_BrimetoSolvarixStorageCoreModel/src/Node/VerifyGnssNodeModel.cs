namespace Brimeto.Solvarix.Storage.Core.Model.Node
{
    /// <summary>
    /// VerifyGnssNodeModel.
    /// </summary>
    public class VerifyGnssNodeModel : GnssNodeModel
    {
    }
}
