/*
 * Declares a panel-click callback whose event data is ColorChangedEventArgs.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace Brimeto.Solvarix.Application.GUI.Droid
{
    public delegate void PanelClickedEventHandler(object sender, ColorChangedEventArgs e);
}
