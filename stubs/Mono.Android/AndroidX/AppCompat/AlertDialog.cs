// Stand-in for the Android platform API (AndroidX.AppCompat.App.AlertDialog): the AppCompat alert dialog and its
// builder, holding and doing what the framework AlertDialog does.
using Android.Content;
using Android.Runtime;

namespace AndroidX.AppCompat.App
{
	[Register ("androidx/appcompat/app/AlertDialog", DoNotGenerateAcw = true)]
	public partial class AlertDialog : global::Android.App.AlertDialog
	{
		public AlertDialog (Context context) : base (context) { }

		[Register ("androidx/appcompat/app/AlertDialog$Builder", DoNotGenerateAcw = true)]
		public new partial class Builder : global::Android.App.AlertDialog.Builder
		{
			public Builder (Context context) : base (context) { }
			public Builder (Context context, int themeResId) : base (context, themeResId) { }

			protected override global::Android.App.AlertDialog NewDialog (Context context) => new AlertDialog (context);
			public new AlertDialog Create () => (AlertDialog) base.Create ();
			public new AlertDialog Show () { var d = Create (); d.Show (); return d; }
		}
	}
}
