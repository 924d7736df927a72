using Android.Content;
using Android.Views;
using Android.Widget;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class ImageField
    {
        /// <summary>
        /// Builds the photo row: the label, the selected picture and a grid of the element's
        /// pictures, with the new-photo cell last when several are allowed.
        /// </summary>
        public override void CreateView(Context context)
        {
            ImageView selectedImage;
            View = DroidResources.LoadImageLayout(context, LayoutId, out _imagesLabel, out selectedImage);
            if (View == null)
                return;

            _selectedImageView = selectedImage;
            _addImageView = View.FindViewById(_resourceHelper.GetViewId("dialog_AddImage"));
            _imagesGridView = View.FindViewById<GridView>(_resourceHelper.GetViewId("dialog_ImagesGrid"));

            Label = _imagesLabel;
            if (_imagesLabel != null)
                SetTextReadOnlyColor(_imagesLabel, _resourceHelper.GetColor("dialoglist_label_textcolor"));

            PopulateImages();
            _horizontalGridAdapters.SetImages(context, _images);

            if (_imagesGridView != null)
            {
                _imagesGridView.Adapter = _horizontalGridAdapters;
                _imagesGridView.OnItemClickListener = this;
                _imagesGridView.Enabled = !ImageElement.ReadOnly;
            }

            // With no picture yet a tap on the row asks for the first one (the add cell shows
            // only once there are pictures).
            View.Click += (sender, e) => OnItemClick(null, View, _images.Count, _images.Count);
            if (_addImageView != null)
                _addImageView.Click += (sender, e) => OnItemClick(null, _addImageView, _images.Count, _images.Count);

            UpdateVisibility();
        }

        /// <summary>
        /// A tap on a picture selects it and raises the element's ImageItemClick with its index; a
        /// tap on the new-photo cell (or on the row while empty) raises the element's Clicked to
        /// add one.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            if (ImageElement.ReadOnly)
                return;

            AddNewPhoto = position >= ImageElement.Items.Count;
            SelectedIndex = AddNewPhoto ? -1 : position;

            if (_horizontalGridAdapters != null)
            {
                _horizontalGridAdapters.ShowSelection = !AddNewPhoto;
                _horizontalGridAdapters.NotifyDataSetChanged();
            }

            if (AddNewPhoto)
                Element.RaiseClick();
            else
                ImageElement.RaiseImageItemClick(position);
        }

        private partial class HorizontalGridAdapter
        {
            /// <summary>
            /// Lays the pictures out in one row: one column per picture, the grid as wide as all of
            /// them.
            /// </summary>
            private void UpdateGridSize(GridView gridView)
            {
                if (gridView == null || _images == null || _images.Count == 0)
                    return;

                Android.Graphics.Bitmap first = _images[0];
                gridView.SetNumColumns(_images.Count);
                gridView.LayoutParameters = new LinearLayout.LayoutParams(_images.Count * (first.Width + ImageGridVerticalSpacing), first.Height);
            }
        }
    }
}
