/*
 * Adds no members, so all of its behavior is inherited from projection.
 */
namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
    public class localgridTriGrid : projection
    {
    }
}
