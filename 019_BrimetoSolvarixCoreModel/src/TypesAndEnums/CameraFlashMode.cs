/*
 * Lists the three camera flash settings: off, automatic and on.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum CameraFlashMode
    {
        Off,
        Auto,
        On
    }
}
