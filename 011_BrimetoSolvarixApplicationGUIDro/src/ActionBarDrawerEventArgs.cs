using System;
using Android.Views;

namespace Brimeto.Solvarix.Application.GUI.Droid
{
  /// <summary>
  /// Event arguments for Action Bar Drawer Layouts
  /// </summary>
  public class ActionBarDrawerEventArgs : EventArgs
  {
    public View DrawerView { get; set; }
    /// <summary>
    /// Only meaningful for DrawerSlide events, and NewState only for DrawerStateChanged events.
    /// </summary>
    public float SlideOffset { get; set; }     // slide offset for DrawerSlide event
    public int NewState { get; set; }          // new state for DrawerStateChanged event
  }
}
