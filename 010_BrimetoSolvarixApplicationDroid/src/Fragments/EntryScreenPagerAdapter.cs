/*
 * Supplies one fragment per entry-page view model to a view pager, choosing the fragment type from
 * the view model's runtime type. FragmentPagerAdapter keeps the fragments that GetItem returns and
 * calls GetItem again only for positions it has not built yet. With
 * BehaviorResumeOnlyCurrentFragment, only the page on screen is resumed; the others stay started.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    using AndroidX.Fragment.App;

    public class EntryScreenPagerAdapter : FragmentPagerAdapter
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        /// <summary>
        /// The order of this list is the page order, and Count reads it directly.
        /// </summary>
        List<Brimeto.Solvarix.Application.ViewModels.EntryPage.EntryPageBaseViewModel> ViewModels;

        //This constructor is required for AndroidRuntime
        public EntryScreenPagerAdapter(System.IntPtr javaReference,
          Android.Runtime.JniHandleOwnership transfer)
          : base(javaReference, transfer)
        {
            _diagnostics = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }

        public EntryScreenPagerAdapter(FragmentManager fm, List<Brimeto.Solvarix.Application.ViewModels.EntryPage.EntryPageBaseViewModel> entryPageViewModels)
      : base(fm, FragmentPagerAdapter.BehaviorResumeOnlyCurrentFragment)
        {
            _diagnostics = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
            ViewModels = entryPageViewModels;
        }

        public override int Count => ViewModels.Count;

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            // Positions past the end yield no fragment rather than an index exception.
            if(ViewModels.Count  <= position)
            {
                return null;
            }

            Brimeto.Solvarix.Application.ViewModels.EntryPage.EntryPageBaseViewModel entryPageBaseViewModel =
              ViewModels[position];

            if (entryPageBaseViewModel is Brimeto.Solvarix.Application.ViewModels.EntryPage.EntryPageYoutubeViewModel entryPageYoutubeViewModel)
            {
                return Brimeto.Solvarix.Application.Droid.Fragments.EntryScreenYoutubeVideoFragment.Create(entryPageYoutubeViewModel);
        }

            if (entryPageBaseViewModel is Brimeto.Solvarix.Application.ViewModels.EntryPage.EntryPageImageTextViewModel entryPageImageTextViewModel)
        {
                return Brimeto.Solvarix.Application.Droid.Fragments.EntryScreenImageTextFragment.Create(entryPageImageTextViewModel);
        }

            // A view model that is neither the YouTube kind nor the image-and-text kind gets no
            // fragment.
            return null;
        }
    }
}
