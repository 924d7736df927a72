/*
 * Shows an element's images as a horizontal grid of fixed-size thumbnails, one bitmap in _images
 * for each entry in ImageElement.Items. When multiple images are allowed and at least one item
 * exists, a "new photo" tile is kept last. The add, update and remove paths change Items and
 * _images together, then tell the grid adapter to redraw. Items that still need downloading get a
 * framed placeholder, and the ImageDownloaded handler later swaps in the real thumbnail. Bitmaps
 * are recycled before they are replaced or dropped, and the static grid sizes must be set before a
 * field is constructed because the constructor reads them.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Brimeto.OBVANEX.Dialog.Common;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class ImageField : Field, AdapterView.IOnItemClickListener
    {
        /// <summary>
        /// Source for the trailing "new photo" tile, scaled to thumbnail size; when null, a blank
        /// bitmap is used instead.
        /// </summary>
        public static Bitmap NewPhotoBitmap { get; set; }

        /// <summary>
        /// Drawn centred in the download placeholder; DefaultBitmap reads its Width and Height, so
        /// it must be set before any item that needs downloading is shown.
        /// </summary>
        public static Bitmap DownloadBitmap { get; set; }

        /// <summary>
        /// Sizes in density-independent units, converted to pixels once per instance in the
        /// constructor.
        /// </summary>
        public static int ImageGridViewColumnWidth;
        public static int ImageGridViewRowHeight;
        public static int ImageGridVerticalSpacing;

        /// <summary>
        /// Pixel size of every thumbnail; the constructor overwrites these initial values.
        /// </summary>
        private int _columnWidth = 44;
        private int _rowHeight = 44;

        /// <summary>
        /// Index-aligned with ImageElement.Items, optionally followed by one extra placeholder
        /// tile, so an item's index is also its thumbnail's index.
        /// </summary>
        private List<Bitmap> _images = new List<Bitmap>();

        private View _selectedImageView = null;
        private GridView _imagesGridView = null;
        private View _addImageView = null;
        private TextView _imagesLabel = null;

        private HorizontalGridAdapter _horizontalGridAdapters;
        /// <summary>
        /// Index into both Items and _images, read by AddOrUpdateItem, RemoveSelectedImage and
        /// SelectedItem.
        /// </summary>
        private int _selectedIndex;
        /// <summary>
        /// When true, SelectedItem returns null, so selecting the placeholder tile makes removal a
        /// no-op.
        /// </summary>
        private bool _addNewPhoto;

        /// <summary>
        /// Raised after AddImageToEnd adds a tile, so listeners can re-measure the view.
        /// </summary>
        public event EventHandler OnViewResize;
        
        public ImageElement ImageElement
        {
            get { return (ImageElement)Element; }
        }

        public int SelectedIndex { get => _selectedIndex; private set => _selectedIndex = value; }

        public bool AddNewPhoto { get => _addNewPhoto; private set => _addNewPhoto = value; }

        public ImageField(Element element) : base(element)
        {
            LayoutId = 13;

            var context = global::Android.App.Application.Context;

            // The cast truncates: 45 units at density 1.5 gives 67.5, stored as 67 pixels.
            _columnWidth = (int)(ImageGridViewColumnWidth * context.Resources.DisplayMetrics.Density);
            _rowHeight = (int)(ImageGridViewRowHeight * context.Resources.DisplayMetrics.Density);

            _horizontalGridAdapters = new HorizontalGridAdapter();
            // Subscribed through the same cast that OnDispose uses to unsubscribe, so the two
            // delegates match.
            ImageElement.ImageDownloaded += (Action<ImageElementItem>)ImageElement_DownloadComplete;
        }

        private void ImageElement_DownloadComplete(ImageElementItem item)
        {
            // Items removed or replaced since their download started are no longer found, yield -1
            // and are ignored.
            int index = ImageElement.Items.IndexOf(item);
            if (index != -1)
            {
                UpdateImage(item, index);
            }
        }

        private void PopulateImages()
        {
            try
            {
                // Recycles the previous thumbnails before rebuilding; an exception from Recycle is
                // swallowed so the list is still cleared and rebuilt.
                _images.ForEach((o) => { o.Recycle(); });
            }
            catch
            {

            }
            _images.Clear();

            foreach (var media in ImageElement.Items)
            {
                // Null when loading the thumbnail throws; a blank bitmap takes the slot so indexes
                // stay aligned with Items.
                var mediaImage = GetImageForItem(media);
                if (mediaImage == null)
                {
                    mediaImage = GetEmptyImage();
                }
                _images.Add(mediaImage);
            }

            // The placeholder is appended only when items exist, so an empty element yields an
            // empty list and UpdateVisibility hides the views.
            if (ImageElement.HasItems && ImageElement.AllowMultipleImages)
            {
                _images.Add(GetNewThumbnailImage(NewPhotoBitmap));
            }
        }
        
        private Bitmap GetEmptyImage()
        {
            // Blank bitmap at thumbnail size, used wherever a slot has no image.
            return Bitmap.CreateBitmap(_columnWidth, _rowHeight, Bitmap.Config.Argb4444);
        }

        private Bitmap GetNewThumbnailImage(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return GetEmptyImage();
            }
            else
            {
                // Filtering is on, for smoother scaling.
                return Bitmap.CreateScaledBitmap(bitmap, _columnWidth, _rowHeight, true);
            }
        }

        protected override void OnDispose()
        {
            ImageElement.ImageDownloaded -= (Action<ImageElementItem>)ImageElement_DownloadComplete;

            // After this the field cannot be reused, since _images is set to null.
            _images.ForEach((o) => { o.Recycle(); });
            
            _imagesGridView = null;
            _selectedImageView = null;
            _addImageView = null;
            _images = null;
        }

        protected override void OnViewNulled()
        {
            // Only view references are dropped; bitmaps and the adapter stay so a new view can
            // show them again.
            _selectedImageView = null;
            _addImageView = null;
            _imagesGridView = null;
        }

        private void UpdateVisibility()
        {
            // The count includes the placeholder tile, so views stay visible whenever any tile
            // exists.
            int count = _images.Count;
            if (count > 0)
            {
                if (this._selectedImageView != null)
                {
                    this._selectedImageView.Visibility = ViewStates.Visible;
                }
                if (this._imagesGridView != null)
                {
                    this._imagesGridView.Visibility = ViewStates.Visible;
                }
                if (this._addImageView != null)
                {
                    this._addImageView.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                if (this._selectedImageView != null)
                {
                    this._selectedImageView.Visibility = ViewStates.Gone;
                }
                if (this._imagesGridView != null)
                {
                    this._imagesGridView.Visibility = ViewStates.Gone;
                }
                if (this._addImageView != null)
                {
                    this._addImageView.Visibility = ViewStates.Gone;
                }
            }
            // Force images refresh now they have reset their layout params.
            this.View?.RequestLayout();
        }
        
        public void AddOrUpdateItem(ImageElementItem item)
        {
            // In multi-image mode a valid selection is replaced in place. In single-image mode an
            // existing image is replaced at 0, and with no image the item is appended.
            if (ImageElement.AllowMultipleImages && SelectedIndex >= 0 && SelectedIndex < ImageElement.Items.Count)
            {
                UpdateImage(item, SelectedIndex);
            }
            else if (ImageElement.AllowMultipleImages == false && _images.Count == 1)
            {
                UpdateImage(item, 0);
            }
            else
            {
                AddImageToEnd(item);
            }

            // OnValueChanged rebuilds _images from Items, so the per-slot edit above is followed
            // by a full rebuild.
            OnValueChanged();
        }

        /// <summary>
        /// Removes the selected picture and its thumbnail.
        /// </summary>
        public void RemoveSelectedImage()
        {
            // Null covers both a selected placeholder tile and an empty element.
            if (SelectedItem == null)
            {
                return;
            }
            // The bitmap is recycled before its slot is removed, and both lists lose the same
            // index.
            _images[SelectedIndex].Recycle();
            _images.RemoveAt(SelectedIndex);
            ImageElement.Items.RemoveAt(SelectedIndex);
            if (this._horizontalGridAdapters != null)
            {
                this._horizontalGridAdapters.NotifyDataSetChanged();
                UpdateVisibility();
            }

            OnValueChanged();
        }

        /// <summary>
        /// Replaces the thumbnail at the provided associated index
        /// </summary>
        private void UpdateImage(ImageElementItem item, int index)
        {
            // The old bitmap is recycled before the slot is overwritten.
            _images[index].Recycle();
            // GetImageForItem can return null when loading the thumbnail throws. As in
            // PopulateImages, this path falls back to an empty image, so a later Recycle
            // on that slot still works.
            _images[index] = GetImageForItem(item) ?? GetEmptyImage();
            // Writing Items at the same index keeps the two lists in step.
            ImageElement.Items[index] = item;
            // Update grid images
            if (this._horizontalGridAdapters != null)
            {
                this._horizontalGridAdapters.NotifyDataSetChanged();
            }
        }

        private void AddImageToEnd(ImageElementItem item)
        {
            ImageElement.Items.Add(item);

            if (ImageElement.AllowMultipleImages == false)
            {
                // Single-image mode never has a placeholder, so the thumbnail simply goes at the
                // end.
                _images.Add(GetImageForItem(item));
            }
            else if (_images.Count == 0)
            {
                // The first image in multi-image mode also creates the placeholder tile after it.
                _images.Add(GetImageForItem(item));
                _images.Add(GetNewThumbnailImage(NewPhotoBitmap));
            }
            else
            {
                // Keep the new photo placeholder last
                int index = _images.Count;
                // For example, with two images plus the placeholder, Count is 3: the new thumbnail
                // goes in at 2 and the placeholder moves to 3.
                _images.Insert(index - 1, GetImageForItem(item));
            }

            if (this._horizontalGridAdapters != null)
            {
                // The highlight is turned off because positions have shifted.
                this._horizontalGridAdapters.ShowSelection = false;
                this._horizontalGridAdapters.NotifyDataSetChanged();
                UpdateVisibility();
            }

            // Notify listeners
            this.OnViewResize?.Invoke(this, EventArgs.Empty);
        }

        public new ImageElementItem SelectedItem
        {
            get
            {
                // This flag marks that the placeholder tile, not an item, is selected.
                if (this.AddNewPhoto)
                {
                    return null;
                }
                if (ImageElement.HasItems == false)
                {
                    return null;
                }
                // Relies on SelectedIndex lying within Items; the removal and update paths check
                // the range or go through this getter first.
                return ImageElement.Items[this.SelectedIndex];
            }
        }
        
        protected override void OnValueChanged()
        {
            base.OnValueChanged();
            // Rebuilds every thumbnail from Items, replacing whatever the incremental paths
            // produced.
            PopulateImages();
            if (this._horizontalGridAdapters != null)
            {
                this._horizontalGridAdapters.ShowSelection = false;
            }
            if (this._horizontalGridAdapters != null)
            {
                this._horizontalGridAdapters.NotifyDataSetChanged();
            }
        }

        protected override void OnReadOnlyChanged()
        {
            base.OnReadOnlyChanged();
            if (this._imagesLabel != null && this.View != null)
            {
                SetTextReadOnlyColor(this._imagesLabel, this._resourceHelper.GetColor("dialoglist_label_textcolor"));
            }
            if (this._imagesGridView != null)
            {
                // A read-only element also disables the grid, so it ignores taps.
                this._imagesGridView.Enabled = !ImageElement.ReadOnly;
            }
        }

        private Bitmap GetImageForItem(ImageElementItem item)
        {
            // A framed placeholder is shown until the ImageDownloaded event supplies the file.
            if (item.ImageNeedsDownloading == true)
            {
                return DefaultBitmap();
            }

            try
            {
                Bitmap originalImage = null;
                // Any exception from the cache or scaling is swallowed, and null is returned
                // below.
                originalImage = Common.ThumbnailCache.Instance.GetThumbnail(ThumbnailType.ImageElement, item.FileName);
                return GetNewThumbnailImage(originalImage);
            }
            catch (Exception)
            { }

            return null;
        }
        
        private Bitmap DefaultBitmap()
        {
            float density = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;

            Bitmap bitmap = Bitmap.CreateBitmap(_columnWidth, _rowHeight, Bitmap.Config.Argb4444);
            Canvas imageCanvas = new Canvas(bitmap);
            imageCanvas.DrawColor(Color.White);

            Paint paint = new Paint
            {
                Dither = true,
                FilterBitmap = true,
                AntiAlias = true,
                Color = Color.DarkGray,
                StrokeWidth = density * 2.0f
            };
            paint.SetStyle(Paint.Style.Stroke);
            imageCanvas.DrawRect(0, 0, _columnWidth, _rowHeight, paint);

            // Integer division centres the icon: an 88 pixel column with a 24 pixel icon puts it
            // at (88 - 24) / 2 = 32. A larger icon gets a negative origin and is clipped.
            var xOrigin = (_columnWidth - DownloadBitmap.Width) / 2;
            var yOrigin = (_rowHeight - DownloadBitmap.Height) / 2;

            // Draw image in the center
            imageCanvas.DrawBitmap(DownloadBitmap, xOrigin, yOrigin, paint);

            return bitmap;
        }

        /// <summary>
        /// Horizontal thumbnail grid view images
        /// </summary>
        private partial class HorizontalGridAdapter : global::Android.Widget.BaseAdapter
        {
            private Context _context;
            private List<Bitmap> _images;
            public bool ShowSelection;
            private int _selectedPosition = -1;

            public HorizontalGridAdapter()
            {
            }

            public void SetImages(Context context, List<Bitmap> images)
            {
                this._context = context;
                _images = images;
            }

            public override int Count
            {
                get 
                {
                    var count = 0;
                    if (_images != null)
                    {
                        count = this._images.Count;
                    }

                    return count; 
                }
            }

            public override long GetItemId(int position)
            {
                // Items are identified by position alone, matching the index alignment of the
                // image list.
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ImageView imageView = null;
                var gridView = (GridView)parent;
                if (this._images != null)
                {
                    int count = this._images.Count;
                    if (count > position)
                    {
                        // A new ImageView is built on every call, ignoring convertView, and sized
                        // to the bitmap itself.
                        imageView = new ImageView(this._context);
                        var image = this._images[position];
                        imageView.LayoutParameters = new global::Android.Widget.AbsListView.LayoutParams(image.Width, image.Height);
                        imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                        imageView.SetImageBitmap(image);
                        this.UpdateGridSize(gridView);
                    }
                }
                // Null is returned when position lies past the end of the image list.
                return imageView;
            }
        }
    }
}
