/*
 * Asks the user for a point number in a non-cancelable dialog and reports the answer through a
 * callback. The text box starts empty with currentnumber as its hint, and the OK button passes
 * either the typed text or that hint to the handler. The caller's id and data are handed back
 * unchanged with the answer.
 */
using System;
using Android.Util;
using Android.App;
using Android.Text;
using Android.Widget;
using Android.Content;
using Android.Views;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class PointNumberAlert
    {
        private readonly Action<string, PointNumberAlertID, Object> _handler; /**< The alert handler. */

        public PointNumberAlert(Context context, string title, string message, Action<string, PointNumberAlertID, Object> handler, string currentnumber, PointNumberAlertID id, Object data)
        {
            _handler = handler;
            var alert = new AlertDialog.Builder(context).Create();




            var view = LayoutInflater.From(context).Inflate(Resource.Layout.dialog_alert_point_name, null);
            EditText inputNamePoint = view.FindViewById<EditText>(Resource.Id.etInputPointNamePoint);
            inputNamePoint.InputType = InputTypes.ClassText;

            inputNamePoint.Text = String.Empty;
            // The hint doubles as the default: pressing OK without typing returns currentnumber.
            // For example, a hint of "12" with an empty box yields "12".
            inputNamePoint.Hint = currentnumber;

            alert.SetTitle(title);
            alert.SetMessage(message);


            alert.SetView(view);

            // With cancel disabled, back and outside taps do nothing, so the OK button is the only
            // way to close the dialog.
            alert.SetCancelable(false);
            alert.SetButton(SolvarixApplication.CurrentActivity.GetString(Resource.String._ok), (sender, eventArgs) =>
                {
                    if (inputNamePoint.Text.Equals(String.Empty))
                        _handler(inputNamePoint.Hint, id, data);
                    else
                        _handler(inputNamePoint.Text, id, data);
                });

            alert.Show();

            ConnectControlHelper.AlertDialogTitleDividerHelper(alert);
        }
    }
}
