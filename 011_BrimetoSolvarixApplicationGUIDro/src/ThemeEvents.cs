using Android.Content;
using Android.Content.Res;
using Android.Views;

namespace Brimeto.Solvarix.Application.GUI.Droid
{
    /// <summary>
    ///     Specifies the delegate of the <see cref="ColorChangedEventArgs"/>
    ///     used to notifiy the drawerlayout and its elements to change the theme.
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Color changed event arguments</param>
    public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);

    /// <summary>
    ///     Specifies the delegte of the event forwarded to the hamburger button,
    ///     if the <see cref="AndroidX.AppCompat.App.ActionBarDrawerToggle"/> state is changed.
    /// </summary>
    /// <param name="s">Sender of the event</param>
    /// <param name="e">Hamburger action event arguments</param>
    public delegate void ActionBarDrawerChangedEventHandler(object s, ActionBarDrawerEventArgs e);
}
