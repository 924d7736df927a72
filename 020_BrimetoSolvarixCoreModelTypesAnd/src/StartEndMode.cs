/*
 * Start-end editing modes, from none at 0 up to splitlinear at 4.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum StartEndMode
    {
        none = 0,
        replace = 1,
        areasplit = 2,
        partdelete = 3,
        splitlinear = 4,
    }
}
