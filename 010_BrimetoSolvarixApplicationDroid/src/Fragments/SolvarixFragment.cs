/*
 * A fragment base class that carries a settable display title.
 */
using Android.OS;
using Android.Runtime;
using AndroidX.Fragment.App;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
	public class SolvarixFragment : Fragment
	{
		public string Title { get; set; }
	}
}
