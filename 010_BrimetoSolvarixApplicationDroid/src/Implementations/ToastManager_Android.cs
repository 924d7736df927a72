/*
 * Shows one styled toast at a time on the current activity. The public methods post their work to
 * the main thread through Xamarin.Essentials MainThread. ShowToast then cancels the previous
 * toast, inflates a layout chosen by ToastType, fills in the message and keeps the new toast so
 * the next call can cancel it.
 */
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Implementations;

public class ToastManager_Android : IToastManager
{
	private readonly ITranslationManager _translationManager;

	/// <summary>
	/// Static, so the toast shown last is cancelled even when a different instance shows the next
	/// one.
	/// </summary>
	private static Toast _toast;

	public ToastManager_Android()
	{
		_translationManager = DependencyManager.Get<ITranslationManager>();
	}

	public void ShowTransToast(string tranString, ToastType toastType)
	{
		// The translation is looked up on the calling thread, before the work is posted.
		string str = _translationManager.GetTranslationFromId(tranString);
		MainThread.BeginInvokeOnMainThread(delegate
		{
			ShowToast(str, toastType, ToastLength.Short);
		});
	}

	public void ShowToastShort(string message, ToastType toastType)
	{
		MainThread.BeginInvokeOnMainThread(delegate
		{
			ShowToast(message, toastType, ToastLength.Short);
		});
	}

	public void ShowToastLong(string message, ToastType toastType)
	{
		MainThread.BeginInvokeOnMainThread(delegate
		{
			ShowToast(message, toastType, ToastLength.Long);
		});
	}

	private void ShowToast(string message, ToastType toastType, ToastLength toastLength)
	{
		// Errors from cancelling are ignored so that they cannot stop the new toast.
		if (_toast != null)
		{
			try
			{
				_toast.Cancel();
			}
			catch
			{
			}
		}
		// With no activity nothing is shown, though any earlier toast has already been cancelled.
		if (SolvarixApplication.CurrentActivity == null)
		{
			return;
		}
		Toast toast = new Toast(SolvarixApplication.CurrentActivity)
		{
			Duration = toastLength
		};
		// Places Default, Info and Warning toasts at the top of the screen at full width.
		GravityFlags gravity = GravityFlags.Top | GravityFlags.FillHorizontal;
		int resource;
		switch (toastType)
		{
		case ToastType.Default:
			resource = Resource.Layout.toast_normal;
			toast.SetGravity(gravity, 0, 0);
			break;
		case ToastType.Info:
			resource = Resource.Layout.toast_info;
			toast.SetGravity(gravity, 0, 0);
			break;
		case ToastType.Warning:
			resource = Resource.Layout.toast_warning;
			toast.SetGravity(gravity, 0, 0);
			break;
		// Other types use the normal layout and keep the toast's default position.
		default:
			resource = Resource.Layout.toast_normal;
			break;
		}
		View view = SolvarixApplication.CurrentActivity.LayoutInflater.Inflate(resource, SolvarixApplication.CurrentActivity.FindViewById<ViewGroup>(Resource.Id.toast_layout_root));
		toast.View = view;
		view.FindViewById<TextView>(Resource.Id.message).Text = message;
		toast.Show();
		_toast = toast;
	}
}
