/*
 * Lists three device kinds; DESKTOP is the default value zero.
 */
namespace Brimeto.Solvarix.Core.Cloud.Model.Export
{
    public enum DeviceType
    {
        DESKTOP, MOBILE, Rugged
    }
}
