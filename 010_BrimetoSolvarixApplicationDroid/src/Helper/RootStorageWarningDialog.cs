/*
 * Shows a bottom sheet whose message is filled with the folder provider's
 * DeprecatedMySolvarixPath. A button in the sheet opens a web page through a view intent.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomSheet;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Application.Droid.Helper
{
	public class RootStorageWarningDialog : BottomSheetDialogFragment
	{
		private readonly global::Brimeto.Solvarix.IFolderProvider.IFolderProvider folderProvider;

		[InjectView(2131231782)]
		private TextView messageText;

		private readonly Action callback;

		public RootStorageWarningDialog()
		{
			callback = null;
			folderProvider = DependencyManager.Get<global::Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
		}

		public RootStorageWarningDialog(Action callback)
		{
			this.callback = callback;
			folderProvider = DependencyManager.Get<global::Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(2131427454, container, false);
			// Binding fills messageText and attaches CaptureEvent from the attributes; it has to
			// run before OnViewCreated reads messageText.
			Cheeseknife.Inject(this, view);
			return view;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			Cancelable = true;
			// This call comes after the fragment's cancel setting, so it is the last value applied
			// to the dialog itself.
			base.Dialog.SetCancelable(false);
			messageText.Text = string.Format(GetString(2131624233), folderProvider.DeprecatedMySolvarixPath);
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			return new BottomSheetDialog(Context, 2131689765);
		}

		[InjectOnClick(2131232094)]
		private void CaptureEvent(object sender, EventArgs e)
		{
			string uri = "https://community.example/viewdocument/support-bulletin?CommunityKey=00000000-0000-0000-0000-000000000000";
			// If no installed app can handle the view intent, StartActivity throws.
			Intent intent = new Intent("android.intent.action.VIEW");
			intent.SetData(Android.Net.Uri.Parse(uri));
			StartActivity(intent);
		}
	}
}
