/*
 * Android dialog row for a relationship element. It lists the linked records in a recycler view
 * and has buttons to add a new record or link an existing one. List taps, deletes and both button
 * clicks are passed to the element as the record id or a plain call. CreateView wires up the views
 * and handlers, and each value change reloads the list's display texts from the element.
 */
using System;
using Android.Content;
using Android.Dialog;
using Android.Dialog.Adapter;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Brimeto.OBVANEX.Elements;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public class RelationshipField : StringField
    {
        private readonly RelationshipElement _relationshipElement;
        private GisRelationAdapter _dataAdapter;
        private RecyclerView _recyclerview;
        private ImageButton _btnAddEditRelation;
        private ImageButton _btnAddLinkRelation;

        public RelationshipElement RelationshipElement
        {
            get { return _relationshipElement; }
        }
        /// <summary>
        /// An element that is not a RelationshipElement leaves the backing field null, which
        /// OnValueChanged checks before filling the list.
        /// </summary>
        public RelationshipField(Element element)
            : base(element)
        {
            LayoutId = Resource.Layout.field_relationship;

            var rEl = element as RelationshipElement;

            if (rEl != null)
            {
                _relationshipElement = rEl;
            }
        }

        /// <summary>
        /// The string row with the linked records' list and the add-new and add-link buttons.
        /// </summary>
        public override void CreateView(Context context)
        {
            base.CreateView(context);
            // If the base creates no view, there are no child views to find, so nothing is wired.
            if (View == null)
                return;

            _recyclerview = View.FindViewById<RecyclerView>(Resource.Id.recycler_view_relation_elements);
            _btnAddEditRelation = View.FindViewById<ImageButton>(Resource.Id.buttonAddNewRelationship);
            _btnAddLinkRelation = View.FindViewById<ImageButton>(Resource.Id.buttonAddLinkRelationship);
            _dataAdapter = new GisRelationAdapter();
            _dataAdapter.ItemClicked += DataAdapterItemClicked;
            _dataAdapter.ItemDeleted += DataAdapterOnItemDeleted;
            _btnAddEditRelation.Click += OnBtnAddNewClick;
            _btnAddLinkRelation.Click += OnBtnAddLinkClick;
            // Runs after the adapter and buttons exist, so the adapter gets its first data before
            // it is attached to the list.
            OnValueChanged();
            _recyclerview.SetLayoutManager(new LinearLayoutManager(context));
            _recyclerview.SetAdapter(_dataAdapter);
        }

        /// <summary>
        /// Removes the adapter event handlers so the adapter no longer calls back into this field.
        /// </summary>
        protected override void OnDispose()
        {
	        base.OnDispose();

	        if (_dataAdapter != null)
	        {
		        _dataAdapter.ItemClicked -= DataAdapterItemClicked;
		        _dataAdapter.ItemDeleted -= DataAdapterOnItemDeleted;
	        }
        }

        private void DataAdapterItemClicked(object sender, string id )
        {
	        RelationshipElement.OnRelationClicked(id);
        }

        private void DataAdapterOnItemDeleted(object sender, string id)
        {
	        RelationshipElement.OnDeleteClicked(id);
        }

        private void OnBtnAddNewClick(object sender, EventArgs e)
        {
	        RelationshipElement.OnAddNewClicked();
        }

        private void OnBtnAddLinkClick(object sender, EventArgs e)
        {
	        RelationshipElement.OnAddLinkClicked();
        }

        protected override void OnValueChanged()
        {
            base.OnValueChanged();

            var rel = RelationshipElement;

            if (rel != null)
            {
	            //  Multi value (aka recyclerview) case
	            if (_recyclerview != null && _dataAdapter != null)
                {
					_dataAdapter.Dictionary = RelationshipElement.GetDisplayTextDictionary();

					// Hide add button if field is spatial, else show.
					if (RelationshipElement.IsSpatial)
					{
						_btnAddEditRelation.Visibility = ViewStates.Gone;
					}
					else
					{
						_btnAddEditRelation.Visibility = ViewStates.Visible;
					}
				}
            }
		}

        /// <summary>
        /// Always shows the choice indicator when the layout provides one, regardless of the base
        /// behaviour.
        /// </summary>
        protected override void SetChoiceIndicatorVisibility()
        {
            if (_choiceIndicator != null)
            {
                _choiceIndicator.Visibility = ViewStates.Visible;
            }
        }
    }
}
