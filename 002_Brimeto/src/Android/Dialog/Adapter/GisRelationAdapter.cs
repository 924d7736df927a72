using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System.Linq;
using System;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.OBVANEX.Dialog.Droid;
using Android.Dialog.ViewHolder;

namespace Android.Dialog.Adapter
{
    /// <summary>
    /// Lists the values of a code-value dictionary, which the Dictionary property must set before
    /// the list is shown. ItemCount and binding read the dictionary with no null check. Items are
    /// addressed by position in the dictionary's enumeration order.
    /// </summary>
    public class GisRelationAdapter : RecyclerView.Adapter
    {
        /// <summary>
        ///     A class for managing and reporting diagnostic information.
        /// </summary>
        private readonly IDiagnostics _diagnostics;

        /// <summary>
        /// Dictionary containing code-value pairs for GIS relation items.
        /// </summary>
        private Dictionary<string, string> _dictionary;

        /// <summary>
        /// Initializes a new GisRelationAdapter object.
        /// </summary>
        public GisRelationAdapter()
        {
            _diagnostics = DependencyManager.Get<IDiagnostics>();
        }

        /// <summary>
        /// Sets a dictionary of GIS relations.
        /// </summary>
        public Dictionary<string, string> Dictionary
        {
            set
            {
                _dictionary = value;
                // Every set redraws the whole list, so positions handed out earlier may refer to
                // other entries afterwards.
                NotifyDataSetChanged();
            }
        }

        #region RecyclerView.Adapter implementation
        /// <summary>
        /// Creates a new instance of <see cref="GisRelationViewHolder"/> for displaying GIS related data.
        /// </summary>
        /// <param name="parent">The parent view group.</param>
        /// <param name="viewType">The view type.</param>
        /// <returns>A new instance of <see cref="GisRelationViewHolder"/>.</returns>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                // The handler passed here maps a tap on the row to the key at that row's position.
                var viewHolder = new GisRelationViewHolder(DroidResources.LoadListGisRelationItemLayout(parent.Context, 21, out TextView textView, out ImageButton btnMore),
                    textView,
                    btnMore,
                    OnItemClicked);
                return viewHolder;
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e);
                // A null holder reaches RecyclerView only after the failure has been reported.
                return null;
            }
        }

        /// <summary>
        /// Binds the data to the view holder at the given position.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (!(viewHolder is GisRelationViewHolder GisRelationViewHolder)
                || GisRelationViewHolder.GisRelationTextView is null
                || GisRelationViewHolder.GisRelationImageButton is null)
            {
                return;
            }

			// The holder's own adapter position is used rather than the position argument; -1
			// means it is not attached to a position yet.
			var p = GisRelationViewHolder.AbsoluteAdapterPosition;

            if (p == -1)
            {
                _diagnostics.CommonDiagnostics("MainNavMenuAdapter - list position not set");
                return;
            }

            // ElementAt walks the dictionary from the start, so each bind costs time in proportion
            // to the position.
            GisRelationViewHolder.GisRelationTextView.Text = _dictionary.ElementAt(p).Value;

            // Removing the handler before adding it keeps a reused holder at one subscription;
            // without this, a single button press would raise ItemDeleted several times.
            GisRelationViewHolder.ButtonClick -= ButtonClick;
            GisRelationViewHolder.ButtonClick += ButtonClick;
        }

        /// <summary>
        /// Gets the number of items in the dictionary.
        /// </summary>
        /// <remarks>
        /// This property is used by the adapter to determine the number of items to display.
        /// </remarks>
        public override int ItemCount => _dictionary.Count;

        /// <summary>
        /// Event that is raised when an item is clicked.
        /// </summary>
        /// <remarks>
        /// The `ItemClicked` event is raised when an item in the RecyclerView is clicked. 
        /// The event is raised with the item as the parameter, which can be used to retrieve
        /// additional details about the item.
        /// </remarks>
        public event EventHandler<string> ItemClicked;

        private void ButtonClick(object sender, int e)
        {
            // Negative positions, such as -1 for an unattached holder, are ignored.
            if (e < 0)
            {
                return;
            }

            OnItemDeleted(e);
        }

        private void OnItemClicked(int position)
        {
            // No range check is made here, so a position beyond the dictionary throws.
            ItemClicked?.Invoke(this, _dictionary.ElementAt(position).Key);
        }

        /// <summary>
        /// Event that is raised when an item is deleted.
        /// </summary>
        public event EventHandler<string> ItemDeleted;

        private void OnItemDeleted(int position)
        {
            // Passes the key, not the position, so subscribers remove the entry by its code.
            ItemDeleted?.Invoke(this, _dictionary.ElementAt(position).Key);
        }

		#endregion
	}
}
