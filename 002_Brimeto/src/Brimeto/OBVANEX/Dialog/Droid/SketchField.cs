using Android.Graphics;
using Android.Views;
using Brimeto.OBVANEX.Dialog.Common;
using Brimeto.OBVANEX.Elements;
using System;
using Android.Content;
using Android.Widget;
namespace Brimeto.OBVANEX.Dialog.Droid
{
  public class SketchField : Field
  {
    #region Constructor

    public SketchField( Element element )
      : base( element )
    {
      this.LayoutId = Resource.Layout.SketchElement;
      // This subscription is removed in OnDispose. Without that, the element would keep this field
      // alive.
      SketchElement.ImageDownloaded += SketchElement_ImageDownloaded;
    }


    #endregion

    #region Properties

    public SketchElement SketchElement
    {
      get { return ( SketchElement )this.Element; }
    }

    #endregion


    #region Fields

    private Bitmap thumbnailBitmap;

    /// <summary>
    /// Static Bitmap used to display an image till sketch is being downloaded
    /// </summary>
    static Bitmap downloadingPhotoBitmap;
    /// <summary>
    /// Property to get/ set static Bitmap
    /// </summary>
    public static Bitmap DownloadingPhotoBitmap
    {
      get { return downloadingPhotoBitmap; }
      set { downloadingPhotoBitmap = value; }
    }

    /// <summary>
    /// Container view for this type of dialog element
    /// </summary>
    View containerView;

    /// <summary>
    /// Image view for this type of dialog element
    /// </summary>
    ImageView thumbnailImageView;

    /// <summary>
    /// View to hold the view containing the sketch thumbnail view and details
    /// </summary>
    private View detailsView;

    /// <summary>
    /// Label to show the name of the dialog element
    /// </summary>
    TextView labelTextView;

    #endregion


    public event EventHandler OnViewResize;


    #region OnDispose

    /// <summary>
    /// Disposes the view
    /// </summary>
    protected override void OnDispose()
    {
      SketchElement.ImageDownloaded -= SketchElement_ImageDownloaded;

      containerView = null;
      thumbnailImageView = null;
      detailsView = null;
    }

    #endregion


    #region CreateView

    /// <summary>
    /// Creates the view for this type of SketchElement
    /// </summary>
    public override void CreateView(Context context)
    {
      View = DroidResources.LoadSketchElementLayout(context, LayoutId, out this.labelTextView, out this.containerView, out this.thumbnailImageView, out this.detailsView);

      this.Label = labelTextView;

      if (this.SketchElement.Item != null)
      {
        // While downloading, the shared placeholder is shown so the thumbnail area stays visible.
        // OnValueChanged below then clears it without disposing the placeholder, because that is
        // the only case in which it is still set.
        if (this.SketchElement.Item.ImageNeedsDownloading == true)
          this.thumbnailBitmap = SketchField.DownloadingPhotoBitmap;
      }

      SetTextReadOnlyColor(labelTextView, _resourceHelper.GetColor("dialoglist_label_textcolor"));

      this.OnValueChanged();
    }

    #endregion


    #region SketchElement_ImageDownloaded

    /// <summary>
    /// Event handler for the sketch element's ImageDownloaded event
    /// </summary>
    private void SketchElement_ImageDownloaded()
    {
      // The element raises this once the file is available, so the real thumbnail replaces the
      // shared placeholder. Item is read here without a null check.
      this.thumbnailBitmap = ThumbnailCache.Instance.GetThumbnail(ThumbnailType.Sketch, this.SketchElement.Item.FileName);
      // The download can finish after OnViewNulled or OnDispose has cleared the view references,
      // so the bitmap is only stored and shown on the next CreateView.
      if (this.thumbnailImageView != null)
      {
        this.thumbnailImageView.SetImageBitmap(this.thumbnailBitmap);
      }
    }

    #endregion


    #region Methods

    #region OnViewNulled

    /// <summary>
    /// This method is called when our native view is nulled out (we no longer need it)
    /// </summary>
    /// <remarks>Derived classes should override this method to null out other references that are not the root native view</remarks>
    protected override void OnViewNulled()
    {
      this.containerView = null;
      this.thumbnailImageView = null;
      this.detailsView = null;
    }

    #endregion


    #region UpdateThumbnailVisibility

    /// <summary>
    /// Sets visibility of ImageView, showcasing Sketch thumbnail and TextView to showcase Sketch's name 
    /// based on Image availability for this instance of Sketch type of dialog element
    /// </summary>
    private void UpdateThumbnailVisibility()
    {
      // All three views are non-null only between CreateView and OnViewNulled. Callers reach this
      // method only after checking thumbnailImageView.
      if (this.thumbnailBitmap == null)
      {
        this.containerView.Visibility = ViewStates.Gone;
        this.thumbnailImageView.Visibility = ViewStates.Gone;
        this.detailsView.Visibility = ViewStates.Gone;
      }
      else
      {
        this.containerView.Visibility = ViewStates.Visible;
        this.thumbnailImageView.Visibility = ViewStates.Visible;
        this.detailsView.Visibility = ViewStates.Visible;
      }

      // Changing to or from Gone alters the row's height, so a new layout pass is requested.
      this.View.RequestLayout();
    }

    #endregion


    #region OnValueChanged

    /// <summary>
    /// Called when the value of this element has changed
    /// </summary>
    protected override void OnValueChanged()
    {
      base.OnValueChanged();
      ImageElementItem item = this.SketchElement.Item;
      if (item != null && !(this.SketchElement.Item.ImageNeedsDownloading))
      {
        this.thumbnailBitmap = ThumbnailCache.Instance.GetThumbnail(ThumbnailType.Sketch, this.SketchElement.Item.FileName);
      }
      else
      {
        // Only this else branch disposes the old bitmap, so when the item is missing or still
        // downloading the field must not keep a reference to a recycled bitmap.
        Bitmap thumbnail = this.thumbnailBitmap;
        if (!(thumbnail == null) && thumbnail != SketchField.DownloadingPhotoBitmap)
          thumbnail.Dispose();
        this.thumbnailBitmap = null;
      }
      // Value changes can arrive before CreateView or after the view is nulled. The bitmap state
      // above is still updated so the next view picks it up.
      if (this.thumbnailImageView == null)
        return;
      if (!(this.thumbnailBitmap == null))
        this.thumbnailImageView.SetImageBitmap(this.thumbnailBitmap);
      // A null bitmap keeps the last image in the ImageView, but the area is hidden here, so the
      // stale image is never seen.
      this.UpdateThumbnailVisibility();
      EventHandler onViewResize = this.OnViewResize;
      if (onViewResize == null)
        return;
      // The field's height changes when the thumbnail area is shown or hidden, so listeners are
      // told to re-measure even if the visibility stayed the same.
      onViewResize((object) this, EventArgs.Empty);
    }

    #endregion


    #region OnReadOnlyChanged

    /// <summary>
    /// Called when the read-only state of this element has changed
    /// </summary>
    protected override void OnReadOnlyChanged()
    {
      base.OnReadOnlyChanged();
      TextView label = this.labelTextView;
      // The read-only state can change while no view exists, and the label colour is only applied
      // once the label has been created.
      if (label == null || !(this.View != null))
        return;
      this.SetTextReadOnlyColor(this.labelTextView, this._resourceHelper.GetColor("dialoglist_label_textcolor"));
    }

    #endregion

    #endregion
  }
}
