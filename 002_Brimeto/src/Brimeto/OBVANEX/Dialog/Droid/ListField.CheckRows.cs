using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
  public partial class ListField
  {
    /// <summary>
    /// Multi-select: one check row per choice, checked when the current value holds it, and the
    /// "other" row last when free text is allowed. OK stores the checked choices.
    /// </summary>
    private void AddListItemsToCheckLayout()
    {
      _checkedTextViews.Clear();
      List<string> selected = (ListElement.Value as IEnumerable<object>)?.Select(o => o?.ToString()).ToList() ?? new List<string>();
      int rowId = 0;
      foreach (string stringChoice in ListElement.StringChoices)
      {
        View view = _resourceHelper.LoadLayout("list_checkedtextcheck");
        CheckedTextView checkedTextView = view.FindViewById<CheckedTextView>(_resourceHelper.GetViewId("checkedTextView"));
        checkedTextView.Checked = selected.Contains(stringChoice);
        checkedTextView.Click += new EventHandler(Checked_OnClick);
        checkedTextView.Id = rowId++;
        checkedTextView.Text = stringChoice;
        _radioGroup.AddView(view);
        _checkedTextViews.Add(checkedTextView);
      }
      if (!ListElement.AllowNonDomainValues)
        return;
      bool otherChecked = !string.IsNullOrEmpty(ListElement.OtherTextValue);
      View otherView = _resourceHelper.LoadLayout("list_checkedtextcheck");
      CheckedTextView otherTextView = otherView.FindViewById<CheckedTextView>(_resourceHelper.GetViewId("checkedTextView"));
      otherTextView.Id = rowId;
      otherTextView.Checked = otherChecked;
      _otherEditText.Enabled = otherChecked;
      otherTextView.Text = _otherText;
      otherTextView.Click += new EventHandler(OnOtherClicked);
      _radioGroup.AddView(otherView);
      _otherCheckedTextView = otherTextView;
    }

    /// <summary>
    /// Single select: the tapped choice becomes the value at once and the dialog closes.
    /// </summary>
    private void OnRadioClick(object sender, EventArgs e)
    {
      CheckedTextView clicked = (CheckedTextView) sender;
      foreach (CheckedTextView checkedTextView in _checkedTextViews)
        checkedTextView.Checked = checkedTextView == clicked;
      if (_otherCheckedTextView != null)
      {
        _otherCheckedTextView.Checked = false;
        _otherEditText.Enabled = false;
        ListElement.OtherTextValue = string.Empty;
      }

      string fromFieldValue = ((StringElement) ListElement).StringValue;
      ((Element) ListElement).Value = ListElement.ObjectChoices[clicked.Id];
      if (ListElement.StringValue != fromFieldValue && SelectedItemChanged != null)
        SelectedItemChanged(this, EventArgs.Empty);

      UpdateEditState(false);
      if (_dialog != null)
        _dialog.Dismiss();
      _dialog = null;
    }

    /// <summary>
    /// Puts the cursor in the "other" box once the keyboard has had time to open.
    /// </summary>
    private void OnSoftInputDelayed()
    {
      if (_otherEditText == null)
        return;
      _otherEditText.SetCursorVisible(true);
      _otherEditText.RequestFocus();
    }
  }
}
