/*
 * Shows a dialog with a title, an optional message and one to five labelled buttons, and reports
 * the pressed button to a callback supplied by the caller. A constructor stores the texts, the
 * button labels, one of two callback shapes, a ChoiceAlertID and a data object. OnCreateView later
 * builds the layout from these, choosing a button row by the number of labels, or a tagged row
 * when the id is UploadFailed. Each button handler dismisses the dialog and passes its index to
 * HandleDialogEvent, which uses the ChoiceAlertID to decide what to send as the callback's third
 * argument: the button tag, the button text, a calibration value or the data. OnPause reports
 * index -1 with no sender. HandleDialogEvent clears both callbacks after its first call, so the
 * caller is notified at most once per dialog instance.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;


namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// The ChoiceDialog Class is the general purpose dialog used for confirmation before
    /// doing something critical like enabling edit mode.
    /// </summary>
    public class ChoiceDialog : InSphereDialogFragment
    {
	    /// <summary>
	    /// Resolved in every constructor. OnCreateView logs failed inflation and failed button
	    /// wiring through it instead of letting those exceptions escape.
	    /// </summary>
	    private readonly IDiagnostics.IDiagnostics _diagnostics;
        /// <summary>
        /// Root of the inflated DialogChoice layout. All button lookups search it, including those
        /// in CreateUploadFailedLayout, so it must be set before that method runs.
        /// </summary>
        private View _view;
        private readonly string _message;
        private readonly string _titleText;
        /// <summary>
        /// Three-argument callback, set only by the second constructor. HandleDialogEvent nulls it
        /// after its first invocation.
        /// </summary>
        private Action<int, ChoiceAlertID, object> _action;
        /// <summary>
        /// Four-argument callback, set only by the third constructor, which also receives _data.
        /// Like _action, it is cleared after use, and neither constructor sets both.
        /// </summary>
        private Action<int, ChoiceAlertID, object, object> _action2;
        /// <summary>
        /// Selects the button layout family (only UploadFailed gets tagged buttons) and decides
        /// what HandleDialogEvent passes as the callback's third argument.
        /// </summary>
        private readonly ChoiceAlertID _choiceAlertId;
        /// <summary>
        /// Labels in button order. Its Count picks the row layout, and entry i is the text of the
        /// button whose click reports index i. A count outside the handled cases adds no buttons.
        /// </summary>
        private readonly List<string> _buttonList;
        /// <summary>
        /// Caller payload handed back unchanged, but only in the default branch and the
        /// CloudSaveSuccessful branch of HandleDialogEvent.
        /// </summary>
        private object _data;

        /// <summary>
        /// The ChoiceDialog Constructor.
        /// </summary>
		public ChoiceDialog()
        {
	        // This constructor leaves both callbacks null, so its dialog shows a single OK button
	        // whose click only dismisses.
	        _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

			_titleText = string.Empty;
            _message = string.Empty;
            _buttonList = new List<string> { "OK" };	//Just in case!
			_choiceAlertId = ChoiceAlertID.OkOnly;
            _action = null;
            _data = null;
        }

        // For buttons 0 to 4 there are corresponding methods:
        //      Button0Clicked, Button1Clicked etc.
        // which correspond in order to the method called...
        // When the Button is clicked the dialog closes and then the action is called with the index.
        public ChoiceDialog(string title, string message, 
                            List<string> buttonList,
                            Action<int, ChoiceAlertID, object> action,
                            ChoiceAlertID callerID = ChoiceAlertID.OkOnly,
                            object data = null)
        {
	        // Arguments are stored without checks. callerID defaults to OkOnly, which
	        // HandleDialogEvent handles in its default branch.
	        _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

			_message = message; 
            _buttonList = buttonList;
            _action = action;
            _titleText = title;
            _choiceAlertId = callerID;
            _data = data;
        }

        // This version of the method has an additional function parameter. 

        public ChoiceDialog(string title, string message,
                            List<string> buttonList,
                            Action<int, ChoiceAlertID, object, object> action,
                            ChoiceAlertID callerID, object data)
        {
	        // Only _action2 is set and _action stays null, so for UploadFailed, ExitCurrentProject
	        // and ChooseCalibration this dialog notifies nobody.
	        _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

			_titleText = title;
            _message = message;
            _buttonList = buttonList;
            _action2 = action;
            _choiceAlertId = callerID;
            _data = data;
        }

        /// <summary>
        /// A simple method to create and return the view required for the dialog.
        /// </summary>
        /// <param name="inflater">The layoutInflator</param>
        /// <param name="container">The parent container view, if any (likely null).</param>
        /// <param name="savedInstanceState">The saved instance state, if any.</param>
        /// <returns>The view created and populated as needed for the dialog.</returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base view is requested first and then replaced by the inflated layout. If
            // inflation throws, the exception is logged and null is returned.
            _view = base.OnCreateView(inflater, container, savedInstanceState);

            // Dialog already exists here, because DialogFragment creates it before it requests the
            // view.
            Dialog.SetTitle(_titleText);

            try
            {
                _view = inflater.Inflate(Resource.Layout.DialogChoice, container, false);
            }
            catch (Exception ex)
            {
	            _diagnostics.CommonDiagnostics(ex, "");
                return null;
            }

            // If the message view is missing, the layout is returned with no buttons wired, so
            // none of the click handlers can fire.
            var textMessage = _view.FindViewById<TextView>(Resource.Id.choiceMessage);
            if (textMessage == null)
            {
	            _diagnostics.CommonDiagnostics(nameof(ChoiceDialog), "TextView cast nullpointer");
                return _view;
            }
            textMessage.Text = _message;

            // An empty message hides the whole message area rather than leaving a blank text
            // block.
            if (_message.Equals(string.Empty))
            {
                var messageLayout = _view.FindViewById<LinearLayout>(Resource.Id.choiceMessageLayout);
                if (messageLayout != null)
                    messageLayout.Visibility = ViewStates.Gone;                
            }

            // Add a content view appropriate to the number of buttons required
            var buttonLayout = _view.FindViewById<FrameLayout>(Resource.Id.ChoiceButtonLayout);

            LinearLayout vButtons = null;

            // UploadFailed takes its own path, which also tags each button. Every other id is laid
            // out by label count only, without tags, so GetButtonTag returns meaningful values
            // only for UploadFailed.
            if (_choiceAlertId == ChoiceAlertID.UploadFailed)
                CreateUploadFailedLayout(inflater, buttonLayout);
            else
            {
                // Each case inflates a row sized for that many buttons, adds its LinearLayout to
                // the frame, then labels and wires the buttons. A missing button id throws inside
                // the try and is logged, and any buttons already wired in that case stay active.
                switch (_buttonList.Count)
                {
                    case 1: // Assume OkOnly
                        try
                        {
                            vButtons = inflater.Inflate(Resource.Layout.DialogChoiceButtonOk, null).FindViewById<LinearLayout>(Resource.Id.LinearLayout_OkOnly);
                            buttonLayout.AddView(vButtons);

                            // The buttons are searched for in _view, which finds them only because
                            // the row was added to buttonLayout inside it on the line before. The
                            // id is not checked, so any id except UploadFailed with one label gets
                            // this single button reporting index 0.
                            var okBtn = _view.FindViewById<SolvarixButton>(Resource.Id.btn_ok_only);
                            okBtn.Text = _buttonList[0];
                            okBtn.Click += Button0Clicked;
                        }
                        catch (Exception ex)
                        {
	                        _diagnostics.CommonDiagnostics(ex, "");
                        }
                        break;
                    case 2: // Ok <--> Cancel
                        try
                        {
                            vButtons = inflater.Inflate(Resource.Layout.DialogChoiceButtonsOkCancel, null).FindViewById<LinearLayout>(Resource.Id.LinearLayout_OkCancel);
                            buttonLayout.AddView(vButtons);

                            var button0 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_ok);
                            var button1 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_cancel);

                            // Only this case checks for missing buttons. If either one is absent,
                            // neither gets a label or handler, and nothing throws.
                            if (button0 != null && button1 != null)
                            {
                                button0.Text = _buttonList[0];
                                button0.Click += Button0Clicked;

                                button1.Text = _buttonList[1];
                                button1.Click += Button1Clicked;
                            }
                        }
                        catch (Exception ex)
                        {
	                        _diagnostics.CommonDiagnostics(ex, "");
                        }
                        break;
                    case 3: // Ok <--> Save <--> Cancel
                        try
                        {
                            // Three labels map left to right onto the ok, save and cancel ids,
                            // which report indices 0, 1 and 2.
                            vButtons = inflater.Inflate(Resource.Layout.DialogChoiceButtonsOkSaveCancel, null).FindViewById<LinearLayout>(Resource.Id.LinearLayout_OkSaveCancel);
                            buttonLayout.AddView(vButtons);

                            var okButton = _view.FindViewById<SolvarixButton>(Resource.Id.btn_ok_os_c);
                            okButton.Text = _buttonList[0];
                            okButton.Click += Button0Clicked;

                            var saveButton = _view.FindViewById<SolvarixButton>(Resource.Id.btn_save_os_c);
                            saveButton.Text = _buttonList[1];
                            saveButton.Click += Button1Clicked;

                            var cancelButton = _view.FindViewById<SolvarixButton>(Resource.Id.btn_cancel_os_c);
                            cancelButton.Text = _buttonList[2];
                            cancelButton.Click += Button2Clicked;
                        }
                        catch (Exception ex)
                        {
	                        _diagnostics.CommonDiagnostics(ex, "");
                        }
                        break;
                    case 4: // Ok <--> Save <--> DontSave <--> Discard
                        try
                        {
                            vButtons = inflater.Inflate(Resource.Layout.DialogChoiceButtonsOkSaveNewNotSaveCancel, null).FindViewById<LinearLayout>(Resource.Id.LinearLayout_OkSaveNewNoSaveCancel);
                            buttonLayout.AddView(vButtons);

                            var okButton = _view.FindViewById<SolvarixButton>(Resource.Id.btn_ok_oss_dsd);
                            okButton.Text = _buttonList[0];
                            okButton.Click += Button0Clicked;

                            // The variable names do not follow the indices: button0 reports index
                            // 1, button1 index 2 and button3 index 3.
                            var button0 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_save_oss_dsd);
                            button0.Text = _buttonList[1];
                            button0.Click += Button1Clicked;

                            var button1 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_dontSave_oss_dsd);
                            button1.Text = _buttonList[2];
                            button1.Click += Button2Clicked;

                            var button3 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_cancel_oss_dsd);
                            button3.Text = _buttonList[3];
                            button3.Click += Button3Clicked;
                        }
                        catch (Exception ex)
                        {
	                        _diagnostics.CommonDiagnostics(ex, "");
                        }

                        break;

                    case 5: // Ok  Save/New  Don'tSave/Discard
                        try
                        {
                            // Five labels use the DialogChoiceYesNo row. The fifth button is
                            // looked up by btn_new_oss_dsd and reports index 4.
                            vButtons = inflater.Inflate(Resource.Layout.DialogChoiceYesNo, null).FindViewById<LinearLayout>(Resource.Id.LinearLayout_YesNo);
                            buttonLayout.AddView(vButtons);

                            var okButton = _view.FindViewById<SolvarixButton>(Resource.Id.btn_ok_yn);
                            okButton.Text = _buttonList[0];
                            okButton.Click += Button0Clicked;

                            var button0 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_save_yn);
                            button0.Text = _buttonList[1];
                            button0.Click += Button1Clicked;

                            var button1 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_dontSave_yn);
                            button1.Text = _buttonList[2];
                            button1.Click += Button2Clicked;

                            var button3 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_cancel_yn);
                            button3.Text = _buttonList[3];
                            button3.Click += Button3Clicked;

                            var button4 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_new_oss_dsd);
                            button4.Text = _buttonList[4];
                            button4.Click += Button4Clicked;
                        }
                        catch (Exception ex)
                        {
	                        _diagnostics.CommonDiagnostics(ex, "");
                        }
                        break;
                }
            }
            // Also returned when no case matched, for example with zero or six labels. The dialog
            // then shows only the title and message, and no button can close it.
            return _view;
        }

        /// <summary>
        /// Method to create the view used for an UploadFailed choice dialog.
        /// </summary>
        /// <param name="inflater">The inflater passed from the calling method.</param>
        /// <param name="buttonLayout">The buttonLayout in use on the dialog.</param>
        private void CreateUploadFailedLayout(LayoutInflater inflater, FrameLayout buttonLayout)
        {
            // The frame passed in is replaced by a fresh lookup in _view, which must already hold
            // the inflated DialogChoice layout.
            buttonLayout = _view.FindViewById<FrameLayout>(Resource.Id.ChoiceButtonLayout);
            LinearLayout vButtons = null;

            // Uses the same rows as OnCreateView for three to five labels, but each button also
            // gets an int Tag, which HandleDialogEvent forwards to the callback instead of the
            // text. For example, with three labels, pressing the middle button calls _action(1,
            // UploadFailed, 3). Counts of one or two add no buttons.
            switch (_buttonList.Count)
            {
                case 3:
                    try
                    {
                        vButtons = inflater.Inflate(Resource.Layout.DialogChoiceButtonsOkSaveCancel, null).FindViewById<LinearLayout>(Resource.Id.LinearLayout_OkSaveCancel);
                        buttonLayout.AddView(vButtons);

                        var buttonResend = _view.FindViewById<SolvarixButton>(Resource.Id.btn_ok_os_c);
                        buttonResend.Text = _buttonList[0];
                        buttonResend.Tag = 1;
                        buttonResend.Click += Button0Clicked;

                        var buttonSaveOnly = _view.FindViewById<SolvarixButton>(Resource.Id.btn_save_os_c);
                        buttonSaveOnly.Text = _buttonList[1];
                        buttonSaveOnly.Tag = 3;
                        buttonSaveOnly.Click += Button1Clicked;

                        var buttonDone = _view.FindViewById<SolvarixButton>(Resource.Id.btn_cancel_os_c);
                        buttonDone.Text = _buttonList[2];
                        buttonDone.Tag = 6;
                        buttonDone.Click += Button2Clicked;

                    }
                    catch (Exception ex)
                    {
	                    _diagnostics.CommonDiagnostics(ex, "");
                    }
                    break;

                case 4:
                    try
                    {
                        vButtons = inflater.Inflate(Resource.Layout.DialogChoiceButtonsOkSaveNewNotSaveCancel, null).FindViewById<LinearLayout>(Resource.Id.LinearLayout_OkSaveNewNoSaveCancel);
                        buttonLayout.AddView(vButtons);

                        var button0 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_ok_oss_dsd);
                        button0.Text = _buttonList[0];
                        button0.Tag = 2;
                        button0.Click += Button0Clicked;

                        var button1 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_save_oss_dsd);
                        button1.Text = _buttonList[1];
                        button1.Tag = 4;
                        button1.Click += Button1Clicked;

                        var button2 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_dontSave_oss_dsd);
                        button2.Text = _buttonList[2];
                        button2.Tag = 5;
                        button2.Click += Button2Clicked;

                        var button3 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_cancel_oss_dsd);
                        button3.Text = _buttonList[3];
                        button3.Tag = 6;
                        button3.Click += Button3Clicked;
                    }
                    catch (Exception ex)
                    {
	                    _diagnostics.CommonDiagnostics(ex, "");
                    }
                    break;

                case 5:
                    try
                    {
                        vButtons = inflater.Inflate(Resource.Layout.DialogChoiceYesNo, null).FindViewById<LinearLayout>(Resource.Id.LinearLayout_YesNo);
                        buttonLayout.AddView(vButtons);

                        var button0 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_ok_yn);
                        button0.Text = _buttonList[0];
                        button0.Tag = 2;
                        button0.Click += Button0Clicked;

                        var button1 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_save_yn);
                        button1.Text = _buttonList[1];
                        button1.Tag = 4;
                        button1.Click += Button1Clicked;

                        var button2 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_dontSave_yn);
                        button2.Text = _buttonList[2];
                        // In this five-label row the dontSave button carries tag 3 and the cancel
                        // button tag 5, unlike tags 5 and 6 in the four-label row. The same tag
                        // can therefore sit at different indices, so callers must read the tag,
                        // not the index.
                        button2.Tag = 3;
                        button2.Click += Button2Clicked;

                        var button3 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_cancel_yn);
                        button3.Text = _buttonList[3];
                        button3.Tag = 5;
                        button3.Click += Button3Clicked;

                        var button4 = _view.FindViewById<SolvarixButton>(Resource.Id.btn_new_oss_dsd);
                        button4.Text = _buttonList[4];
                        button4.Tag = 6;
                        button4.Click += Button4Clicked;
                    }
                    catch (Exception ex)
                    {
	                    _diagnostics.CommonDiagnostics(ex, "");
                    }
                    break;
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The base dialog is kept as it is and only gains a key listener, which holds a
            // reference back to this fragment as OurBoss.
            Dialog d = base.OnCreateDialog(savedInstanceState);

            var keyListener = new OurOnKeyListener();
            keyListener.OurBoss = this;

            d.SetOnKeyListener(keyListener);

            return d;
        }

        // OnPause() is called when our dialog fades away - this was needwd to keep the method
        // call chain in tact. the sounfd decision was to as if this was a press of the negative
        // button on the dialog. 

        public override void OnPause()
        {
            // Reports index -1 with a null sender, so UploadFailed receives tag -1 and
            // ExitCurrentProject and CloudSaveSuccessful receive an empty text. If a button was
            // already handled, both callbacks are null and this call does nothing.
            Dismiss();
            HandleDialogEvent(-1, null);
            base.OnPause();
        }

        public override void OurOnBackPressed()
        {
            // Only dismisses; no callback is invoked from this method itself.
            Dismiss();
        }

        /// <summary>
        /// Nothing to refresh here, because every label shown comes from the constructor arguments.
        /// </summary>
        public override void ReferenceStrings()
        {
        }

        // Each of the buttons on the dialog have a method for handling their clicks, this
        // method identifies and notes which one of them has been clicked...
        private void Button0Clicked(object sender, EventArgs ex)
        {
            // Dismissing first means the callback runs after the dialog has been asked to close.
            // Every ButtonNClicked handler follows the same order and differs only in the index it
            // reports.
            Dismiss();
            HandleDialogEvent(0, sender);
        }

        private void Button1Clicked(object sender, EventArgs ex)
        {
            Dismiss();
            HandleDialogEvent(1, sender);
        }
        private void Button2Clicked(object sender, EventArgs ex)
        {
            Dismiss();
            HandleDialogEvent(2, sender);
        }
        private void Button3Clicked(object sender, EventArgs ex)
        {
            Dismiss();
            HandleDialogEvent(3, sender);
        }
        private void Button4Clicked(object sender, EventArgs ex)
        {
            Dismiss();
            HandleDialogEvent(4, sender);
        }

		private void HandleDialogEvent(int buttonIndex, object sender)
		{
			// The id decides the payload. UploadFailed, ExitCurrentProject and ChooseCalibration
			// use only _action and never pass _data, while CloudSaveSuccessful uses only _action2.
			switch (_choiceAlertId)
			{
				case ChoiceAlertID.UploadFailed:
					// A tag of -1 here means the call came from OnPause or from a sender that is
					// not a SolvarixButton.
					_action?.Invoke(buttonIndex, _choiceAlertId, GetButtonTag(sender));
					break;

				case ChoiceAlertID.ExitCurrentProject:
					// The pressed label is sent, so the callback can tell buttons apart by text as
					// well as by index. From OnPause the text is empty.
					_action?.Invoke(buttonIndex, _choiceAlertId, GetButtonText(sender));
					break;

				case ChoiceAlertID.CloudSaveSuccessful:
					// A dialog built with the second constructor and any other id gets its
					// four-argument callback in the default branch.
					_action2?.Invoke(buttonIndex, _choiceAlertId, GetButtonText(sender), _data);
					break;

				case ChoiceAlertID.ChooseCalibration:
					// The engine's calibration choice (respond_menu_gpscalib) labels its buttons
					// with the CalibrationValues' texts; the pressed one goes back as its value.
					_action?.Invoke(buttonIndex, _choiceAlertId, CalibrationChoice(GetButtonText(sender)));
					break;

				default:
					// Normally only one of these is non-null, because each constructor assigns
					// just one of them. The default constructor leaves both null, so nothing is
					// called.
					_action?.Invoke(buttonIndex, _choiceAlertId, _data);
					_action2?.Invoke(buttonIndex, _choiceAlertId, GetButtonText(sender), _data);
					break;
			}
			// Clearing both callbacks makes notification one-shot. A later OnPause, or a second
			// click before the dismissal takes effect, finds them null, and the null-conditional
			// calls do nothing.
			_action = null;
			_action2 = null;
		}

		/// <summary>
		/// Returns -1 when the sender is not a SolvarixButton, which is always the case for the null
		/// sender from OnPause. The cast expects an int Tag, and only CreateUploadFailedLayout sets
		/// one.
		/// </summary>
		private int GetButtonTag(object sender)
        {
            var asSender = sender as SolvarixButton;

	        var tag = -1;
            if (asSender != null)
                tag = (int)((View)asSender).Tag;

            return tag;
        }
        /// <summary>
        /// Returns an empty string for a null or non-SolvarixButton sender, so the cancel path
        /// reports no text.
        /// </summary>
        /// <summary>
        /// The calibration choice a button text names (_gl_Start, _gl_New, _gl_Load, _gl_Edit,
        /// _gl_Disable); any other text, or none, is Cancel.
        /// </summary>
        private static CalibrationValues CalibrationChoice(string buttonText)
        {
            // The translation manager is fetched on every call. Each candidate's id is built from
            // the enum name, so CalibrationValues.Load gives "_gl_Load". The first exact,
            // case-sensitive match with the label wins, in the order listed.
            var translations = DependencyManager.Get<Brimeto.Solvarix.Core.Utils.Interfaces.ITranslationManager>();
            foreach (var value in new[] { CalibrationValues.Start, CalibrationValues.New, CalibrationValues.Load, CalibrationValues.Edit, CalibrationValues.Disable })
            {
                if (translations.GetTranslationFromId("_gl_" + value) == buttonText)
                    return value;
            }

            return CalibrationValues.Cancel;
        }

        /// <summary>
        /// The returned text is the _buttonList entry assigned in OnCreateView, so callers can
        /// compare it with the label strings they passed in.
        /// </summary>
        private string GetButtonText(object sender)
        {
            var asSender = sender as SolvarixButton;

	        var buttonText = string.Empty;
            if (asSender != null)
                buttonText = ((TextView)asSender).Text;

            return buttonText;
        }
    }
}
