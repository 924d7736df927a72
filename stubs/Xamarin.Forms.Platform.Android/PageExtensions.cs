// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): a Forms page embedded in an
// Android screen as a fragment. Its view is one plain native view that holds the page; no renderers make native
// views for the page's elements (the host shows the elements and hands user events to them itself).
using Android.Content;
using Android.OS;
using Android.Views;

namespace Xamarin.Forms.Platform.Android
{
	public static class PageExtensions
	{
		public static AndroidX.Fragment.App.Fragment CreateSupportFragment (this ContentPage view, Context context) =>
			Forms.IsInitialized ? new EmbeddedSupportFragment (new EmbeddedPageView (context, view))
			: throw new System.InvalidOperationException ("call Forms.Init() before this");
	}

	/// <summary>
	/// The native view that holds an embedded Forms page. The page's alerts (DisplayAlert) show as alert dialogs of
	/// its screen: accept is the positive button, cancel the negative one and Back.
	/// </summary>
	public class EmbeddedPageView : global::Android.Widget.FrameLayout
	{
		public EmbeddedPageView (Context context, Page page) : base (context)
		{
			Page = page;
			page.IsPlatformEnabled = true;
			MessagingCenter.Subscribe<Page, Internals.AlertArguments> (this, "Xamarin.SendAlert", ShowAlert, page);
		}

		public Page Page { get; }

		void ShowAlert (Page sender, Internals.AlertArguments arguments)
		{
			var builder = new global::Android.App.AlertDialog.Builder (Context).SetTitle (arguments.Title).SetMessage (arguments.Message)
				.SetNegativeButton (arguments.Cancel, (s, e) => arguments.SetResult (false));
			if (arguments.Accept != null)
				builder.SetPositiveButton (arguments.Accept, (s, e) => arguments.SetResult (true));
			builder.Show ().CancelEvent += (s, e) => arguments.SetResult (false);
		}
	}

	sealed class EmbeddedSupportFragment : AndroidX.Fragment.App.Fragment
	{
		readonly EmbeddedPageView view;

		public EmbeddedSupportFragment (EmbeddedPageView view) => this.view = view;

		public override global::Android.Views.View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => view;
	}
}
