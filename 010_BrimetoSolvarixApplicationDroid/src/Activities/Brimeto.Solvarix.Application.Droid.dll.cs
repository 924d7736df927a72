/*
 * Hosts two Android activities: a launcher splash screen that mirrors a SplashPageViewModel onto
 * injected views, and a container that builds a Xamarin.Forms page by name and shows it as a
 * fragment. Each activity's static Launch puts values into Intent extras, and its OnCreate reads
 * them back. The splash activity subscribes to the view model in OnResume and unsubscribes in
 * OnPause, and sends every view update to the main thread. Both activities set
 * SolvarixApplication.CurrentActivity when resumed. The dialogs namespace adds enums and static
 * fields whose values live for the whole process.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.ViewModels.SplashPage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Xamarin.Forms.Platform.Android;

namespace Brimeto.Solvarix.Application.Droid.Activities {
	/// <summary>
	/// The listed configuration changes do not recreate the activity, so fields such as
	/// requestLogout and endpointType keep their values across rotation.
	/// </summary>
	[global::Android.App.Activity (Label="@string/ApplicationName", MainLauncher=true, Icon="@drawable/m_icon", Theme="@style/AppThemeSplash", ConfigurationChanges=global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.KeyboardHidden, HardwareAccelerated=false)]
	public class SplashActivity : global::AndroidX.Fragment.App.FragmentActivity {
		private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
		/// <summary>
		/// Launch writes the extras under these keys and OnCreate reads them, so both sides must
		/// use the same strings.
		/// </summary>
		private const string RequestLogoutKey = "RequestLogout";
		private const string EndpointTypeKey = "BrimetoEndpointType";
		/// <summary>
		/// Read from the intent in OnCreate, handed to the view model on the next OnResume, then
		/// cleared so later resumes do not repeat the logout request.
		/// </summary>
		private bool requestLogout;
		private SplashPageViewModel viewModel;
		[InjectView(2131231170)]
		private TextView versionText;
		[InjectView(2131230738)]
		private TextView betaText;
		[InjectView(2131231227)]
		private Button loginButton;
		[InjectView(2131232195)]
		private LinearLayout progressLayout;
		[InjectView(2131232070)]
		private TextView progressText;
		private BrimetoEndpointType endpointType;

		/// <summary>
		/// Creates the view model on first access, so the Update calls in OnCreate already have
		/// one; the backing field stays null until then.
		/// </summary>
		private SplashPageViewModel ViewModel {
			get {
				if (viewModel == null) {
					viewModel = new SplashPageViewModel();
				}
				return viewModel;
			}
		}

		public static void Launch(Activity activity, bool requestLogout, BrimetoEndpointType brimetoEndpointType) {
			var intent = new Intent(activity, typeof(SplashActivity));
			intent.PutExtra(RequestLogoutKey, requestLogout);
			// The enum is passed as its int value and cast back in OnCreate.
			intent.PutExtra(EndpointTypeKey, (int)brimetoEndpointType);
			activity.StartActivity(intent);
		}

		public SplashActivity() {
			diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
		}

		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			// Xamarin.Essentials needs the activity before the view model asks for permissions.
			Xamarin.Essentials.Platform.Init(this, savedInstanceState);
			requestLogout = Intent.GetBooleanExtra(RequestLogoutKey, false);
			// A start from the launcher carries no extras, so the defaults apply: no logout and
			// the Production endpoint.
			endpointType = (BrimetoEndpointType)Intent.GetIntExtra(EndpointTypeKey, (int)BrimetoEndpointType.Production);
			SetContentView(Resource.Layout.activity_splash);
			// Must run before the Update calls below, which read the fields marked InjectView.
			Cheeseknife.Inject(this);
			UpdateVersionText();
			UpdateBetaText();
			UpdateProgress();
		}

		/// <summary>
		/// Every view change goes through BeginInvokeOnMainThread. Expired and AppVersion both
		/// redraw the version text because UpdateVersionText reads both. Property names not listed
		/// are ignored.
		/// </summary>
		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
			switch (e.PropertyName) {
				case "Expired":
				case "AppVersion":
					Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(UpdateVersionText);
					break;
				case "BetaVersion":
					Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(UpdateBetaText);
					break;
				case "UnsupportedDevice":
					// Acts only when the flag turns true. The warning is appended to the current
					// text, and a later UpdateVersionText replaces it.
					if (ViewModel.UnsupportedDevice) {
						Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(ShowUnsupportedDevice);
					}
					break;
				case "ShowLoginButton":
					UpdateLoginButton();
					break;
				case "ProgressText":
					Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(UpdateProgress);
					break;
			}
		}

		private void UpdateLoginButton() {
			Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(ApplyLoginButtonVisibility);
		}

		protected override void OnResume() {
			base.OnResume();
			SolvarixApplication.CurrentActivity = this;
			// These values are set before subscribing and before Resume, so the view model's
			// resume work sees them.
			ViewModel.RequestedLogout = requestLogout;
			ViewModel.BrimetoEndpointType = endpointType;
			requestLogout = false;
			UpdateLoginButton();
			// Added here and removed in OnPause, so the handler is attached once per resume.
			ViewModel.PropertyChanged += OnViewModelPropertyChanged;
			ViewModel.Resume();
		}

		protected override void OnPause() {
			viewModel.PropertyChanged -= OnViewModelPropertyChanged;
			base.OnPause();
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults) {
			// Passes the results to Xamarin.Essentials so its pending permission requests can
			// complete.
			Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}

		[InjectOnClick(2131231227)]
		private void OnLoginButtonClick(object sender, EventArgs e) {
			if (!viewModel.SignInCommand.CanExecute(null)) {
				return;
			}
			viewModel.SignInCommand.Execute(null);
		}

		private void UpdateVersionText() {
			// The text is filled in even when hidden. When expired, a space and a resource string
			// are appended, as in "1.2.3" + " " + suffix.
			versionText.Visibility = ViewModel.Expired ? ViewStates.Visible : ViewStates.Gone;
			versionText.SetTextColor(Resources.GetColor(2131034172));
			versionText.Text = ViewModel.AppVersion;
			if (ViewModel.Expired) {
				versionText.Text = versionText.Text + " " + Resources.GetString(2131624201);
			}
		}

		private void UpdateBetaText() {
			betaText.Visibility = ViewModel.BetaVersion ? ViewStates.Visible : ViewStates.Gone;
		}

		private void ShowUnsupportedDevice() {
			versionText.SetTextColor(global::Android.Graphics.Color.Red);
			versionText.Text = versionText.Text + System.Environment.NewLine + Resources.GetString(2131624058);
		}

		private void UpdateProgress() {
			progressText.Text = ViewModel.ProgressText;
			// A null or empty progress text hides the whole progress layout.
			progressLayout.Visibility = string.IsNullOrEmpty(ViewModel.ProgressText) ? ViewStates.Gone : ViewStates.Visible;
		}

		private void ApplyLoginButtonVisibility() {
			loginButton.Visibility = ViewModel.ShowLoginButton ? ViewStates.Visible : ViewStates.Gone;
		}
	}
	[global::Android.App.Activity (Theme="@style/ThemeMaterial", HardwareAccelerated=true, ConfigurationChanges=global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.KeyboardHidden)]
	public class XamarinFormsContainerActivity : global::AndroidX.AppCompat.App.AppCompatActivity {
		private static readonly string PageNameKey = "PageName";
		private static readonly string ParameterKey = "Parameter";

		public static void Launch(Activity activity, string pageName, object parameter = null) {
			var intent = new Intent(activity, typeof(XamarinFormsContainerActivity));
			var extras = new Bundle();
			extras.PutString(PageNameKey, pageName);
			if (parameter != null) {
				string value;
				// Primitives and strings are sent with ToString (5 becomes "5"), and anything else
				// as JSON; OnCreate decodes each form by the target constructor's argument type.
				if (parameter.GetType().IsPrimitive || parameter is string) {
					value = parameter.ToString();
				} else {
					value = JsonConvert.SerializeObject(parameter);
				}
				extras.PutString(ParameterKey, value);
			}
			intent.PutExtras(extras);
			activity.StartActivity(intent);
		}

		/// <summary>
		/// Kept so OnStart and OnStop can forward appearing and disappearing to the Forms page.
		/// </summary>
		private Xamarin.Forms.Page page;

		/// <summary>
		/// Creates the Forms page named in the extras from the Views part: with a parameter, through
		/// its one-argument constructor (the text parsed back into that argument's type), else through
		/// its default constructor.
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			Xamarin.Essentials.Platform.Init(this, savedInstanceState);
			Xamarin.Forms.Forms.Init(this, savedInstanceState);
			SetContentView(Resource.Layout.activity_xamarin_forms_container);
			ActionBar?.SetDisplayHomeAsUpEnabled(true);

			var pageName = Intent.Extras?.GetString(PageNameKey);
			var parameter = Intent.Extras?.GetString(ParameterKey);
			// Matches on the simple type name in the assembly that holds PointManagerPage and
			// takes the first Page subtype found. An unknown name throws below.
			var pageType = typeof(Brimeto.Solvarix.Application.Views.PointManager.PointManagerPage).Assembly.GetTypes()
				.FirstOrDefault(t => t.Name == pageName && typeof(Xamarin.Forms.Page).IsAssignableFrom(t));
			if (pageType == null) {
				throw new InvalidOperationException("No page named " + pageName);
			}
			if (parameter == null) {
				page = (Xamarin.Forms.Page)Activator.CreateInstance(pageType);
			} else {
				// With a parameter present, the page needs a constructor with exactly one
				// argument; otherwise First throws.
				var ctor = pageType.GetConstructors().First(c => c.GetParameters().Length == 1);
				var argumentType = ctor.GetParameters()[0].ParameterType;
				object argument;
				if (argumentType == typeof(string)) {
					argument = parameter;
				} else if (argumentType.IsPrimitive) {
					// Parses with the invariant culture, so "42" with an int argument gives 42.
					argument = Convert.ChangeType(parameter, argumentType, System.Globalization.CultureInfo.InvariantCulture);
				} else {
					argument = JsonConvert.DeserializeObject(parameter, argumentType);
				}
				page = (Xamarin.Forms.Page)ctor.Invoke(new[] { argument });
			}
			// The activity title changes only when the page has a non-empty title.
			if (!string.IsNullOrEmpty(page.Title)) {
				Title = page.Title;
			}
			// The page must be a ContentPage for this cast to work; its fragment is added to the
			// activity's content root.
			SupportFragmentManager.BeginTransaction().Add(global::Android.Resource.Id.Content, ((Xamarin.Forms.ContentPage)page).CreateSupportFragment(this)).Commit();
		}

		protected override void OnStart() {
			base.OnStart();
			page?.SendAppearing();
		}

		protected override void OnStop() {
			page?.SendDisappearing();
			base.OnStop();
		}

		public override bool OnOptionsItemSelected(IMenuItem item) {
			// The Up arrow acts as back, and the base result is still returned.
			if (item.ItemId == global::Android.Resource.Id.Home) {
				OnBackPressed();
			}
			return base.OnOptionsItemSelected(item);
		}

		protected override void OnResume() {
			base.OnResume();
			SolvarixApplication.CurrentActivity = this;
		}
	}
}
namespace Brimeto.Solvarix.Application.Droid.Dialogs {
	public static class GFXPickerDialogStatics {
		/// <summary>
		/// Static fields hold one recipient and callback for the whole process, so setting them
		/// again replaces the earlier values.
		/// </summary>
		public static GFXPickerRecipient ST_recipient;
		public static System.Action<GFXPickerRecipient, object> STaction;
	}
	public enum GFXPickerRecipient {
		none,
		feature,
	}
	public enum OkState {
		QueryRequiredFiles,
		DownloadRequiredFile,
		Unknown,
		Yes,
	}
	public enum iFeatureACEmode {
		None,
		Add,
		Copy,
		Edit,
	}
	/// <summary>
	/// These static fields carry values between callers and stay in place until someone overwrites
	/// them.
	/// </summary>
	public static class keypad_textStatics {
		public static string _name;
		public static string _hint;
		public static string _entrystring;
		public static bool allowpassback;
		public static Brimeto.Solvarix.Core.Model.MessageBoxEventArgs passbackargs;
	}
}
