/*
 * Paging by index: counts pages, builds one page's view, clears its item views.
 */
using Android.Views;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    interface IPagingActivity
    {
        int PageCount();
        View LoadPage(int pageIndex);

        void ClearPageItemViews(int pageIndex);
    }
}
