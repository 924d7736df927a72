/*
 * Provides a base dialog fragment that records a context when its view is created, tints that view
 * and the platform title divider, reapplies subclass strings through ReferenceStrings on every
 * resume, and shows short toasts through an injected toast manager. A separate key listener, once
 * given its fragment through OurBoss, sends the Back key, and any key the activity's OnKeyDown
 * reports as handled, to that fragment's OurOnBackPressed, which by default dismisses the dialog.
 */
using System;
using Android.Content;
using AndroidX.Fragment.App;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	public abstract class InSphereDialogFragment : DialogFragment
	{
		#region Fields and Properties

		private readonly IToastManager toastManager;

		/// <summary>
		/// context
		/// </summary>
		private Context _context;
		public Context CurrentContext
		{
			get { return _context; }
			set { _context = value; }
		}

		public abstract void ReferenceStrings();

		#endregion
		#region Constructor
		protected InSphereDialogFragment()
		{
			// Resolved once per instance from the dependency container; both toast methods rely on
			// it.
			toastManager = DependencyManager.Get<IToastManager>();
		}

		#endregion
		/// <summary>
		/// On create view
		/// </summary>
		public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
		{
			// When the base creates no view, the hosting activity serves as the context, so the
			// toast methods can still run.
			global::Android.Views.View view = base.OnCreateView(inflater, container, savedInstanceState);
			if (view != null)
			{
				CurrentContext = view.Context;
				view.SetBackgroundColor(ColorHelper.GetColor(Activity, Resource.Color.item_color_lightgray));
			}
			else
				CurrentContext = Activity;
			// Looks up the platform's title divider by resource name; when the current theme has
			// none, FindViewById returns null and the tint is skipped.
			int titlerDividerId = this.Resources.GetIdentifier("titleDivider", "id", "android");
			global::Android.Views.View titleDivider = this.Dialog.FindViewById(titlerDividerId);

			if (titleDivider != null)
			{
				titleDivider.SetBackgroundColor(ColorHelper.GetColor(Activity, Resource.Color.separator_darkgray));
			}

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();
			this.ReferenceStrings();
		}

		public void NotImplementedToast()
		{
			// No toast is shown until OnCreateView has set a context.
			if(CurrentContext != null)
				toastManager.ShowToastShort(Resources.GetString(Resource.String.NOT_IMPLEMENTED), ToastType.LengthShort);
		}
		public void InSphereFragmentToast(string text)
		{
			if (CurrentContext != null)
				toastManager.ShowToastShort(text, ToastType.LengthShort);
		}
		public virtual void OurOnBackPressed()
		{
			this.Dismiss();
		}
	}

	// This implementation of IDialogInterfaceOnKeyListener let you override the back button
	public class OurOnKeyListener : Java.Lang.Object, global::Android.Content.IDialogInterfaceOnKeyListener
	{
		public InSphereDialogFragment OurBoss { private get; set; }
		#region IDialogInterfaceOnKeyListener implementation
		public bool OnKey(global::Android.Content.IDialogInterface dialog, global::Android.Views.Keycode keyCode, global::Android.Views.KeyEvent e)
		{
			// Returning false leaves the key to the dialog's default handling.
			if (e == null || OurBoss == null)
				return false;

			// Only key-down events act, so one press triggers one back action rather than two.
			if (e.Action != global::Android.Views.KeyEventActions.Down)
				return false;

			if (keyCode == Android.Views.Keycode.Back)
			{
				if (OurBoss != null)
				{
					OurBoss.OurOnBackPressed();
				}
				return true;
			}

			// A key that the activity's OnKeyDown reports as handled also ends in OurOnBackPressed
			// and is consumed.
			if (OurBoss.Activity.OnKeyDown(keyCode, e))
			{
				OurBoss.OurOnBackPressed();
				return true;
			}

			return false;
		}
		#endregion
	}
}
