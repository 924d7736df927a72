/*
 * Shows the entry screen's video list in a RecyclerView whose adapter reads from the view model,
 * and supports swipe-to-refresh. A swipe starts the view model's GetYoutubeVideoList. Once that
 * finishes, the spinner is switched off on the main thread.
 */
using System;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.ViewModels.EntryPage;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public class EntryScreenYoutubeVideoFragment : Fragment
    {
        #region ui components
        
        /// <summary>
        /// Both fields stay null until Cheeseknife.Inject in OnCreateView fills them from the
        /// inflated layout.
        /// </summary>
        [InjectView(Resource.Id.youtubeVideoListScreenRefresher)]
        private AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout? mRefresher;
        [InjectView(Resource.Id.youtubeVideoRecyclerLIst)]
        private RecyclerView? mVideoList;

        #endregion

        private EntryScreenYoutubeVideoSelectionRecyclerAdapter? mEntryScreenYoutubeVideoSelectionRecyclerAdapter;
        protected EntryPageYoutubeViewModel EntryPageYoutubeViewModel { get; set; }

        public static Fragment Create(EntryPageYoutubeViewModel entryPageYoutubeViewModel)
        {
            // An empty Arguments bundle is attached, but the view model is held only in the
            // property and not in the bundle, so a recreated fragment starts without it.
            return new EntryScreenYoutubeVideoFragment { EntryPageYoutubeViewModel = entryPageYoutubeViewModel, Arguments = new Bundle() };
        }

        private readonly IDiagnostics.IDiagnostics mDiagnostics;
        public EntryScreenYoutubeVideoFragment()
        {
            mDiagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }

        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.YoutubeVideoListScreen, container, false);

            Cheeseknife.Inject(this, view);

            //Initialize layout manager
            var linearLayoutManager = new LinearLayoutManager(Activity);

            // A fragment the system recreated through the default constructor has no view model
            // yet; it gets a new one, as the entry screen gives its video page.
            EntryPageYoutubeViewModel ??= new EntryPageYoutubeViewModel();

            //Initialize our recycler view adapter
            mEntryScreenYoutubeVideoSelectionRecyclerAdapter =
                new EntryScreenYoutubeVideoSelectionRecyclerAdapter(EntryPageYoutubeViewModel);

            mVideoList.SetLayoutManager(linearLayoutManager);

            mVideoList.SetAdapter(mEntryScreenYoutubeVideoSelectionRecyclerAdapter);

            // The handler is attached on every OnCreateView, to the refresher just injected from
            // the new view.
            mRefresher.Refresh += Refresher_Refresh;

            return view;
        }

        private void Refresher_Refresh(object? sender, EventArgs e)
        {
            // An async void local lets the synchronous event handler await the reload; the
            // refresher is marked as refreshing before the list is fetched.
            async void NavigationAsync()
            {
                mRefresher!.Refreshing = true;

                await EntryPageYoutubeViewModel.GetYoutubeVideoList();

                // The continuation after the await is not guaranteed to run on the UI thread, so
                // the spinner is turned off through MainThread.
                MainThread.BeginInvokeOnMainThread(RefreshedTheList);
            }

            NavigationAsync();
        }

        private void RefreshedTheList()
        {
            mRefresher!.Refreshing = false;
        }
    }
}
