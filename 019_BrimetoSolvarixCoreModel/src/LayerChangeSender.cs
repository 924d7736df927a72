/*
 * Names the UI element or process that caused a layer change.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public enum LayerChangeSender
    {
        none,
        layertoolbox,
        layertoolbar,
        slavecombo,
        loadprocess,
        macrobutton,
        codebutton,
    }
}
