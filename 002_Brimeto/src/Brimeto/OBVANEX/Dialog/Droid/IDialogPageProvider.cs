using Android.Views;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    /// <summary>
    /// Supplies the pages of a paged dialog to its view pager.
    /// </summary>
    public interface IDialogPageProvider
    {
        /// <summary>
        /// Number of pages.
        /// </summary>
        int PageCount();

        /// <summary>
        /// Builds the view of the page at pageIndex.
        /// </summary>
        View LoadPage(int pageIndex);

        /// <summary>
        /// Drops the field views of a page the pager has removed.
        /// </summary>
        void ClearPageItemViews(int pageIndex);
    }
}
