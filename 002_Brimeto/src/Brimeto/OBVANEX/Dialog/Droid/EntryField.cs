/*
 * Binds one text entry element to an Android EditText with an optional label and a horizontal list
 * of tap-to-fill predictions, keeping the edit box and the element's value in step. CreateView
 * loads the layout and sets the input type from the element's entry type. It also wires the focus,
 * text, click and editor-action handlers. While the box has focus, each text change is copied into
 * the element's TemporaryValue. Numeric fields show their hint as a unit suffix only while
 * unfocused, and CheckTextValue clamps and formats their text. Next and Done on the keyboard move
 * focus along the field chain or commit the value.
 */
using Android.Content;
using Android.Dialog;
using Android.Dialog.Adapter;
using Android.Dialog.Helper;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using System;
using System.Globalization;
using System.Linq;
using Brimeto.OBVANEX.Dialog.Helper;
using Brimeto.OBVANEX.Elements;
using static Android.Views.View;
using Xamarin.Essentials;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    /// <summary>
    /// Implements the editor-action listener itself so that CreateView can register this instance
    /// for Next and Done keyboard actions.
    /// </summary>
    public class EntryField : Field, TextView.IOnEditorActionListener
    {
        TextView         _label;
        EditText         _edit;
        RecyclerView     _recyclerView;
        Color            _labelTextColor;
        Color            _editableTextColor;
        /// <summary>
        /// Set only for numeric fields that allow decimals, otherwise null, in which case the
        /// parsing code in CheckTextValue falls back to ".".
        /// </summary>
        string           _decimalSeparator;
        PredictionTextAdapter _predictionTextAdapter;

        /// <summary>
        /// Raised at the end of OnFocusChange, after the hint suffix and layout have been updated.
        /// </summary>
        public EventHandler<FocusChangeEventArgs> FocusChange;
        public static int FROM_HTML_MODE_LEGACY;

        public EditText EditText => _edit;
        public EntryElement EntryElement => (EntryElement)Element;

        public EntryField(Element element) : base(element)
        {
            // Multiline entries get their own layout, which has no label view; every other entry
            // type shares the single-line entry layout.
            LayoutId = (EntryElement?.EntryType == EntryElement.Type.MultiLine) ? Resource.Layout.dialog_section_multiline : Resource.Layout.dialog_section_entry;
        }

        #region Public methods

        public void SetImeAction(ImeAction action)
        {
            if (_edit != null)
            {
                // Adds the no-extract-UI flag to whatever action is passed, so the keyboard never
                // switches to a full-screen editing view in landscape.
                action = action | (ImeAction)ImeFlags.NoExtractUi;
                _edit.ImeOptions = action;
            }
        }

        public void RequestFocus()
        {
            if (_edit != null)
            {
                // A multiline editor is made visible and the row relaid out before focusing, since
                // a view that is not visible cannot take focus.
                if (EntryElement?.EntryType == EntryElement.Type.MultiLine)
                {
                    _edit.Visibility = ViewStates.Visible;
                    View.RequestLayout();
                }

                _edit.RequestFocus();
                // Puts the caret after the last character so typing appends rather than inserting
                // at the start.
                _edit.SetSelection(_edit.Text.Length);
                DialogListFragment?.ShowKeyboard(_edit);
            }
        }

        #endregion

        #region Base class overrides

        public override void CreateView(Context context)
        {
            // The out parameters receive the label, edit and prediction list views; the label
            // comes back null for the multiline layout.
            View = DroidResources.LoadStringEntryLayout(context, LayoutId, out _label, out _edit, out _recyclerView);

            // Create our views
            _editableTextColor = _resourceHelper.GetColor("dialoglist_editable_textcolor");
            _labelTextColor    = _resourceHelper.GetColor("dialoglist_label_textcolor");

            if (_label != null) // multiline text entry fields don't have labels
            {
                SetTextReadOnlyColor(_label, _labelTextColor);
                Label = _label;
            }

            // API level 24 and later expect the FromHtml overload with a mode flag; older levels
            // use the one-argument form. The hint is wrapped in italic tags either way.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 24)
            {
                _edit.HintFormatted = Html.FromHtml("<i>" + EntryElement.Hint + "</i>", FromHtmlOptions.ModeLegacy);
            }
            else
            {
                _edit.HintFormatted = Html.FromHtml("<i>" + EntryElement.Hint + "</i>");
            }

            // Two handlers share the focus event: OnFocusChange maintains the unit suffix and
            // layout, while OnEditFocusChange attaches and detaches the text-change tracking.
            _edit.FocusChange += OnFocusChange;
            _edit.FocusChange += OnEditFocusChange;

            _edit.Text  = EntryElement?.StringValue;
            _edit.Click += Edit_Click;
            _edit?.SetDecimalButton(DialogListFragment?.Context);

            // Tags the EditText with its owning field so code that only holds the view can find
            // the field again.
            _edit.Tag   = this;
            _edit.TextChanged += OnTextChanged;

            _edit.Enabled = !EntryElement.ReadOnly;

            SetTextReadOnlyColor(_edit, _editableTextColor);

            // Appends the unit hint to a numeric value shown before the field has ever been
            // focused.
            UpdateHintSuffix();

            switch (EntryElement.EntryType)
            {
                case EntryElement.Type.Plain:
                    // Plain entries use the email-address text variation, which changes the
                    // keyboard layout offered.
                    _edit.InputType = InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
                    break;

                case EntryElement.Type.Numeric:
                    if (EntryElement.AllowDecimalNumbers)
                    {
                        _edit.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagSigned | InputTypes.NumberFlagDecimal;

                        _decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

                        // When the culture's separator is not ".", the digits listener replaces
                        // the default number listener so that separator can be typed. For example,
                        // a "," culture allows "-0123456789,".
                        if (_decimalSeparator != ".")
                        {
                            _decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

                            // On devices from the manufacturer matched here, the separator is
                            // forced back to ".", so only a dot is accepted.
                            if (Build.Manufacturer.ToLower().Contains("samsung"))
                            {
                                _decimalSeparator = ".";
                            }

                            _edit.KeyListener = DigitsKeyListener.GetInstance("-0123456789" + _decimalSeparator);
                        }
                    }
                    else
                    {
                        _edit.InputType = InputTypes.ClassNumber; // digits only
                    }
                    break;

                case EntryElement.Type.Password:
                    _edit.InputType = (InputTypes.ClassText | InputTypes.TextVariationPassword); // password  
                    _edit.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                    break;

                case EntryElement.Type.MultiLine:
                    _edit.InputType = (InputTypes.TextFlagMultiLine | InputTypes.TextFlagCapSentences | InputTypes.ClassText);
                    _edit.SetSingleLine(false);
                    break;
            }

            _edit.SetOnEditorActionListener(this);

            _predictionTextAdapter = new PredictionTextAdapter();
            // Tapping a prediction replaces the whole text and moves the caret to its end; an
            // empty or null prediction is ignored.
            _predictionTextAdapter.ItemClicked += (sender, prediction) => 
            { 
                if(!string.IsNullOrEmpty(prediction))
                {
                    _edit.Text = prediction;
                    _edit.SetSelection(prediction.Length);
                }
            };

            _recyclerView.SetAdapter(_predictionTextAdapter);
            _recyclerView.AddItemDecoration(new CommonItemSpaceDecoration(5, false));

            var linearlyLayoutManager = new LinearLayoutManager(context,  LinearLayoutManager.Horizontal, false);
            _recyclerView.SetLayoutManager(linearlyLayoutManager);
        }

        #endregion

        #region Private methods

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Mirrors every keystroke into TemporaryValue, so the element holds the uncommitted
            // text before Done or a value commit.
            EntryElement.TemporaryValue = EditText.Text;
        }

        void OnEditFocusChange(object sender, FocusChangeEventArgs args)
        {
            //Unsubscribe from text changed event while other entry fields gain focus
            if (args.HasFocus)
            {
                _edit.TextChanged += OnTextChanged;
                EntryElement.TemporaryValue = _edit.Text;
            }
            else
            {
                _edit.TextChanged -= OnTextChanged;
                // On focus loss, tracking stops and the pending text is discarded, leaving only
                // committed values on the element.
                EntryElement.TemporaryValue = null;
            }
        }

        /// <summary>
        /// Clamps numeric text into the element's range and then reformats it with NumberFormat,
        /// writing the result back into the box. Example: range 0..100 with text "150" becomes
        /// "100", and with format "0.00" it becomes "100.00".
        /// </summary>
        public void CheckTextValue()
        {
            if (EntryElement.IsNumeric)
            {
                var value = _edit?.Text;

                if (!string.IsNullOrEmpty(value))
                {
                    double min;

                    // Clamping is done only when both bounds differ from the double extremes used
                    // to mean no limit.
                    if (!EntryElement.RangeFrom.Equals(double.MinValue) && !EntryElement.RangeTo.Equals(double.MaxValue))
                    {
                        string rangeValue = string.Empty;

                        // The locale separator is turned into "." so the text parses with the
                        // invariant culture; "3,5" with a "," separator parses as 3.5.
                        double.TryParse(value.Replace(_decimalSeparator ?? ".", "."), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out min);

                        if (min < EntryElement.RangeFrom)
                        {
                            rangeValue = EntryElement.RangeFrom.ToString(CultureInfo.InvariantCulture);
                        }

                        if (min > EntryElement.RangeTo)
                        {
                            rangeValue = EntryElement.RangeTo.ToString(CultureInfo.InvariantCulture);
                        }

                        // The text is rewritten only when clamping produced a bound that differs
                        // from what is already shown.
                        if (!string.IsNullOrEmpty(rangeValue) && (value != rangeValue))
                        {
                            value = rangeValue;
                            _edit.Text = value;
                        }
                    }

                    if (!string.IsNullOrEmpty(EntryElement.NumberFormat))
                    {
                        if (double.TryParse(value.Replace(_decimalSeparator ?? ".", "."), System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out min))
                        {
                            // Formatting uses the invariant culture, so the result always carries
                            // "." as its decimal separator, whatever the locale separator is.
                            value = min.ToString(EntryElement.NumberFormat, CultureInfo.InvariantCulture);
                            _edit.Text = value;
                        }
                    }
                }
            }

            return;
        }

        protected override void OnReadOnlyChanged()
        {
            base.OnReadOnlyChanged();

            if (_label != null)
            {
                SetTextReadOnlyColor(_label, _labelTextColor);
            }

            if (_edit != null)
            {
                SetTextReadOnlyColor(_edit, _editableTextColor);
                _edit.Enabled = !EntryElement.ReadOnly;
            }
        }

        protected override void OnValueChanged()
        {
            base.OnValueChanged();

            if (_edit == null || EntryElement == null)
                return;

            // Leaves the box alone when it already matches, which avoids resetting the caret and
            // raising TextChanged for nothing.
            if (string.Equals(_edit.Text, EntryElement.StringValue))
                return;

            _edit.Text = EntryElement.StringValue;
            UpdateHintSuffix();
        }

        protected override void OnPredictionChanged()
        {
            base.OnPredictionChanged();

            // Prediction updates can arrive off the UI thread, so the list refresh is marshalled
            // to the main thread before views are touched.
            MainThread.BeginInvokeOnMainThread(UpdatePredictionList);
        }

        protected override void OnViewNulled()
        {
            _label = null;
            _edit  = null;
        }

        protected override void OnDispose()
        {
            _label = null;
            _edit  = null;
        }

        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent eventArg)
        {
            switch (actionId)
            {
                // Next is reported as handled, so the keyboard does no further processing after
                // focus moves.
                case ImeAction.Next:
                    MoveNextField();
                    return true;

                case ImeAction.Done:
                    // Done commits the box text as the element's value, then returns false so the
                    // platform's default Done handling still runs.
                    EntryElement.Value = v.Text;
                    DialogListFragment.ClearFocusedEntryField();
                    break;
            }

            return false;
        }

        public void OnFocusChange(object sender, FocusChangeEventArgs args)
        {
            UpdateHintSuffix();

            if (EntryElement.EntryType == EntryElement.Type.MultiLine && !args.HasFocus)
            {
                View.RequestLayout();
            }

            FocusChange?.Invoke(this, args);
        }

        /// <summary>
        /// Shows the hint as a unit suffix only while the numeric field is unfocused. Example: text
        /// "12" with hint "km" on a Distance field becomes "12 km" on blur. On focus, removing "km"
        /// and trimming restores "12" for editing.
        /// </summary>
        void UpdateHintSuffix()
        {
            if (EntryElement.EntryType != EntryElement.Type.Numeric)
                return;

            if (EntryElement.NumberType == EntryElement.NumericFormat.None)
                return;

            if (string.IsNullOrEmpty(_edit.Hint) || string.IsNullOrEmpty(_edit.Text))
                return;

            // Any earlier suffix is removed first, so repeated calls never stack the unit twice.
            _edit.Text = _edit.Text.Replace(_edit.Hint, "").Trim();

            if (_edit.IsFocused)
                return;

            if (EntryElement.NumberType == EntryElement.NumericFormat.Distance
                || EntryElement.NumberType == EntryElement.NumericFormat.Volume
                || EntryElement.NumberType == EntryElement.NumericFormat.Area)
            {
                // Distance, volume and area units are separated from the number by a space; other
                // numeric formats have the hint appended directly.
                _edit.Text += " ";
            }

            _edit.Text += _edit.Hint;
        }

        private void Edit_Click(object sender, System.EventArgs e)
        {
            RequestFocus();
        }

        /// <summary>
        /// Clears the current focus and then focuses the next entry field in the chain. Read-only
        /// entry fields are skipped by recursing from them. If the next field is not an entry
        /// field, focus is simply cleared.
        /// </summary>
        private void MoveNextField()
        {
            DialogListFragment.ClearFocusedEntryField();

            Field nextField = NextField;

            if (nextField != null)
            {
                EntryField nextEntryField = NextField as EntryField;

                if (nextEntryField != null)
                {
                    if (nextEntryField.EntryElement.ReadOnly)
                    {
                        nextEntryField.MoveNextField();
                        return;
                    }

                    nextEntryField.RequestFocus();

                    this.DialogListFragment.ActiveField = NextField;
                }
            }
        }

        /// <summary>
        /// Shows or Updates the Prediction List.
        /// </summary>
        void UpdatePredictionList()
        {
            var predictionList = EntryElement?.PredictionList;

            // An empty list hides the prediction strip and clears the adapter, the same as a null
            // list.
            if (predictionList != null && EntryElement.PredictionList.Any())
            {
                _recyclerView.Visibility = ViewStates.Visible;
                _predictionTextAdapter.Items = EntryElement.PredictionList;
            }
            else
            {
                _recyclerView.Visibility = ViewStates.Gone;
                _predictionTextAdapter.Items = null;
            }
        }
        #endregion
    }
}
