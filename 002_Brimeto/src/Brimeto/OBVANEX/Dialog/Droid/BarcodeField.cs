/*
 * Shows an element's barcodes in an Android list item and keeps two lists in step: the element's
 * Items and a local _barcodes copy that SetScannerValues builds when the view is created. Typed
 * text, scanner results passed to AddOrUpdateItem and download notifications from the element all
 * write through UpdateItem or AddItem, which change both lists at the same index.
 * HandleBarCodeVisibility shows the input row only while the copy has entries. Taps on the text
 * box are routed into OnItemClick as position 0, and OnDispose detaches from the element's
 * download event.
 */
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class BarcodeField : Field, AdapterView.IOnItemClickListener
    {
        private readonly Context context;

        public int SelectedIndex { get; private set; }

        public bool AddNewBarcode { get; private set; } = false;

        public BarcodeElement BarCodeElement => (BarcodeElement)Element;

        /// <summary>
        /// Mirrors BarCodeElement.Items index for index; in multiple-barcode mode it may end with
        /// one extra empty entry that Items lacks, so any index below Items.Count names the same
        /// barcode in both lists.
        /// </summary>
        private List<string> _barcodes = new List<string>();

        private View _wrapper;
        private EditText _barcodeText;
        private View _leadingIcon;
        private TextView _barcodeLabel;

        public BarcodeField(Element element) : base(element)
        {
            LayoutId = Resource.Layout.dialog_list_item_barcode;
            context = Android.App.Application.Context;
            BarCodeElement.BarcodeDownloaded += BarCodeElement_BarcodeDownloaded;
        }

        private void BarCodeElement_BarcodeDownloaded(string barcode)
        {
            // Finds the first matching entry in Items; a barcode that is not in Items is ignored.
            var index = BarCodeElement.Items.IndexOf(barcode);

            if (index != -1)
                UpdateItem(barcode, index);
        }

        private void SetScannerValues()
        {
            _barcodes.Clear();
            foreach (var item in BarCodeElement.Items)
            {
                _barcodes.Add(item);
            }

            // The trailing empty slot gives the list a blank entry after the existing barcodes,
            // and AddItem inserts new barcodes ahead of it.
            if (BarCodeElement.HasItems && BarCodeElement.AllowMultipleBarcodes)
            {
                _barcodes.Add(string.Empty);
            }
        }

        protected override void OnDispose()
        {
            // Detaching here stops the element from calling into a disposed field when a later
            // download finishes.
            BarCodeElement.BarcodeDownloaded -= BarCodeElement_BarcodeDownloaded;

            _wrapper = null;

            if (_barcodeText != null)
                _barcodeText.Click -= _barcodeText_Click;
            _barcodeText = null;

            _leadingIcon = null;
            _barcodes = null;
        }

        public override void CreateView(Context context)
        {
            SetScannerValues();

            View = DroidResources.LoadBarCodeViewLayout(context, LayoutId, out _barcodeLabel, out _wrapper, out _barcodeText, out _leadingIcon);
            Label = _barcodeLabel;

            // Only the first barcode is shown in the text box, and typing writes back to index 0.
            _barcodeText.Text = _barcodes.Count > 0 ? _barcodes[0] : string.Empty;
            SetTextReadOnlyColor(_barcodeLabel, _resourceHelper.GetColor("dialoglist_label_textcolor"));
            HandleBarCodeVisibility();
            
            _barcodeText.TextChanged += OnBarcodeTextChange;

            _barcodeText.Click += _barcodeText_Click;
        }

        protected override void OnViewNulled()
        {
            _wrapper = null;
            _barcodeText = null;
            _leadingIcon = null;
        }

        private void HandleBarCodeVisibility()
        {
            int itemsCount = _barcodes.Count;
            if (itemsCount > 0)
            {
                // Each view is checked for null because OnViewNulled and OnDispose clear these
                // references while the field may still receive items.
                if (_wrapper != null)
                {
                    _wrapper.Visibility = ViewStates.Visible;
                }
                if (_barcodeText != null)
                {
                    _barcodeText.Visibility = ViewStates.Visible;
                }
                if (_leadingIcon != null)
                {
                    _leadingIcon.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                if (_wrapper != null)
                {
                    _wrapper.Visibility = ViewStates.Gone;
                }
                if (_barcodeText != null)
                {
                    _barcodeText.Visibility = ViewStates.Gone;
                }
                if (_leadingIcon != null)
                {
                    _leadingIcon.Visibility = ViewStates.Gone;
                }
            }
            View.RequestLayout();
        }

        public void AddOrUpdateItem(string item)
        {
            // Chooses the write: with multiple barcodes and a selection inside Items, that entry
            // is replaced; with one barcode in single mode, entry 0 is replaced; anything else
            // appends. For example, in single mode with no barcodes the first scan appends, and
            // the next scan replaces it.
            if (BarCodeElement.AllowMultipleBarcodes && SelectedIndex >= 0 && SelectedIndex < BarCodeElement.Items.Count)
            {
                UpdateItem(item, SelectedIndex);
            }
            else if (!BarCodeElement.AllowMultipleBarcodes && _barcodes.Count == 1)
            {
                UpdateItem(item, 0);
            }
            else
            {
                AddItem(item);
            }

            OnValueChanged();
        }

        private void UpdateItem(string barcode, int index)
        {
            _barcodes[index] = barcode;
            BarCodeElement.Items[index] = barcode;
        }

        private void AddItem(string barcode)
        {
            BarCodeElement.Items.Add(barcode);
            // Example: _barcodes ["A","B",""] with Items ["A","B"]; adding "C" inserts at index 2,
            // giving ["A","B","C",""] and Items ["A","B","C"].
            if (BarCodeElement.AllowMultipleBarcodes && _barcodes.Count != 0)
                _barcodes.Insert(_barcodes.Count - 1, barcode);
            else
                _barcodes.Add(barcode);

            HandleBarCodeVisibility();
        }

        private void OnBarcodeTextChange(Object sender, TextChangedEventArgs e)
        {
            // Empty text is never stored, so clearing the box leaves the last stored value in
            // place.
            if (_barcodeText == null || string.IsNullOrEmpty(_barcodeText.Text))
                return;

            var text = _barcodeText.Text;

            if (BarCodeElement.MaxLength <= 0)
            {
                UpdateItem(text, 0);
                return;
            }

            // Deletions and same-length replacements cannot push the text past the limit, so they
            // are stored as typed.
            if (e.BeforeCount >= e.AfterCount)
            {
                UpdateItem(text, 0);
                return;
            }

            if (text.Length <= BarCodeElement.MaxLength)
            {
                UpdateItem(text, 0);
                return;
            }

            // The excess characters are removed in one pass: at the end when the insert reached the
            // end, at the front when it began at 0, otherwise at the insert start. Setting Text
            // raises this handler again as a shrinking change, so a paste that overshoots by three,
            // say MaxLength 10 and length 13, is cut back to length 10 here.
            var excess = Math.Min(text.Length - BarCodeElement.MaxLength, e.AfterCount);
            if (e.Start + e.AfterCount == text.Length)
            {
                _barcodeText.Text = text.Substring(0, text.Length - excess);
            }
            else if (e.Start == 0)
            {
                _barcodeText.Text = text.Substring(excess, text.Length - excess);
            }
            else
            {
                _barcodeText.Text = text.Substring(0, e.Start) + text.Substring(e.Start + excess);
            }

            UpdateItem(_barcodeText.Text, 0);
        }

        private void _barcodeText_Click(object sender, System.EventArgs e)
        {
            // Position 0 matches the single entry this text box edits.
            OnItemClick(null, _barcodeText, 0, 0);
        }

        public string SelectedItem
        {
            get
            {
                // While AddNewBarcode is set no existing entry counts as selected; otherwise
                // SelectedIndex indexes Items directly, not the padded copy.
                if (AddNewBarcode)
                    return null;

                else if (BarCodeElement.HasItems)
                    return BarCodeElement.Items[SelectedIndex];

                return null;
            }
        }
    }
}
