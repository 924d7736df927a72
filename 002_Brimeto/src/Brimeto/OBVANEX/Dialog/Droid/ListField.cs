/*
 * Shows a dialog for choosing a list element's value, with radio rows for a single choice or check
 * rows for several, plus an optional "other" row backed by a free-text box. Clicking the field
 * builds a fresh dialog and its rows. The OK button or the keyboard's Done action writes the
 * choice back to the element and raises SelectedItemChanged if its string value changed. The view
 * fields hold the state of the dialog opened last, and the click handlers share them. Cancelling
 * drops the dialog reference and hides the keyboard.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
  public partial class ListField : StringField, IDialogInterfaceOnCancelListener
  {
    private readonly ITranslationManager _translationManager;
    /// <summary>
    /// Raised after confirming, but only when the element's StringValue differs from its value
    /// before confirmation.
    /// </summary>
    public System.EventHandler SelectedItemChanged;
    private AlertDialog _dialog;
    private ScrollView _scrollView;
    private RadioGroup _radioGroup;
    private EditText _otherEditText;
    private string _otherText;
    /// <summary>
    /// Rows for the domain choices. Each row's view Id is its index, and Ok_ClickHandler uses that
    /// Id to look up ObjectChoices.
    /// </summary>
    private List<CheckedTextView> _checkedTextViews = new List<CheckedTextView>();
    /// <summary>
    /// Null until an other row is built. In radio mode it is kept out of _checkedTextViews.
    /// </summary>
    private CheckedTextView _otherCheckedTextView;

    /// <summary>
    /// Casts Element, so an element of any other type throws InvalidCastException here.
    /// </summary>
    public new ListElement ListElement => (ListElement) Element;

    public ListField( Element element)
      : base(element)
    {
      _translationManager = DependencyManager.Get<ITranslationManager>();
      LayoutId = 8;
      Selectable = true;
      _otherText = _translationManager.GetTranslationFromId("Other");
    }

    protected override void OnClicked()
    {
      View layout = _resourceHelper.LoadLayout("list_dialoglayout");
      _scrollView = layout.FindViewById<ScrollView>(_resourceHelper.GetViewId("vScrollView"));
      _radioGroup = layout.FindViewById<RadioGroup>(_resourceHelper.GetViewId("radioGroup"));
      _otherEditText = layout.FindViewById<EditText>(_resourceHelper.GetViewId("editText"));
      ((TextView) _otherEditText).EditorAction += OnEditActionEventHandler;
      // A negative maximum length leaves the other text unlimited.
      if (ListElement.OtherMaximumLength >= 0)
      {
        ((TextView) _otherEditText).SetFilters(new IInputFilter[1]
        {
          new InputFilterLengthFilter(ListElement.OtherMaximumLength)
        });
      }
      ((TextView) _otherEditText).Text = ListElement.OtherTextValue;
      _otherEditText.Visibility = ListElement.AllowNonDomainValues ? ViewStates.Visible : ViewStates.Gone;
      int styleId = _context.Resources.GetIdentifier("MyAlertDialogStyle", "style", _context.PackageName);
      AlertDialog.Builder builder = new AlertDialog.Builder(_context, styleId);
      builder.SetView(layout);
      builder.SetCancelable(true);
      builder.SetOnCancelListener(this);
      builder.SetTitle(Element.Caption);
      builder.SetCancelable(false);
      // OK and Cancel buttons are added only when a choice needs confirming: multi-select or typed
      // other text. A plain radio list gets no buttons.
      if (ListElement.AllowMultiSelect || ListElement.AllowNonDomainValues)
      {
        builder.SetNegativeButton(_translationManager.GetTranslationFromId("_Cancel"), CancelClickHandler);
        builder.SetPositiveButton(_translationManager.GetTranslationFromId("_gl_OK"), Ok_ClickHandler);
      }
      if (ListElement.AllowMultiSelect)
        AddListItemsToCheckLayout();
      else
        AddListItemsToRadioLayout();
      // AdjustResize lets the window shrink above the soft keyboard so the other text box stays in
      // view.
      _dialog = builder.Create();
      ((Android.App.Dialog) _dialog).Window.SetSoftInputMode(SoftInput.AdjustResize);
      ((Android.App.Dialog) _dialog).SetCancelable(true);
      ((Android.App.Dialog) _dialog).Show();
    }

    private void OnEditActionEventHandler(
      object sender,
      TextView.EditorActionEventArgs annoyingtextviewbs)
    {
      // Only the Done key confirms, the same as pressing OK.
      if (annoyingtextviewbs.ActionId != ImeAction.Done)
        return;
      Ok_ClickHandler(this, System.EventArgs.Empty);
    }

    private void UpdateEditState(bool show)
    {
      InputMethodManager systemService = (InputMethodManager) _context.GetSystemService("input_method");
      if (show)
      {
        // Forces the keyboard open now and also posts OnSoftInputDelayed to run 500 ms later.
        new global::Android.OS.Handler().PostDelayed(OnSoftInputDelayed, 500L);
        systemService.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
        return;
      }
      ((TextView) _otherEditText).SetCursorVisible(false);
      // The keyboard is hidden through the edit box's window token, and only while the input
      // method is accepting text.
      if (systemService.IsAcceptingText)
        systemService.HideSoftInputFromWindow(((View) _otherEditText).WindowToken, HideSoftInputFlags.None);
    }

    public void OnCancel(IDialogInterface dialog)
    {
      // AlertDialog buttons dismiss the dialog themselves, so only the reference is dropped here.
      _dialog = (AlertDialog) null;
      UpdateEditState(false);
    }

    private void Ok_ClickHandler(object sender, System.EventArgs eventArgs)
    {
      // Kept so a change to the string value can be detected after the new value is written.
      string fromFieldValue = ((StringElement) ListElement).StringValue;
      if (ListElement.AllowMultiSelect)
      {
        List<object> objectList = new List<object>();
        foreach (CheckedTextView checkedTextView in _checkedTextViews)
        {
          // The other row is skipped so its Id is never used as an index into ObjectChoices.
          if (checkedTextView.Checked && checkedTextView != _otherCheckedTextView)
            objectList.Add(ListElement.ObjectChoices[((View) checkedTextView).Id]);
        }
        // Example: with choices A, B, C, rows A and C checked and other text "  x ", Value becomes
        // ObjectChoices[0], ObjectChoices[2], "x". Blank other text is left out and clears
        // OtherTextValue. If nothing is checked, Value is null.
        if (_otherCheckedTextView != null)
        {
          if (_otherCheckedTextView.Checked && ((TextView) _otherEditText).Text.Trim().Length > 0)
          {
            ListElement.OtherTextValue = ((TextView) _otherEditText).Text.Trim();
            objectList.Add( ListElement.OtherTextValue);
          }
          else
            ListElement.OtherTextValue = string.Empty;
        }
        ((Element) ListElement).Value = objectList.Count > 0 ? objectList : (List<object>) null;
      }
      else if (_otherCheckedTextView != null && _otherCheckedTextView.Checked)
      {
        ((Element) ListElement).Value = ((TextView) _otherEditText).Text.Trim();
        // In single-select mode this branch stores the trimmed text as both value and other text.
        // When the other row is not checked, this method leaves Value unchanged.
        ListElement.OtherTextValue = ((StringElement) ListElement).StringValue;
      }
      if (ListElement.StringValue != fromFieldValue && SelectedItemChanged != null)
        SelectedItemChanged((object) this, System.EventArgs.Empty);
      UpdateEditState(false);
      if (_dialog != null)
        _dialog.Dismiss();
      _dialog = (AlertDialog) null;
    }

    private void AddListItemsToRadioLayout()
    {
      // Rows are rebuilt each time the dialog opens, so the list from the previous dialog is
      // cleared first.
      _checkedTextViews.Clear();
      int num = 0;
      foreach (string stringChoice in ListElement.StringChoices)
      {
        View view = _resourceHelper.LoadLayout("list_checkedtextradio");
        CheckedTextView checkedTextView = view.FindViewById<CheckedTextView>(_resourceHelper.GetViewId("checkedTextView"));
        // A row starts checked when its text equals the current string value. The num counter
        // gives three choices the Ids 0, 1 and 2.
        checkedTextView.Checked = ListElement.StringValue == stringChoice;
        ((View) checkedTextView).Click += new System.EventHandler(OnRadioClick);
        ((View) checkedTextView).Id = num++;
        ((TextView) checkedTextView).Text = stringChoice;
        ((ViewGroup) _radioGroup).AddView(view);
        _checkedTextViews.Add(checkedTextView);
      }
      if (!ListElement.AllowNonDomainValues)
        return;
      // The other row starts checked, and its text box enabled, only when earlier other text
      // exists.
      bool otherChecked = !string.IsNullOrEmpty(ListElement.OtherTextValue);
      View view1 = _resourceHelper.LoadLayout("list_checkedtextradio");
      CheckedTextView otherTextView = view1.FindViewById<CheckedTextView>(_resourceHelper.GetViewId("checkedTextView"));
      ((View) otherTextView).Id = num;
      otherTextView.Checked = otherChecked;
      ((View) _otherEditText).Enabled = otherChecked;
      ((TextView) otherTextView).Text = _otherText;
      ((View) otherTextView).Click += new System.EventHandler(OnOtherClicked);
      ((ViewGroup) _radioGroup).AddView(view1);
      _otherCheckedTextView = otherTextView;
    }

    private void Checked_OnClick(object sender, System.EventArgs e) => ((CheckedTextView) sender).Toggle();

    public void OnOtherClicked(object sender, System.EventArgs args)
    {
      if (!ListElement.AllowMultiSelect)
      {
        // In single-select mode, choosing other first unchecks every checked domain row, because
        // those rows and the other row are tracked separately.
        foreach (CheckedTextView checkedItem in _checkedTextViews.Where(cTv => cTv.Checked))
          checkedItem.Toggle();
      }
      CheckedTextView checkedTextView = (CheckedTextView) sender;
      // In single-select mode, clicking an already checked other row keeps it checked, as a radio
      // button would.
      if (!ListElement.AllowMultiSelect && checkedTextView.Checked)
        return;
      checkedTextView.Toggle();
      // Checking enables the text box, shows a prompt and opens the keyboard. Unchecking disables
      // the box, clears the hint and hides the keyboard.
      if (checkedTextView.Checked)
      {
        ((View) _otherEditText).Enabled = true;
        ((TextView) _otherEditText).Hint = _translationManager.GetTranslationFromId("PleaseSpecify");
        UpdateEditState(true);
      }
      else
      {
        ((View) _otherEditText).Enabled = false;
        ((TextView) _otherEditText).Hint = "";
        UpdateEditState(false);
      }
    }

    /// <summary>
    /// Drops the view references. The dialog and the row list are left as they are.
    /// </summary>
    protected override void OnDispose()
    {
      _radioGroup = (RadioGroup) null;
      _otherEditText = (EditText) null;
    }

    /// <summary>
    /// The Cancel button goes through OnCancel, so the keyboard is hidden the same way as when the
    /// dialog is cancelled.
    /// </summary>
    private void CancelClickHandler(object sender, DialogClickEventArgs e) => OnCancel((IDialogInterface) null);
  }
}
