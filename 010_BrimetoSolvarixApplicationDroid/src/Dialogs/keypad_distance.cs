/*
 * Shows a numeric keypad dialog for entering one distance, lets the user switch its unit between
 * metres, feet and US feet, and returns the value in metres through a callback. A constructor
 * stores the title, starting value, unit, sign and conversion options and one of two callbacks.
 * OnCreateView derives the keypad mode from these, fills the entry field and wires each key to
 * keypad_clickevent, except the unit key, which goes to keypad_clickevent_plusminus. Digit and
 * point keys go through SetCtlEntryText, which inserts at the cursor and rejects text that does
 * not parse. The close and OK keys call whichever callback is set, clear it, and dismiss either
 * before or after the call, as _dismissfirst says.
 */
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using System.Globalization;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	public partial class keypad_distance : InSphereDialogFragment
	{
		/// <summary>
		/// Root of the inflated keypad layout; every later FindViewById lookup goes through it, so
		/// it is only usable after OnCreateView.
		/// </summary>
		private View viewCnh;

		/// <summary>
		/// Current unit and sign mode; it decides how entered text converts to metres and which
		/// unit comes next when the unit key cycles.
		/// </summary>
		private Keypadtype keypadmode;

		/// <summary>
		/// Result of the last OK press, already converted to metres; it is 0 when the text could
		/// not be parsed.
		/// </summary>
		public double outputinmetres = 0;

		/// <summary>
		/// Text that was parsed on OK, after an empty entry falls back to the hint and commas
		/// become points.
		/// </summary>
		public string outputstring = "";

		private readonly IDiagnostics.IDiagnostics _diagnostics;

		private readonly IToastManager _toastManager;

		/// <summary>
		/// While true, the next digit or point replaces the preset text instead of being inserted
		/// into it; typing or any non-empty text change clears it.
		/// </summary>
		private bool _firstentry = true;

		/// <summary>
		/// Label passed back unchanged to the GIS-style callback; the constructor turns null into
		/// an empty string.
		/// </summary>
		private string _gisName = "";

		private ImageButton buttonok;

		private ImageButton buttonbackspace;

		private EditText ctlentry;

		/// <summary>
		/// This and the other static option fields are shared by every instance of the dialog, so
		/// each constructor call overwrites the values that OnCreateView reads.
		/// </summary>
		private static string _itemname;

		private static string _entrystring;

		/// <summary>
		/// When true, the dialog is dismissed before the callback runs; otherwise it is dismissed
		/// after it.
		/// </summary>
		private bool _dismissfirst;

		private static DistUnitType _disttype;

		private static bool _allownegative = false;

		private static bool _allowsecondinstrument = false;

		private static bool _allowunitconvertion = true;

		/// <summary>
		/// Exactly one of the two callbacks is non-null, depending on which parameterised
		/// constructor was used; each is cleared after its first call so it fires only once.
		/// </summary>
		private Action<DialogResult, object> returncallback;

		private Action<DialogResult, object, string> returncallbackGIS;

		public keypad_distance()
		{
			_diagnostics = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			_toastManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IToastManager>();
			viewCnh = null;
		}

		/// <summary>
		/// Sets up a dialog whose result goes to a two-argument callback of result and value; the
		/// GIS callback stays null.
		/// </summary>
		public keypad_distance(
			string name,
			string entrystring,
			DistUnitType disttype,
			bool allownegative,
			bool allowsecondinstrument,
			bool allowunitconvertion,
			Action<DialogResult,
			object> returnCallback,
			bool dismissfirst
		)
		{
			_diagnostics = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			_toastManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IToastManager>();
			viewCnh = null;
			_itemname = name;
			_entrystring = entrystring;
			_dismissfirst = dismissfirst;
			returncallback = returnCallback;
			returncallbackGIS = null;
			_allownegative = allownegative;
			_allowsecondinstrument = allowsecondinstrument;
			_allowunitconvertion = allowunitconvertion;
			_disttype = disttype;
			_gisName = "";
		}

		/// <summary>
		/// Sets up a dialog whose result also carries GISname back to a three-argument callback;
		/// the plain callback stays null.
		/// </summary>
		public keypad_distance(
			string name,
			string entrystring,
			DistUnitType disttype,
			bool allownegative,
			bool allowsecondinstrument,
			bool allowunitconvertion,
			string GISname,
			Action<DialogResult,
			object,
			string> returnCallbackP,
			bool dismissfirst
		)
		{
			_diagnostics = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			_allownegative = allownegative;
			_itemname = name;
			_entrystring = entrystring;
			_gisName = GISname;
			_toastManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IToastManager>();
			_allowsecondinstrument = allowsecondinstrument;
			_allowunitconvertion = allowunitconvertion;
			_disttype = disttype;
			viewCnh = null;
			_dismissfirst = dismissfirst;
			if (_gisName == null)
			{
				_gisName = "";
			}
			returncallbackGIS = returnCallbackP;
			returncallback = null;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			viewCnh = base.OnCreateView(inflater, container, savedInstanceState);
			// The layout inflated here replaces the base view, so that base call's return value is
			// not kept.
			viewCnh = inflater.Inflate(2131427440, container, false);
			Dialog.SetTitle(_itemname);
			Dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
			Cancelable = false;
			// Without unit conversion the keypad always works in metres, whatever unit was
			// requested; with it, any unit other than feet or US feet also falls back to metres.
			if (!_allowunitconvertion)
			{
				_disttype = DistUnitType.METRES;
			}
			switch (_disttype)
			{
				case DistUnitType.FEET:
					if (_allownegative)
					{
						keypadmode = Keypadtype.distance_signedfeet;
					}
					else
					{
						keypadmode = Keypadtype.distance_unsignedfeet;
					}
					break;
				case DistUnitType.USFEET:
					if (_allownegative)
					{
						keypadmode = Keypadtype.distance_signedusfeet;
					}
					else
					{
						keypadmode = Keypadtype.distance_unsignedusfeet;
					}
					break;
				default:
					if (_allownegative)
					{
						keypadmode = Keypadtype.distance_signedmetres;
					}
					else
					{
						keypadmode = Keypadtype.distance_unsignedmetres;
					}
					break;
			}
			// The unit and sign keys are set up, and the preset value is written, before
			// TextChanged is hooked, so filling in the starting text does not yet run
			// EnableOrdisableButtons.
			SetButtonSet();
			SetEntryStringAndHint(_entrystring);
			ctlentry = (EditText)viewCnh.FindViewById<EditText>(2131231712);
			if (ctlentry != null)
			{
				ctlentry.TextChanged += new EventHandler<TextChangedEventArgs>(EnableOrdisableButtons);
			}
			// Tags 0 to 9 stand for the digit keys; 11 is sign, 12 point, 13 clear, 14 backspace,
			// 15 close and 16 OK, all handled by keypad_clickevent.
			Button button0 = (Button)viewCnh.FindViewById(2131231496);
			button0.Tag = (Java.Lang.Object)0;
			button0.Click += new EventHandler(keypad_clickevent);
			Button button5 = (Button)viewCnh.FindViewById(2131231501);
			button5.Tag = (Java.Lang.Object)5;
			button5.Click += new EventHandler(keypad_clickevent);
			Button button6 = (Button)viewCnh.FindViewById(2131231502);
			button6.Tag = (Java.Lang.Object)6;
			button6.Click += new EventHandler(keypad_clickevent);
			Button button4 = (Button)viewCnh.FindViewById(2131231500);
			button4.Tag = (Java.Lang.Object)4;
			button4.Click += new EventHandler(keypad_clickevent);
			Button button7 = (Button)viewCnh.FindViewById(2131231503);
			button7.Tag = (Java.Lang.Object)7;
			button7.Click += new EventHandler(keypad_clickevent);
			Button button9 = (Button)viewCnh.FindViewById(2131231505);
			button9.Tag = (Java.Lang.Object)9;
			button9.Click += new EventHandler(keypad_clickevent);
			Button buttonsign = (Button)viewCnh.FindViewById(2131231509);
			buttonsign.Tag = (Java.Lang.Object)11;
			buttonsign.Click += new EventHandler(keypad_clickevent);
			Button button1 = (Button)viewCnh.FindViewById(2131231497);
			button1.Tag = (Java.Lang.Object)1;
			button1.Click += new EventHandler(keypad_clickevent);
			Button button2 = (Button)viewCnh.FindViewById(2131231498);
			button2.Tag = (Java.Lang.Object)2;
			button2.Click += new EventHandler(keypad_clickevent);
			Button button8 = (Button)viewCnh.FindViewById(2131231504);
			button8.Tag = (Java.Lang.Object)8;
			button8.Click += new EventHandler(keypad_clickevent);
			Button buttonpoint = (Button)viewCnh.FindViewById(2131231512);
			buttonpoint.Tag = (Java.Lang.Object)12;
			buttonpoint.Click += new EventHandler(keypad_clickevent);
			Button button3 = (Button)viewCnh.FindViewById(2131231499);
			button3.Tag = (Java.Lang.Object)3;
			button3.Click += new EventHandler(keypad_clickevent);
			Button buttonunit = (Button)viewCnh.FindViewById(2131231510);
			buttonunit.Tag = (Java.Lang.Object)10;
			// The unit key is tagged 10, but its click goes to the unit-cycling handler;
			// keypad_clickevent does nothing for tag 10.
			buttonunit.Click += new EventHandler(keypad_clickevent_plusminus);
			ImageButton buttonclear = viewCnh.FindViewById<ImageButton>(2131231508);
			((View)buttonclear).Tag = (Java.Lang.Object)13;
			((View)buttonclear).Click += new EventHandler(keypad_clickevent);
			buttonbackspace = viewCnh.FindViewById<ImageButton>(2131231506);
			((View)buttonbackspace).Tag = (Java.Lang.Object)14;
			((View)buttonbackspace).Click += new EventHandler(keypad_clickevent);
			ImageButton buttonclose = viewCnh.FindViewById<ImageButton>(2131231507);
			((View)buttonclose).Tag = (Java.Lang.Object)15;
			((View)buttonclose).Click += new EventHandler(keypad_clickevent);
			buttonok = viewCnh.FindViewById<ImageButton>(2131231511);
			((View)buttonok).Tag = (Java.Lang.Object)16;
			((View)buttonok).Click += new EventHandler(keypad_clickevent);
			return viewCnh;
		}

		public override void ReferenceStrings()
		{
		}

		/// <summary>
		/// OK is enabled as soon as any non-blank text exists, which also ends the first-entry
		/// state; on empty text OK stays enabled only if a preset value exists, since OK can then
		/// fall back to the hint.
		/// </summary>
		private void EnableOrdisableButtons(object sender, TextChangedEventArgs e)
		{
			int length = e.Text.ToString().Trim().Length;
			int minlength = 0;
			if (length > minlength)
			{
				((View)buttonok).Enabled = true;
				_firstentry = false;
				return;
			}
			((View)buttonok).Enabled = !string.IsNullOrEmpty(_entrystring);
		}

		/// <summary>
		/// Dispatches one key press by the integer in the pressed view's Tag; the entry field is
		/// looked up again on each press, and nothing happens if it is missing.
		/// </summary>
		private void keypad_clickevent(object sender, EventArgs e)
		{
			ctlentry = (EditText)viewCnh.FindViewById<EditText>(2131231712);
			if (ctlentry == null)
			{
				return;
			}
			View view = (View)sender;
			int selectionStart = ((TextView)ctlentry).SelectionStart;
			string text = ((TextView)ctlentry).Text;
			int tag = (int)view.Tag;
			switch (tag)
			{
				default:
					return;
				case 0:
					// A zero is ignored when the text is exactly "0", so repeated zero presses
					// cannot build "00".
					if (!text.Equals("0"))
					{
						SetCtlEntryText(tag.ToString()[0]);
						return;
					}
					return;
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
					SetCtlEntryText(tag.ToString()[0]);
					return;
				case 10:
					return;
				case 11:
					// The sign key toggles a leading minus and moves the cursor with it, e.g. "12"
					// with the cursor at 2 becomes "-12" with the cursor at 3. The key is only
					// enabled in signed modes, and this branch skips the SetCtlEntryText checks.
					if (!text.StartsWith("-"))
					{
						((TextView)ctlentry).Text = "-" + text;
						ctlentry.SetSelection(selectionStart + 1);
					}
					else
					{
						((TextView)ctlentry).Text = text.Substring(1);
						if (selectionStart > 0)
						{
							ctlentry.SetSelection(selectionStart - 1);
						}
					}
					return;
				case 12:
					// Only one decimal point is allowed. On empty text the point becomes "0."
					// through two inserts, so the first one also ends the first-entry state.
					if (text.IndexOf('.') >= 0)
					{
						return;
					}
					if (((TextView)ctlentry).Text == "" || ((TextView)ctlentry).Text.EndsWith("_"))
					{
						SetCtlEntryText('0');
						SetCtlEntryText('.');
					}
					else
					{
						SetCtlEntryText('.');
					}
					return;
				case 13:
					((TextView)ctlentry).Text = "";
					ctlentry.SetSelection(0);
					return;
				case 14:
					try
					{
						text = ((TextView)ctlentry).Text;
						if (text.Length > 0)
						{
							int cursor = ((TextView)ctlentry).SelectionStart;
							if (cursor > 0)
							{
								if (cursor >= text.Length)
								{
									((TextView)ctlentry).Text = text.Substring(0, text.Length - 1);
									cursor = ((TextView)ctlentry).Text.Length;
									ctlentry.SetSelection(cursor, cursor);
								}
								else
								{
									string edited = ((TextView)ctlentry).Text;
									edited = edited.Remove(cursor - 1, 1);
									((TextView)ctlentry).Text = edited;
									ctlentry.SetSelection(cursor - 1, cursor - 1);
								}
							}
						}
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Error);
					}
					return;
				case 15:
					// Cancel always reports 0.0, plus an empty label to the GIS callback;
					// _dismissfirst only changes whether Dismiss comes before or after the
					// callback.
					if (_dismissfirst)
					{
						Dismiss();
					}
					if (returncallback != null)
					{
						returncallback(DialogResult.Cancel, 0.0);
						returncallback = null;
					}
					if (returncallbackGIS != null)
					{
						returncallbackGIS(DialogResult.Cancel, 0.0, "");
						returncallbackGIS = null;
					}
					if (!_dismissfirst)
					{
						Dismiss();
					}
					return;
				case 16:
				{
					// A lone minus is not a number, so OK does nothing until a digit follows it;
					// OK is also ignored when both text and hint are empty.
					if (((TextView)ctlentry).Text == "-")
					{
						return;
					}
					if (((TextView)ctlentry).Text.Length <= 0 && ((TextView)ctlentry).Hint.Length <= 0)
					{
						return;
					}
					double result = 0.0;
					outputstring = ((TextView)ctlentry).Text;
					// With nothing typed, the preset value shown as the hint is accepted as it
					// stands.
					if (outputstring.Equals(string.Empty))
					{
						outputstring = ((TextView)ctlentry).Hint.Trim();
					}
					// A comma decimal separator is turned into a point so the invariant-culture
					// parse below accepts it, e.g. "2,5" becomes "2.5".
					if (outputstring.Contains(","))
					{
						outputstring = outputstring.Replace(",", ".");
						outputstring = outputstring.Trim();
					}
					outputinmetres = 0.0;
					// The parsed value is converted from the current unit to metres, e.g. entering
					// 10 in a feet mode gives 10 × FEET_TO_METRES. Text that fails to parse yields
					// 0 instead of an error.
					switch (keypadmode)
					{
						case Keypadtype.distance_unsignedmetres:
						case Keypadtype.distance_signedmetres:
							try
							{
								result = double.Parse(outputstring, NumberFormatInfo.InvariantInfo);
							}
							catch
							{
								result = 0.0;
							}
							outputinmetres = result;
							break;
						case Keypadtype.distance_unsignedfeet:
						case Keypadtype.distance_signedfeet:
							try
							{
								result = double.Parse(outputstring, NumberFormatInfo.InvariantInfo);
							}
							catch
							{
								result = 0.0;
							}
							outputinmetres = result * (double)SolvarixUnits.FEET_TO_METRES;
							break;
						case Keypadtype.distance_unsignedusfeet:
						case Keypadtype.distance_signedusfeet:
							try
							{
								result = double.Parse(outputstring, NumberFormatInfo.InvariantInfo);
							}
							catch
							{
								result = 0.0;
							}
							outputinmetres = result * (double)SolvarixUnits.USFEET_TO_METRES;
							break;
					}
					if (_dismissfirst)
					{
						Dismiss();
					}
					if (returncallback != null)
					{
						returncallback(DialogResult.OK, outputinmetres);
						returncallback = null;
					}
					if (returncallbackGIS != null)
					{
						returncallbackGIS(DialogResult.OK, outputinmetres, _gisName);
						returncallbackGIS = null;
					}
					if (!_dismissfirst)
					{
						Dismiss();
					}
					return;
				}
				case 17:
					return;
			}
		}

		/// <summary>
		/// Reads the current value, from the text or from the hint when the text is empty, converts
		/// it to metres, and moves to the next unit while keeping the sign mode: metres to feet to
		/// US feet and back to metres. The same length is then shown in the new unit.
		/// </summary>
		private void keypad_clickevent_plusminus(object sender, EventArgs e)
		{
			ctlentry = (EditText)viewCnh.FindViewById<EditText>(2131231712);
			double metres = 0.0;
			string text = ((TextView)ctlentry).Text;
			if (text.Equals(string.Empty))
			{
				text = ((TextView)ctlentry).Hint.Trim();
			}
			// The value stays 0 for a lone minus or when both text and hint are empty, so the text
			// in the new unit is left empty.
			if (((TextView)ctlentry).Text != "-")
			{
				if (((TextView)ctlentry).Text.Length > 0 || ((TextView)ctlentry).Hint.Length > 0)
				{
					switch (keypadmode)
					{
						case Keypadtype.distance_unsignedmetres:
						case Keypadtype.distance_signedmetres:
							try
							{
								metres = double.Parse(text, NumberFormatInfo.InvariantInfo);
								break;
							}
							catch
							{
								metres = 0.0;
								break;
							}
						case Keypadtype.distance_unsignedfeet:
						case Keypadtype.distance_signedfeet:
							try
							{
								metres = double.Parse(text, NumberFormatInfo.InvariantInfo);
							}
							catch
							{
								metres = 0.0;
							}
							metres *= (double)SolvarixUnits.FEET_TO_METRES;
							break;
						case Keypadtype.distance_unsignedusfeet:
						case Keypadtype.distance_signedusfeet:
							try
							{
								metres = double.Parse(text, NumberFormatInfo.InvariantInfo);
							}
							catch
							{
								metres = 0.0;
							}
							metres *= SolvarixUnits.USFEET_TO_METRES;
							break;
					}
				}
			}
			Keypadtype nextmode = Keypadtype.distance_signedmetres;
			switch (keypadmode)
			{
				case Keypadtype.distance_signedmetres:
					nextmode = Keypadtype.distance_signedfeet;
					break;
				case Keypadtype.distance_signedfeet:
					nextmode = Keypadtype.distance_signedusfeet;
					break;
				case Keypadtype.distance_signedusfeet:
					nextmode = Keypadtype.distance_signedmetres;
					break;
				case Keypadtype.distance_unsignedmetres:
					nextmode = Keypadtype.distance_unsignedfeet;
					break;
				case Keypadtype.distance_unsignedfeet:
					nextmode = Keypadtype.distance_unsignedusfeet;
					break;
				case Keypadtype.distance_unsignedusfeet:
					nextmode = Keypadtype.distance_unsignedmetres;
					break;
			}
			((TextView)ctlentry).Text = "";
			keypadmode = nextmode;
			SetTextForMode(metres);
			SetButtonSet();
		}

		/// <summary>
		/// Labels the unit key with the current unit (usable only when conversion is allowed) and
		/// lets the sign key work only in the signed modes.
		/// </summary>
		private void SetButtonSet()
		{
			DistUnitType unit = DistUnitType.METRES;
			if (keypadmode == Keypadtype.distance_signedfeet || keypadmode == Keypadtype.distance_unsignedfeet) unit = DistUnitType.FEET;
			else if (keypadmode == Keypadtype.distance_signedusfeet || keypadmode == Keypadtype.distance_unsignedusfeet) unit = DistUnitType.USFEET;
			bool signed = keypadmode == Keypadtype.distance_signedmetres || keypadmode == Keypadtype.distance_signedfeet || keypadmode == Keypadtype.distance_signedusfeet;

			Button buttonunit = (Button)viewCnh.FindViewById(2131231510);
			buttonunit.Text = SolvarixString.getunitsShort(unit);
			buttonunit.Enabled = _allowunitconvertion;
			Button buttonsign = (Button)viewCnh.FindViewById(2131231509);
			buttonsign.Enabled = signed;
		}

		/// <summary>
		/// Converts a length in metres to the current unit and writes it with three decimals.
		/// Trailing zeros and then a bare point are stripped, e.g. 1.5 gives "1.500" and then
		/// "1.5", and 2 gives "2". A value of exactly 0 leaves the field empty.
		/// </summary>
		protected void SetTextForMode(double startingmetres)
		{
			string text = "";
			if (!startingmetres.Equals(0.0))
			{
				double value = 0.0;
				switch (keypadmode)
				{
					case Keypadtype.distance_unsignedmetres:
					case Keypadtype.distance_signedmetres:
						value = startingmetres;
						break;
					case Keypadtype.distance_unsignedfeet:
					case Keypadtype.distance_signedfeet:
						value = startingmetres * (double)SolvarixUnits.METRES_TO_FEET;
						break;
					case Keypadtype.distance_unsignedusfeet:
					case Keypadtype.distance_signedusfeet:
						value = startingmetres * (double)SolvarixUnits.METRES_TO_USFEET;
						break;
				}
				switch (keypadmode)
				{
					case Keypadtype.distance_unsignedmetres:
					case Keypadtype.distance_unsignedfeet:
					case Keypadtype.distance_unsignedusfeet:
					case Keypadtype.distance_signedmetres:
					case Keypadtype.distance_signedfeet:
					case Keypadtype.distance_signedusfeet:
					{
						text = value.ToString("F3", Brimeto.Solvarix.Core.Model.Constants.expCult);
						while (text.EndsWith("0"))
						{
							text = text.Substring(0, text.Length - 1);
						}
						while (text.EndsWith("."))
						{
							text = text.Substring(0, text.Length - 1);
						}
						while (text.EndsWith("-"))
						{
							text = text.Substring(0, text.Length - 1);
						}
						break;
					}
				}
			}
			ctlentry = (EditText)viewCnh.FindViewById<EditText>(2131231712);
			((TextView)ctlentry).Text = text;
			// The hint follows the converted value only when a preset value exists, because OK
			// uses the hint when the text is empty.
			if (!string.IsNullOrEmpty(_entrystring))
			{
				((TextView)ctlentry).Hint = text;
			}
		}

		/// <summary>
		/// When a preset value is given, the text is cleared and the hint shows the value formatted
		/// in the model's distance unit with three decimals. If parsing fails, the error is logged
		/// and the hint keeps the raw string.
		/// </summary>
		private void SetEntryStringAndHint(string _entrystring)
		{
			ImageButton imageButton = viewCnh.FindViewById<ImageButton>(2131231511);
			ctlentry = (EditText)viewCnh.FindViewById<EditText>(2131231712);
			if (_entrystring != null)
			{
				((TextView)ctlentry).Text = _entrystring;
				((TextView)ctlentry).Hint = _entrystring;
			}
			else
			{
				((TextView)ctlentry).Text = "";
			}
			if (!string.IsNullOrEmpty(_entrystring))
			{
				((TextView)ctlentry).Text = "";
				try
				{
					string text = "";
					SolvarixString.DisplayDistance(double.Parse(_entrystring), ref text, Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit, 3);
					((TextView)ctlentry).Hint = text;
				}
				catch (Exception ex)
				{
					_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Error);
				}
			}
			// OK starts disabled only for an empty preset string; a null preset leaves it enabled.
			if (_entrystring == "")
			{
				((View)imageButton).Enabled = false;
			}
			else
			{
				((View)imageButton).Enabled = true;
			}
		}

		/// <summary>
		/// Inserts c at pos in str; a negative position or one at or past the end appends, e.g.
		/// ('5', "12", 1) gives "152". An empty str yields just c.
		/// </summary>
		private string AppendChar(char c, string str, int pos)
		{
			string text = "";
			if (str.Length > 0)
			{
				if (pos < 0)
				{
					text = str + c.ToString();
				}
				else if (pos >= str.Length)
				{
					text = str + c.ToString();
				}
				else
				{
					string before = "";
					string after = "";
					try
					{
						before = str.Substring(0, pos);
						after = str.Substring(pos);
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Error);
					}
					text = before + c.ToString() + after;
				}
			}
			else
			{
				text += c.ToString();
			}
			return text;
		}

		/// <summary>
		/// Inserts one character at the cursor only if the result still parses as a number and a
		/// minus can appear only at the front. A rejected insert disables OK and returns false,
		/// leaving the text unchanged.
		/// </summary>
		private bool SetCtlEntryText(char c)
		{
			ctlentry = viewCnh.FindViewById<EditText>(2131231712);
			int selectionStart = ((TextView)ctlentry).SelectionStart;
			string text = ((TextView)ctlentry).Text;
			ImageButton imageButton = viewCnh.FindViewById<ImageButton>(2131231511);
			// The first key press replaces the preset text instead of extending it. The cursor
			// position read above is still the old one, and AppendChar then simply returns the
			// character.
			if (_firstentry)
			{
				_firstentry = false;
				((TextView)ctlentry).Text = "";
				ctlentry.SetSelection(0);
				text = "";
			}
			string newtext = AppendChar(c, text, selectionStart);
			if (newtext.Contains("-") && newtext.LastIndexOf('-') > 0)
			{
				((View)imageButton).Enabled = false;
				return false;
			}
			if (!TryDouble(newtext))
			{
				((View)imageButton).Enabled = false;
				return false;
			}
			((View)imageButton).Enabled = true;
			((TextView)ctlentry).Text = newtext;
			try
			{
				// The new cursor goes one past the old one; when the preset text was just cleared,
				// that position can lie beyond the new text, and the resulting exception is
				// logged.
				ctlentry.SetSelection(selectionStart + 1, selectionStart + 1);
			}
			catch (Exception ex)
			{
				_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Error);
			}
			return true;
		}

		/// <summary>
		/// Every distance mode accepts any string that parses as a double in the invariant culture;
		/// on failure a short toast is shown and false is returned. Any other mode returns false
		/// without a toast.
		/// </summary>
		private bool TryDouble(string str)
		{
			Keypadtype keypadmode = this.keypadmode;
			switch (keypadmode)
			{
				case Keypadtype.distance_unsignedmetres:
				case Keypadtype.distance_unsignedfeet:
				case Keypadtype.distance_unsignedusfeet:
				case Keypadtype.distance_signedmetres:
				case Keypadtype.distance_signedfeet:
				case Keypadtype.distance_signedusfeet:
					try
					{
						double.Parse(str, NumberFormatInfo.InvariantInfo);
					}
					catch
					{
						_toastManager.ShowToastShort(base.GetString(2131624204) + "\n" + base.GetString(2131624205), ToastType.Info);
						return false;
					}
					return true;
				default:
					return false;
			}
		}
	}
}
