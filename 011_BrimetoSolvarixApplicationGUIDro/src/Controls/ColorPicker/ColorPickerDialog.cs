/*
 * Dialog fragment that lets the user pick a colour and hands it back through a callback. A
 * ColorPickerView reports each change, and the change is mirrored into a panel view. Pressing OK
 * or tapping that panel passes the panel's colour to the callback and dismisses the dialog, while
 * Cancel dismisses it without calling back. Back presses and outside taps do not close it because
 * Cancelable is false.
 */
using System;
using AndroidX.Fragment.App;
using Android.Views;
using Android.OS;
using Android.Widget;

using Android.Graphics;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Color = Android.Graphics.Color;

namespace Brimeto.Solvarix.Application.GUI.Droid.Controls.ColorPicker
{
	public class ColorPickerDialog : DialogFragment
	{
		private View _view;
		private readonly Color _initialColor;
		private readonly Action<Color> _callback;

		private ColorPickerView colorPickerView;
		private ColorPickerPanelView newColorPanelView;

		/// <summary>
		/// Converts the System.Drawing colour channel by channel. It wraps the callback so that
		/// results are turned back into System.Drawing through the packed ARGB int, and the ?. call
		/// tolerates a null callback.
		/// </summary>
		public ColorPickerDialog(System.Drawing.Color initialColor, Action<System.Drawing.Color> callback)
		{
			_initialColor = Color.Argb(initialColor.A, initialColor.R, initialColor.G, initialColor.B);
			_callback = color => callback?.Invoke(System.Drawing.Color.FromArgb(color.ToArgb()));
		}

		public ColorPickerDialog(Color initialColor, Action<Color> callback)
		{
			_initialColor = initialColor;
			_callback = callback;
		}

		/// <summary>
		/// Leaves _callback null, so OK and panel taps only dismiss the dialog.
		/// </summary>
		public ColorPickerDialog()
		{
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_view = base.OnCreateView(inflater, container, savedInstanceState);

			_view = inflater.Inflate(Resource.Layout.ColorPicker, container, false);
			
			Dialog.SetTitle(Resources.GetString(Resource.String.ColorPicker));
			Cancelable = false;
			
			colorPickerView = _view.FindViewById<ColorPickerView>(Resource.Id.color_picker_view);
			newColorPanelView = _view.FindViewById<ColorPickerPanelView>(Resource.Id.new_color_panel);
			newColorPanelView.Click += NewColorPanelView_Click;
			// The handler is attached before the initial Color is assigned, so if that assignment
			// raises ColorChanged, the panel also starts out showing the initial colour.
			colorPickerView.ColorChanged += OnColorChanged;
			colorPickerView.Color = _initialColor;
			
			var okButton = _view.FindViewById<SolvarixButton>(Resource.Id.OK);
			okButton.ButtonFunction = (M_buttonbarfunc)2011;
			okButton.Click += OnButtonClick;

			var cancelButton = _view.FindViewById<SolvarixButton>(Resource.Id.Cancel);
			cancelButton.ButtonFunction = (M_buttonbarfunc)2012;
			cancelButton.Click += OnButtonClick;

			return _view;
		}

		public override void OnResume()
		{
			base.OnResume();
            
			//Info needed to be reset
			_view.FindViewById<TextView>(Resource.Id.colorDescription).Text = Resources.GetString(Resource.String.Color) + ":";
		}
		
		private void OnButtonClick(object sender, EventArgs e)
		{
			// The cast expects a SolvarixButton as sender. Function values other than 2011 and
			// 2012 fall through both checks and do nothing.
			M_buttonbarfunc buttonFunction = ((SolvarixButton)sender).ButtonFunction;
			if ( buttonFunction == (M_buttonbarfunc)2012 /*CANCEL*/ )
			{
				// Cancel
				Dismiss();
				return;
			}

			if (buttonFunction != (M_buttonbarfunc)2011 /*OK*/ )
				return;

			// OK
			if (_callback != null)
			{
				_callback(newColorPanelView.Color);
			}
			Dismiss();
		}
		
		private void NewColorPanelView_Click(object sender, EventArgs e)
		{
			if (_callback != null)
			{
				_callback(newColorPanelView.Color);
			}

			Dismiss();
		}
		
		private void OnColorChanged(object sender, ColorChangedEventArgs args)
		{
			newColorPanelView.Color = args.Color;
		}
	}
}
