/*
 * Backs a form field whose value is picked in a dialog from the element's dictionary choices,
 * optionally with an extra free-text "other" entry. InitReservedViews fills the radio group with
 * one checked view per choice plus the other item, and wires their clicks to OnClick and
 * OnOtherClicked. A choice click writes the view's Identifier into the element's Value.
 * OnDoneClicked commits the other text, and OnCancel rolls the element back. Every path that
 * closes the dialog hides the soft keyboard and sets _dialog to null, and SelectedItemChanged
 * fires only when the element's StringValue actually changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Android.Dialog
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using Android.Content;
    using Android.Dialog.Extensions;
    using Android.OS;
    using Android.Text;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using AndroidX.AppCompat.App;
    using Brimeto.Solvarix.Core.Utils.Interfaces;
    using Brimeto.Solvarix.DependencyInjection;
    using Brimeto.OBVANEX.Dialog.Droid;
    using Brimeto.OBVANEX.Elements;
    using Object = Java.Lang.Object;

    public class DictionaryField : StringField, IDialogInterfaceOnCancelListener
	{
		private readonly ITranslationManager _translationManager;

		/// <summary>
		/// Raised after OnClick or OnDoneClicked leaves the element's StringValue different from
		/// before; it is not raised on cancel.
		/// </summary>
		public EventHandler? SelectedItemChanged;

		public DictionaryElement DictionaryElement => (DictionaryElement)Element;

		private AlertDialog? _dialog;
		private ScrollView? _bodyScrollView;
		private RadioGroup? group;
		private EditText? textView;
		/// <summary>
		/// Holds only the views for the dictionary choices; the other item is kept apart in
		/// _otherCheckedTextView, so the loops over this list never touch it.
		/// </summary>
		private List<CheckedTextViewExtension> reservedCheckedTextViews = new ();
		private CheckedTextViewExtension? _otherCheckedTextView;

		public DictionaryField(Brimeto.OBVANEX.Elements.Element element)
			: base (element)
		{
			_translationManager = DependencyManager.Get<ITranslationManager>();
			Selectable = true;
			LayoutId = 8;
		}

		/// <summary>
		/// The parameter is unused, which lets OnCancelClicked pass null. The rollback covers
		/// free-text and multi-select modes, where Value can change while the dialog stays open. In
		/// single-select list-only mode, OnClick commits the choice and closes the dialog itself.
		/// </summary>
		public void OnCancel(IDialogInterface dialog)
		{
			EnableKeyboard(false);
			_dialog = null;
			if (!DictionaryElement.LimitToList || DictionaryElement.AllowMultiSelect)
			{
				DictionaryElement.ResetToLastSavedValues();
			}
		}

		private void OnDoneClicked(object? sender, EventArgs eventArgs)
		{
			var initial = DictionaryElement.StringValue;
			// A pending OtherTextValue is first written to Value and cleared. A non-empty trimmed
			// text box with the other item checked then overrides it and sets a new OtherTextValue
			// from the parsed key.
			if (_otherCheckedTextView != null && !string.IsNullOrEmpty(DictionaryElement.OtherTextValue))
			{
				DictionaryElement.Value = DictionaryElement.OtherTextValue;
				DictionaryElement.OtherTextValue = string.Empty;
			}
			var p = textView?.Text?.Trim();
			if (_otherCheckedTextView != null && _otherCheckedTextView.Checked && !string.IsNullOrEmpty(p))
			{
				DictionaryElement.Value = p;
				var key = DictionaryElement.RemoveUnknownItemFromOtherValue(p);
				DictionaryElement.OtherTextValue = DictionaryElement.ParseKeyValue(key);
			}
			var changed = initial != DictionaryElement.StringValue;
			if (changed)
			{
				if (SelectedItemChanged != null)
				{
					SelectedItemChanged(this, EventArgs.Empty);
				}
			}
			EnableKeyboard(false);
			_dialog?.Dismiss();
			_dialog = null;
		}

		private void OnTextChanged(object? sender, TextChangedEventArgs args)
		{
			var text = textView.Text;
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			EnforceSelection();
			// Only growing edits are trimmed. Setting Text below fires this handler again, but
			// that edit shrinks the text, so it stops here.
			if (DictionaryElement.MaximumLength > 0 && args.BeforeCount < args.AfterCount && text.Length > DictionaryElement.MaximumLength)
			{
				// Removes the excess characters from where the insert landed: the last when typing at the
				// end, else the first or the ones at Start. Example: limit 5, "abcde" with "x"
				// typed at index 2 gives "abxcde", and the character at index 2 is dropped.
				var excess = Math.Min(text.Length - DictionaryElement.MaximumLength, args.AfterCount);
				if (args.Start + args.AfterCount == text.Length)
				{
					textView.Text = text.Substring(0, text.Length - excess);
				}
				else if (args.Start == 0)
				{
					textView.Text = text.Substring(excess, text.Length - excess);
				}
				else
				{
					textView.Text = text.Substring(0, args.Start) + text.Substring(args.Start + excess);
				}
				// Puts the cursor back at the point where the insert began.
				textView.SetSelection(args.Start);
			}
		}

		private void EnforceSelection()
		{
			if (_otherCheckedTextView == null || DictionaryElement.LimitToList)
			{
				return;
			}
			// Without LimitToList the other item follows the text box: checked while text is present,
			// cleared when it is empty.
			_otherCheckedTextView.Checked = !string.IsNullOrEmpty(textView.Text);
			// In single-select mode, typing unchecks every dictionary choice so the other item
			// stays the only selection.
			if (!DictionaryElement.AllowMultiSelect && reservedCheckedTextViews is { })
			{
				foreach (var checkedTextView in reservedCheckedTextViews.Where(e => e != null))
				{
					checkedTextView.Checked = false;
				}
			}
		}

		private void InitReservedViews()
		{
			CheckedTextViewExtension? checkedTextView;
			// Only the tracking list is cleared; the views already added to the group are not
			// removed here.
			reservedCheckedTextViews.Clear();
			var options = DictionaryElement.DictionaryChoices;
			var values = new List<string>();
			if (DictionaryElement.Sort)
			{
				options = options.OrderBy(e => e.Key).ToDictionary(e => e.Key, e => e.Value);
			}
			if (DictionaryElement.AllowMultiSelect)
			{
				// Multi-select values are stored joined by '|'. For example, "a|c" checks the
				// choices whose parsed keys are "a" and "c".
				values = DictionaryElement.StringValue.Split('|').ToList();
			}
			foreach (var keyValue in options)
			{
				var view = _resourceHelper.LoadLayout("list_checkedtextradio");
				checkedTextView = view.FindViewById<CheckedTextViewExtension>(_resourceHelper.GetViewId("checkedTextView"));
				var key = DictionaryElement.ParseKeyValue(keyValue.Key);
				checkedTextView.Checked = DictionaryElement.AllowMultiSelect
					? values.FindIndex(v => v.Equals(key)) >= 0
						: string.Equals(DictionaryElement.StringValue, key);
				// Identifier keeps the raw key that OnClick writes to Value, while Text shows the
				// parsed key.
				checkedTextView.Identifier = keyValue.Key;
				checkedTextView.Click += OnClick;
				group.AddView(view);
				checkedTextView.Text = key;
				reservedCheckedTextViews.Add(checkedTextView);
			}
			if (!DictionaryElement.LimitToList)
			{
				var otherValue = DictionaryElement.OtherTextValue;
				bool check = !string.IsNullOrEmpty(otherValue);
				textView.Enabled = true;
				var otherView = _resourceHelper.LoadLayout("list_checkedtextradio");
				checkedTextView = otherView.FindViewById<CheckedTextViewExtension>(_resourceHelper.GetViewId("checkedTextView"));
				checkedTextView.Checked = check;
				group.AddView(otherView);
				checkedTextView.Text = otherValue;
				checkedTextView.Click += OnOtherClicked;
				checkedTextView.Identifier = "otherTextValue";
				_otherCheckedTextView = checkedTextView;
			}
		}

		public void OnOtherClicked(object? sender, EventArgs args)
		{
			// In single-select mode, every checked choice is unchecked first. A click on an
			// already checked other item then returns and leaves it checked, so it cannot be
			// cleared this way.
			if (!DictionaryElement.AllowMultiSelect)
			{
				foreach(var checkedTextView in reservedCheckedTextViews.Where(e => e.Checked))
				{
					checkedTextView.Toggle();
				}
			}
			var otherCheckedTextView = (CheckedTextViewExtension)sender;
			if (otherCheckedTextView.Checked && !DictionaryElement.AllowMultiSelect)
			{
				return;
			}
			otherCheckedTextView.Toggle();
			// A checked other item enables the text box with a translated hint and brings up the
			// keyboard. Unchecking disables the box and hides the keyboard.
			if (otherCheckedTextView.Checked)
			{
				textView.Enabled = true;
				textView.Hint = _translationManager.GetTranslationFromId("PleaseSpecify");
				this.EnableKeyboard(true);
			}
			else
			{
				textView.Enabled = false;
				textView.Hint = "";
				this.EnableKeyboard(false);
			}
		}

		private void EnableKeyboard(bool enable)
		{
			var inputMethodManager = (InputMethodManager?)_context.GetSystemService(Context.InputMethodService);
			if (enable)
			{
				inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
				// Forcing the soft input opens the keyboard at once. After 500 ms, ShowKeyboard
				// scrolls the text box into view and focuses it.
				new Handler().PostDelayed(ShowKeyboard, 500L);
			}
			else
			{
				textView.SetCursorVisible(false);
				if (inputMethodManager.IsAcceptingText)
				{
					inputMethodManager.HideSoftInputFromWindow(this.textView.WindowToken, HideSoftInputFlags.None);
				}
			}

		}

        private void OnClick(object sender, EventArgs args)
        {
			var radio = (CheckedTextViewExtension)sender;
			radio.Toggle();
			EnableKeyboard(false);
			// In single-select mode, a choice click ends the dialog immediately and discards any
			// other text. In multi-select mode the dialog stays open for more clicks.
			if (!DictionaryElement.AllowMultiSelect)
			{
				_dialog?.Dismiss();
				_dialog = null;
				DictionaryElement.OtherTextValue = string.Empty;
			}

			var initial = DictionaryElement.StringValue;
			DictionaryElement.Value = radio.Identifier;
			if (initial != DictionaryElement.StringValue)
			{
				if (SelectedItemChanged != null)
				{
					SelectedItemChanged(this, EventArgs.Empty);
				}
			}
		}

		protected override void OnDispose()
		{
			group = null;
		}

		private void OnCancelClicked(object sender, DialogClickEventArgs e)
		{
			OnCancel(null);
		}

		private void ShowKeyboard()
		{
			_bodyScrollView.ScrollTo(0, textView.Top);
			textView.SetCursorVisible(true);
			textView.RequestFocus();
		}
    }
}
