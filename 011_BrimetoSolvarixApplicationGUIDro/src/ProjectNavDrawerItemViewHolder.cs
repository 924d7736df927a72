/*
 * Caches the child views of one drawer row, so the RecyclerView adapter can bind item data without
 * repeating lookups. Row taps are passed to a callback as the row's adapter position.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Brimeto.Solvarix.Application.GUI.Droid {
    internal class ProjectNavDrawerItemViewHolder : RecyclerView.ViewHolder {

        readonly TextView mTvCloudServiceName, mTvUserName, mTvCloudProjectName;
        readonly ImageView mImageView;

        public TextView tvCloudServiceName => mTvCloudServiceName;
        public TextView tvUsername => mTvUserName;
        public TextView tvCloudProjectName => mTvCloudProjectName;
        public ImageView ivIcon => mImageView;

        public ProjectNavDrawerItemViewHolder(View itemView, System.Action<Int32> listener) : base(itemView) {
            try {
                // FindViewById returns null for ids missing from the inflated layout, so a layout
                // lacking a view leaves that property null.
                mTvCloudServiceName = itemView.FindViewById<TextView>(Resource.Id.CloudService);
                mImageView = itemView.FindViewById<ImageView>(Resource.Id.DrawerIcon);
                mTvUserName = itemView.FindViewById<TextView>(Resource.Id.User);
                mTvCloudProjectName = itemView.FindViewById<TextView>(Resource.Id.Title);

                // With a null listener, no click handler is attached.
                if (listener != null) {
                    // The position is read when the click happens, not when the holder is built,
                    // so it stays right after recycling or item moves.
                    itemView.Click += (sender, e) => listener(AbsoluteAdapterPosition);
                }
            } catch (Exception ex) {
                var msg = ex.Message;
            }
        }
    }
}
