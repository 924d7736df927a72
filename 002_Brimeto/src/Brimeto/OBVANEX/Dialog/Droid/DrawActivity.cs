using Android.App;
using Android.Content;
using Android.OS;

using AndroidX.AppCompat.App;

using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.OBVANEX.Dialog.Droid
{
	/// <summary>
	/// Screen for drawing a signature; hosts DrawFragment and hands its result back to the caller.
	/// </summary>
	[Activity(Theme = "@style/MyThemeWithTitle", ConfigurationChanges = Android.Content.PM.ConfigChanges.Locale | Android.Content.PM.ConfigChanges.LayoutDirection)]
	public class DrawActivity : AppCompatActivity
	{
		public const int Signature_Draw_Request = 102;

		private readonly ITranslationManager m_translationManager;

		public DrawActivity()
		{
			m_translationManager = DependencyManager.Get<ITranslationManager>();
		}

		/// <summary>
		/// Intent that opens the pad on the signature file, or on an empty pad when fileName is null.
		/// </summary>
		public static Intent CreateIntent(string fileName)
		{
			Intent intent = new Intent(Android.App.Application.Context, typeof(DrawActivity));
			if (fileName != null)
				intent.PutExtra("filename", fileName);
			return intent;
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			if (null == SupportFragmentManager.FindFragmentByTag("drawFragment"))
			{
				AndroidX.Fragment.App.Fragment dFragment = DrawFragment.NewInstance(Intent.GetStringExtra("filename"));
				AndroidX.Fragment.App.FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
				ft.Add(Android.Resource.Id.Content, dFragment, "drawFragment");
				ft.Commit();
			}
			Title = m_translationManager.GetTranslationFromId("EnterSignature");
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
