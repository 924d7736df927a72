/*
 * Declares an empty base type that the externally measured point kinds derive from.
 */
namespace Brimeto.Solvarix.Core.Model.Models
{
    public class ExternalMeasuredPoint
    {
    }
}
