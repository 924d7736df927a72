/*
 * Construction record carrying only the base node index and construction type.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Construction
{
    public class PointConstructionModel : BaseConstructionModel
    {
    }
}
