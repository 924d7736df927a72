/*
 * Shows an introductory tour as a ViewPager of seven pages, one video page followed by six
 * image-and-text pages, with a TabLayout acting as the page indicator. OnCreate binds the buttons,
 * pager and tabs through their InjectView attributes, reads the StartProjectActivity extra and
 * fills the pager. OnPostCreate then styles the tabs and subscribes to tab selection, which
 * OnDestroy undoes. The selection handler swaps Skip and Next for Finish on the last page. Skip
 * and Finish both end the tour, opening project selection first when the extra asked for it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.ViewModels.EntryPage;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Google.Android.Material.Tabs;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Application.Droid.Fragments;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
    /// <summary>
    /// Listing keyboard, screen-size and orientation changes tells Android not to recreate the
    /// activity on rotation, so the pager keeps its page and the tab subscription stays in place.
    /// </summary>
    [Activity(Theme = "@style/Theme.AppCompat.Light.NoActionBar", ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation, HardwareAccelerated = false)]
    public class EntryScreenActivity : SolvarixActivity
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

        private readonly ISolvarix _model = DependencyManager.Get<ISolvarix>();

        /// <summary>
        /// Used as the diagnostics category for the button-click logs.
        /// </summary>
        private string Tag = "EntryScreen";

        // view Group
        [InjectView(Resource.Id.skipButton)]
        private Button skipButton = null;

        [InjectView(Resource.Id.nextButton)]
        private Button nextButton = null;

        [InjectView(Resource.Id.finishButton)]
        private Button finishButton = null;

        [InjectView(Resource.Id.pager)]
        private ViewPager vpPager = null;

        [InjectView(Resource.Id.tabLayout)]
        private TabLayout tabLayout = null;


        /// <summary>
        /// True when opened without the StartProjectActivity extra (from the project list's menu).
        /// Leaving the tour then just closes it instead of opening project selection.
        /// </summary>
        private bool startedFromProfileActivity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                SetContentView(Resource.Layout.EntryScreen);

                Cheeseknife.Inject(this);

                var extras = Intent.Extras;

                // A missing key reads as false, which makes the flag true. If the intent has no
                // extras at all, this line throws, the catch logs it, and the flag keeps its
                // default false, so leaving the tour opens project selection.
                startedFromProfileActivity = !extras.GetBoolean("StartProjectActivity");
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "");
            }

            // List order is page order: position 0 is the video page and 1 to 6 are the image
            // pages. The list's count sets the last index the selection handler compares against.
            var entryPageViewModels = new List<EntryPageBaseViewModel>(new[]
            {
                (EntryPageBaseViewModel) new EntryPageYoutubeViewModel (),

                new EntryPageImageTextViewModel
                {
                    Text = Resources.GetText(Resource.String.introductionH),
                    ImageId = Resource.Drawable.image_1
                },

                new EntryPageImageTextViewModel
                {
                    Text = Resources.GetText(Resource.String.professionalH),
                    ImageId = Resource.Drawable.image_2
                },

                new EntryPageImageTextViewModel
                {
                    Text = Resources.GetText(Resource.String.publicProjectsH),
                    ImageId = Resource.Drawable.image_3
                },

                new EntryPageImageTextViewModel
                {
                    Text = Resources.GetText(Resource.String.rulesH),
                    ImageId = Resource.Drawable.image_4
                },

                new EntryPageImageTextViewModel
                {
                    Text = Resources.GetText(Resource.String.snapH),
                    ImageId = Resource.Drawable.image_5
                },

                new EntryPageImageTextViewModel
                {
                    Text = Resources.GetText(Resource.String.oldSchoolH),
                    ImageId = Resource.Drawable.image_6
                }
            });

            vpPager.Adapter = new EntryScreenPagerAdapter(SupportFragmentManager, entryPageViewModels);

            // SetupWithViewPager creates one tab per adapter page and keeps tab selection and the
            // pager's current page in step.
            tabLayout.SetupWithViewPager(vpPager);
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            try
            {
                // The tab views sit inside the TabLayout's first child, so vg.GetChildAt(i) is the
                // view of tab i, whose padding is zeroed after it gets the selector icon.
                for (var i = 0; i < tabLayout.TabCount; i++)
                {
                    tabLayout.GetTabAt(i).SetIcon(Resource.Drawable.tab_selector);
                    var vg = (ViewGroup)tabLayout.GetChildAt(0);
                    var vgTab = (ViewGroup)vg.GetChildAt(i);
                    vgTab.SetPadding(0, 0, 0, 0);

                }
            }
            catch (Exception ex)
            {
                // A failure while styling is shown as an error toast and logged, and the
                // subscription below still runs.
                _model.SendNotification(ex.Message, ToastType.Error);
                _diagnostics.CommonDiagnostics(ex, "");
            }

            // Subscribed here and removed in OnDestroy, so each activity instance attaches the
            // handler once and releases it when destroyed.
            if (tabLayout != null)
                tabLayout.TabSelected += HandleViewPagerSelectedPageChanged;
        }

        protected override void OnResume()
        {
            base.OnResume();
            ReferenceStrings();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (tabLayout != null)
                tabLayout.TabSelected -= HandleViewPagerSelectedPageChanged;
        }

        public override void ReferenceStrings()
        {
        }

        private void HandleViewPagerSelectedPageChanged(Object sender, TabLayout.TabSelectedEventArgs e)
        {
            try
            {
                int currentPos = tabLayout.SelectedTabPosition;
                // Example: with seven pages total is 6, so positions 0 to 5 show Skip and Next,
                // and position 6 shows only Finish.
                int total = vpPager.Adapter.Count - 1;

                if (currentPos != total)
                {
                    skipButton.Visibility = Android.Views.ViewStates.Visible;
                    nextButton.Visibility = Android.Views.ViewStates.Visible;
                    finishButton.Visibility = Android.Views.ViewStates.Gone;

                }
                else
                {
                    // Invisible keeps Skip's space in the layout, whereas Gone removes Next from
                    // the layout entirely.
                    skipButton.Visibility = Android.Views.ViewStates.Invisible;
                    nextButton.Visibility = Android.Views.ViewStates.Gone;
                    finishButton.Visibility = Android.Views.ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                _model.SendNotification(ex.Message, ToastType.Error);
                _diagnostics.CommonDiagnostics(ex, "");
            }
        }

        [InjectOnClick(Resource.Id.skipButton)]
        private void SkipButtonClick(Object sender, EventArgs e)
        {
            _diagnostics.CommonDiagnostics(Tag, "SkipButtonClicked: " + vpPager.CurrentItem);

            // Skip and Finish differ only in their log line; both leave the tour the same way.
            GotoSubscriptionActivity();
        }

        [InjectOnClick(Resource.Id.finishButton)]
        private void FinishButtonClick(Object sender, EventArgs e)
        {
            _diagnostics.CommonDiagnostics(Tag, "FinishButtonClicked: " + vpPager.CurrentItem);

            GotoSubscriptionActivity();
        }


        [InjectOnClick(Resource.Id.nextButton)]
        private void NextButtonClick(object sender, EventArgs e)
        {
            try
            {
                _diagnostics.CommonDiagnostics(Tag, "NextButtonClicked: " + vpPager.CurrentItem + "");

                // Moving the pager selects the matching tab, which fires the selection handler;
                // the indicator is also scrolled to the new position. On the last page the handler
                // has already hidden this button.
                int next = vpPager.CurrentItem + 1;
                vpPager.CurrentItem = next;
                tabLayout.SetScrollPosition(next, 0, true);

            }
            catch (Exception ex)
            {
                _model.SendNotification(ex.Message, ToastType.Error);
                _diagnostics.CommonDiagnostics(ex, "");
            }
        }

        private void GotoSubscriptionActivity()
        {

            // The flag is true only when the StartProjectActivity extra was false or missing; then
            // the tour just closes back to the screen that opened it.
            if (!startedFromProfileActivity)
            {
                ProjectSelectionActivity.Launch(this, TypesAndEnums.PageType.CreateSubscription);
            }
            // Finish runs on both paths, so the tour leaves the back stack even after project
            // selection is launched.
            Finish();

        }
    }
}
