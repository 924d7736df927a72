// Stand-in for the Android platform API (AndroidX.Preference.PreferenceManager): the default shared preferences
// are the package's "<package>_preferences" file, as on the device.
using Android.Content;

namespace AndroidX.Preference
{
	public partial class PreferenceManager : global::Java.Lang.Object
	{
		public static ISharedPreferences GetDefaultSharedPreferences (Context context)
			=> context.GetSharedPreferences (context.PackageName + "_preferences", FileCreationMode.Private);
	}
}
