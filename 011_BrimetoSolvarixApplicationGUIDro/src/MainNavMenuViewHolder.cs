/*
 * View holder exposing a drawer row's label and icon views; the adapter skips binding whichever of
 * them is null.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;

namespace Brimeto.Solvarix.Application.GUI.Droid
{
  internal partial class MainNavMenuViewHolder : RecyclerView.ViewHolder
  {
    readonly TextView _navMenuItemLabel;
    public TextView NavMenuItemLabel { get { return _navMenuItemLabel; } }

    readonly ImageView _navMenuDrawable;
    public ImageView NavMenuItemDrawable { get { return _navMenuDrawable; } }
  }
}
