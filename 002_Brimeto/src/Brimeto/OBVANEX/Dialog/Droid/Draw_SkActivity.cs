/*
 * Hosts a sketch-drawing fragment in its own activity and returns the outcome to the activity that
 * launched it. LaunchWithResult starts it with an optional file name. OnCreate passes that name to
 * the fragment and sets a translated title. OnOk or OnCancel then set the result and close the
 * activity.
 */
using Android.Content;
using Android.OS;
using Android.App;

using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.OBVANEX.Dialog.Droid
{
	[Activity(Theme = "@style/MyThemeWithTitle", ConfigurationChanges = Android.Content.PM.ConfigChanges.Locale | Android.Content.PM.ConfigChanges.LayoutDirection)]
	public class Draw_SkActivity : AppCompatActivity
	{
		/// <summary>
		/// Request code that callers match in their activity-result handling to recognise the
		/// sketch result.
		/// </summary>
		public const int Sketch_Draw_Request = 103;

		private readonly ITranslationManager m_translationManager;

		public Draw_SkActivity()
		{
			m_translationManager = DependencyManager.Get<ITranslationManager>();
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// When the activity is recreated, the fragment manager restores the tagged fragment
			// itself, so adding another here would stack two copies.
			if(null == SupportFragmentManager.FindFragmentByTag("drawFragment"))
			{
				// GetStringExtra yields null when LaunchWithResult was given no file name.
				AndroidX.Fragment.App.Fragment dFragment = Draw_SkFragment.NewInstance(Intent.GetStringExtra("filename"));
				AndroidX.Fragment.App.FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
				ft.Add(Android.Resource.Id.Content, dFragment, "drawFragment");
				ft.Commit();

			}
			Title = m_translationManager.GetTranslationFromId("EnterSketch");
		}

		/// <summary>
		/// Opens the sketch pad on fileName (an empty pad when null); the result comes back to
		/// activity with Sketch_Draw_Request.
		/// </summary>
		public static void LaunchWithResult(Activity activity, string fileName)
		{
			Intent intent = new Intent(activity, typeof(Draw_SkActivity));
			if (fileName != null)
				intent.PutExtra("filename", fileName);
			activity.StartActivityForResult(intent, Sketch_Draw_Request);
		}

		public void OnCancel()
		{
			SetResult(Result.Canceled, null);
			Finish();
		}

		public void OnOk(Intent intent)
		{
			SetResult(Result.Ok, intent);
			Finish();
		}
	}
}
