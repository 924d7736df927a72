/*
 * Builds and at once shows an Android alert dialog with up to three buttons, then reports the
 * clicked button to a caller-supplied callback as 1, 2 or 3, the position of its text in the
 * button list. Each constructor stores one callback, either a plain Action<int> or an extended one
 * that also gets a ChoiceAlertID and a data object, and then calls Create. Create wires each
 * button slot to a click handler, which goes through CallHandler, CallHandlerNeutral or
 * CallHandlerDismiss to invoke whichever callback is set. After Show, button captions are set to
 * wrap or stay on one line.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class ChoiceAlert
    {
        /// <summary>
        /// Extended callback; the id and data from the constructor are handed back to it unchanged
        /// on every click.
        /// </summary>
        private readonly Action<int, ChoiceAlertID, object> handlerEx;
        private readonly Action<int> handler;
        private readonly ChoiceAlertID chochoiceAlertID;
        private readonly object _object;

        /// <summary>
        /// Shows an untitled dialog with one OK button on the current activity; no callback is set,
        /// so a click invokes nothing.
        /// </summary>
        public ChoiceAlert()
        {
            this.handler = null;
            this.Create(SolvarixApplication.CurrentActivity, string.Empty, string.Empty, 0, new List<string> { "OK" }, false);

        }

        public ChoiceAlert(string title, string text, string resourceIcon, List<string> buttonTexts, Action<int> handler)
        {
            this.handler = handler;
            int resourceIconID = 0;
            // Only the two names below map to drawables; any other value, like null or empty,
            // leaves the id at 0, which Create treats as no icon.
            if (string.IsNullOrEmpty(resourceIcon) == false)
            {
                if (resourceIcon == "AS_BAD")
                {
                    resourceIconID = Resource.Drawable.ExportButton;
                }
                else if (resourceIcon == "save")
                {
                    resourceIconID = Resource.Drawable.SaveIcon;
                }
            }
            this.Create(SolvarixApplication.CurrentActivity, title, text, resourceIconID, buttonTexts, false);
        }

        public ChoiceAlert(Context context, string title, string text, List<string> buttonTexts, Action<int> handler)
        {
            this.handler = handler;
            this.Create(context, title, text, 0, buttonTexts, false);
        }

        public ChoiceAlert(Context context, string title, string text, List<string> buttonTexts, Action<int, ChoiceAlertID, object> handler, ChoiceAlertID functionId, object data)
        {
            this.handlerEx = handler;
            this.handler = null;
            this.chochoiceAlertID = functionId;
            this._object = data;
            this.Create(context, title, text, 0, buttonTexts, false);
        }

        private void Create(Context context, string title, string text, int resourceIconID, List<string> buttonTexts, bool cancelable)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            AlertDialog _alertDialog = builder.Create();            
            if (_alertDialog == null)
            {
                throw new Java.Lang.NullPointerException("AlertDialog Builder cannot be null");
            }
            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(text);
            if (resourceIconID != 0)
                _alertDialog.SetIcon(resourceIconID);
            // Every constructor passes false, so with outside touches also disabled the dialog can
            // be closed only through a button, and each such close reports a code.
            _alertDialog.SetCancelable(cancelable);            
            _alertDialog.SetCanceledOnTouchOutside(false);

            // buttonTexts must not be null, as Count is read without a check; an empty list gives
            // a dialog with no buttons.
            if (buttonTexts.Count > 0)
            {
                //positive button
                _alertDialog.SetButton(buttonTexts[0], this.AlertDialog_ButtonClicked_1);
            }
            if (buttonTexts.Count > 1)
                //negative button
                _alertDialog.SetButton2(buttonTexts[1], this.AlertDialog_ButtonClicked_2);
            // With three or more texts the slots set above are replaced: text 0 stays positive,
            // text 1 moves to neutral and text 2 goes to negative, so ["Yes", "Maybe", "No"]
            // reports 1, 2 and 3 in list order. Texts after the third are ignored.
            if(buttonTexts.Count >= 3)
            {
                _alertDialog.SetButton(buttonTexts[0], this.AlertDialog_ButtonClicked_3);
                _alertDialog.SetButton2(buttonTexts[2], this.AlertDialog_ButtonClicked_4);
                _alertDialog.SetButton3(buttonTexts[1], this.AlertDialog_ButtonClicked_5);
            }
            _alertDialog.Show();

            // Buttons exist only once the dialog is shown, so the GetButton calls in
            // SetChoicesAlignment must run after Show.
            SetChoicesAlignment(_alertDialog, buttonTexts.Count);

            ConnectControlHelper.AlertDialogTitleDividerHelper(_alertDialog);

        }

        /// <summary>
        /// Code 1 means the first text. Both callbacks would run if both were set, extended first,
        /// but each constructor sets at most one.
        /// </summary>
        private void CallHandler()
        {
            if (this.handlerEx != null)
                this.handlerEx.Invoke(1, this.chochoiceAlertID, this._object);
            if (this.handler != null)
                this.handler.Invoke(1);
        }

        /// <summary>
        /// Code 2 means the second text, whether it sits in the negative or the neutral slot.
        /// </summary>
        private void CallHandlerNeutral()
        {
            if (this.handlerEx != null)
                this.handlerEx.Invoke(2, this.chochoiceAlertID, this._object);
            if (this.handler != null)
                this.handler.Invoke(2);
        }

        /// <summary>
        /// Code 3 means the third text, which only exists in the three-button layout.
        /// </summary>
        private void CallHandlerDismiss()
        {
            if (this.handlerEx != null)
                this.handlerEx.Invoke(3, this.chochoiceAlertID, this._object);
            if (this.handler != null)
                this.handler.Invoke(3);
        }

        /// <summary>
        /// Looks buttons up in the same slot order Create used. For example, "Keep both" may wrap
        /// onto two lines, while "Cancel" is kept on one.
        /// </summary>
        private void SetChoicesAlignment(AlertDialog alertDialog, int button3Count)
        {
            if (alertDialog == null)
                return;
            for (int i = 0; i < button3Count; i++)
            {
                Button currentButton;
                switch (i)
                {
                    case 0:
                        currentButton = alertDialog.GetButton((int)DialogButtonType.Positive);
                        break;
                    case 1:
                        if (button3Count >= 3)
                            currentButton = alertDialog.GetButton((int)DialogButtonType.Neutral);
                        else
                            currentButton = alertDialog.GetButton((int)DialogButtonType.Negative);
                        break;
                    case 2:
                        currentButton = alertDialog.GetButton((int)DialogButtonType.Negative);
                        break;
                    // A fourth or later index has no button; the null-conditional below then skips
                    // it.
                    default:
                        currentButton = null;
                        break;
                }

                string buttonText = currentButton?.Text;
                if (string.IsNullOrEmpty(buttonText) == false)
                {
                    if(buttonText.Contains(" "))
                        currentButton.SetSingleLine(false);
                    else
                        currentButton.SetSingleLine(true);
                }
            }
        }

        private void AlertDialog_ButtonClicked_1(object sender, DialogClickEventArgs e)
        {
            CallHandler();
        }

        /// <summary>
        /// In the two-button layout the negative slot holds the second text, hence code 2.
        /// </summary>
        private void AlertDialog_ButtonClicked_2(object sender, DialogClickEventArgs e)
        {
            CallHandlerNeutral();
        }

        private void AlertDialog_ButtonClicked_3(object sender, DialogClickEventArgs e)
        {
            CallHandler();
        }

        /// <summary>
        /// In the three-button layout the negative slot holds the third text, hence code 3.
        /// </summary>
        private void AlertDialog_ButtonClicked_4(object sender, DialogClickEventArgs e)
        {
            CallHandlerDismiss();
        }

        private void AlertDialog_ButtonClicked_5(object sender, DialogClickEventArgs e)
        {
            CallHandlerNeutral();
        }
    }
}
