/*
 * Holds one menu row's title and icon views and reports clicks on the row to the listener as the
 * row's adapter position.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;

namespace Brimeto.Solvarix.Application.GUI.Droid
{
  internal partial class MainNavMenuViewHolder : RecyclerView.ViewHolder
  {
    public MainNavMenuViewHolder(View itemView, Action<int> listener) : base(itemView)
    {
      _navMenuItemLabel = itemView.FindViewById<TextView>(Resource.Id.Title);
      _navMenuDrawable = itemView.FindViewById<ImageView>(Resource.Id.DrawerIcon);

      if (listener != null)
      {
        // The position is read at click time, so a reused holder reports the item it currently
        // shows.
        itemView.Click += (sender, e) => listener(AbsoluteAdapterPosition);
      }
    }
  }
}
