/*
 * Feeds a RecyclerView navigation drawer from a list of IProjectNavDrawerItem. Each item's type
 * becomes its view type, which OnCreateViewHolder maps back to one of four layouts. Only ordinary
 * items and the user administration entry get a click callback. OnBindViewHolder fills text and
 * icon from the item at the holder's current adapter position, and a click raises ItemClick with
 * that item's usage Id. The caller's list is stored as is, not copied.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.DependencyInjection;
using ViewHolder = Brimeto.Solvarix.Application.GUI.Droid.ProjectNavDrawerItemViewHolder;

namespace Brimeto.Solvarix.Application.GUI.Droid.NavigationDrawer
{
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    public class ProjectNavDrawerAdapter : RecyclerView.Adapter
    {
        #region Data members
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        /// <summary>
        /// Indexes here are the RecyclerView positions used by binding, view types and clicks.
        /// </summary>
        private readonly List<IProjectNavDrawerItem> Items;
        /// <summary>
        /// Top padding in pixels, applied only to the container of the user administration layout.
        /// </summary>
        private readonly int paddingTopLandScapeTablet;
        #endregion
        #region Events
        /// <summary>
        /// Carries the clicked item's usage Id, not its position.
        /// </summary>
        public event EventHandler<Id> ItemClick;
        #endregion
        #region Constructor
        public ProjectNavDrawerAdapter(List<IProjectNavDrawerItem> items, int padding) : base()
        {
            Items = items;
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            paddingTopLandScapeTablet = padding;
        }
        #endregion
        #region Overridden methods
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            ViewHolder viewHolder = null;

            try
            {
                // The value comes from GetItemViewType, so both must agree; any type other than
                // Item, UserAdministration or Divider gets the section layout.
                switch ((NavMenuItemType)viewType)
                {
                    case NavMenuItemType.Item:
                        View v1 = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MainNavDrawerItem, parent, false);
                        viewHolder = new ViewHolder(v1, OnClick);
                        break;
                    case NavMenuItemType.UserAdministration:
                        View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.AdministrationLayout_Cloud, parent, false);
                        RelativeLayout containerLayout = v.FindViewById<RelativeLayout>(Resource.Id.CloudContainer);
                        // Only the top edge is padded; the left, right and bottom padding are set
                        // to 0.
                        containerLayout.SetPadding(0, paddingTopLandScapeTablet, 0, 0);                        
                        viewHolder = new ViewHolder(v, OnClick);
                        break;
                    case NavMenuItemType.Divider:
                        View v2 = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MainNavDrawerDivider, parent, false);
                        // Dividers and sections pass a null callback, so they do not react to
                        // clicks.
                        viewHolder = new ViewHolder(v2, null);
                        break;
                    default:
                        View section = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MainNavDrawerSection, parent, false);
                        viewHolder = new ViewHolder(section, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                // After a failure the method still returns, with a null holder.
                _diagnostics.CommonDiagnostics(ex);
            }

            return viewHolder;
        }
        /// <summary>
        /// Binds the specified holder (list item) to the data
        /// </summary>
        /// <param name="holder">Holder (list item)</param>
        /// <param name="position">Position</param>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is ViewHolder viewHolder))
            {
                return;
            }

            // The holder's AdapterPosition is used instead of the position argument; if it is
            // NoPosition, binding is skipped after logging.
            int adapterPosition = holder.AdapterPosition;

            if (adapterPosition == RecyclerView.NoPosition)
            {
                _diagnostics.CommonDiagnostics("ProjectNavDrawerAdapter - list position not set");
                return;
            }

            if (Items[adapterPosition].getUsage() == Id.UserAdministration)
            {
                if (viewHolder.tvCloudServiceName != null)
                {
                    viewHolder.tvCloudServiceName.Text = Items[adapterPosition].getService();
                }
                if (viewHolder.tvUsername != null)
                {
                    viewHolder.tvUsername.Text = Items[adapterPosition].getUser();
                }
                // User administration entries return here, so they never receive an icon.
                return;
            }
            else
            {
                if (viewHolder.tvCloudProjectName != null)
                {
                    viewHolder.tvCloudProjectName.Text = Items[adapterPosition].getLabel();
                }
            }

            // -1 marks an item without an icon; the image view keeps whatever it already shows.
            if (viewHolder.ivIcon != null && (Items[adapterPosition].getDrawableId() != -1))
            {
                viewHolder.ivIcon.SetImageResource(Items[adapterPosition].getDrawableId());
            }
        }
        #endregion
        #region Properties
        public override int ItemCount => Items.Count;
        #endregion
        #region Methods
        public override int GetItemViewType(int position)
        {
            return (int)Items[position].getType();
        }
        private void OnClick(int position)
        {
            // The position comes from the view holder's click callback and indexes Items directly.
            Id usage = Items[position].getUsage();
            ItemClick?.Invoke(this, usage);
        }
        #endregion
    }
}
