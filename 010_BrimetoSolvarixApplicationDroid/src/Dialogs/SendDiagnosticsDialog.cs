/*
 * Shows a non-cancelable dialog with a comment field and send and cancel buttons, then reports the
 * user's choice to a callback supplied by the caller and closes itself. The diagnostics type picks
 * the title and, for Data, adds a prefix to the comment. Send passes 1, M_KeyInDiag and the
 * comment; cancel passes 0, M_KeyInDiag and null. Without a callback, as with the parameterless
 * constructor, both buttons only close the dialog. Leaving the screen also closes it, without
 * calling the callback.
 */
using System;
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
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid.Dialogs;

public class SendDiagnosticsDialog : InSphereDialogFragment
{
    private const string LogIdentifier = "SendDiagnosticsDialog ";
    private readonly IDiagnostics.IDiagnostics _diagDlg;
    private View _layout;
    private readonly Action<int, ChoiceAlertID, object> _choiceCallback;
    private readonly DiagnosticsType _diagnosticsType;

    /// <summary>
    /// Used when no caller supplies a callback; the dialog then shows the App title and its buttons
    /// only dismiss it.
    /// </summary>
    public SendDiagnosticsDialog()
    {
        _layout = null;
        _choiceCallback = null;
        _diagDlg = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        _diagnosticsType = DiagnosticsType.App;
    }

    public SendDiagnosticsDialog(Action<int, ChoiceAlertID, object> callback, DiagnosticsType diagnosticsType)
    {
        _choiceCallback = callback;
        _layout = null;
        _diagDlg = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        _diagnosticsType = diagnosticsType;
    }

    public override void ReferenceStrings()
    {
    }

    public override Dialog OnCreateDialog(Bundle savedInstanceState)
    {
        // The key listener gets a reference back to this dialog. If attaching it fails, the error
        // is logged and the dialog is still returned without the listener.
        var dialog = base.OnCreateDialog(savedInstanceState);
        try
        {
            OurOnKeyListener OurKeyListener = new();
            OurKeyListener.OurBoss = this;

            dialog.SetOnKeyListener(OurKeyListener);
        }
        catch (Exception ex)
        {
            _diagDlg.CommonDiagnostics(
                $"{LogIdentifier}OnCreateDialog,{ex.Message}", ex.StackTrace, DiagnosticsLevel.Exception);
        }

        return dialog;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        base.OnCreateView(inflater, container, savedInstanceState);

        // Types not listed here keep whatever title the base dialog has.
        switch (_diagnosticsType)
        {
            case DiagnosticsType.App:
                Dialog.SetTitle(Resources.GetString(Resource.String.label_send_diag_title));
                break;
            case DiagnosticsType.Data:
                Dialog.SetTitle(Resources.GetString(Resource.String.label_send_diag_data_title));
                break;
            case DiagnosticsType.Dsp:
            case DiagnosticsType.Gnss:
                Dialog.SetTitle(Resources.GetString(Resource.String.label_send_diag_logs_title));
                break;
        }

        // Back presses and touches outside do not close the dialog, so it ends only through the
        // buttons or OnPause.
        Cancelable = false;
        _layout = inflater.Inflate(Resource.Layout.dialog_sendlog, container, false);
        // A missing layout or button stops the view from being built with an
        // ArgumentNullException, rather than failing later on a click handler that was never
        // attached.
        if (_layout is null)
        {
            throw new ArgumentNullException();
        }

        var button = _layout.FindViewById<SolvarixButton>(Resource.Id.btnSendLog);
        if (button is null)
        {
            throw new ArgumentNullException();
        }

        button.ButtonFunction = M_buttonbarfunc.DYNAMIC_1;
        button.Click += OnSend_Click;

        var button2 = _layout.FindViewById<SolvarixButton>(Resource.Id.btnCancelLog);
        if (button2 is null)
        {
            throw new ArgumentNullException();
        }

        button2.ButtonFunction = M_buttonbarfunc.DYNAMIC_2;
        button2.Click += OnCancel_Click;

        return _layout;
    }

    public override void OnPause()
    {
        // Dismissing here means the dialog never outlives a pause, and no callback is called on
        // this path.
        Dismiss();
        base.OnPause();
    }

    private void OnSend_Click(object sender, EventArgs e)
    {
        if (_choiceCallback is null)
        {
            Dismiss();
            return;
        }

        // Failures while reading the comment or inside the callback are logged, and the dialog is
        // dismissed either way.
        try
        {
            string message = ((TextView) _layout.FindViewById<EditText>(Resource.Id.edtComment)).Text;

            // For example, a comment of "abc" becomes "Application version changed! abc".
            if (_diagnosticsType == DiagnosticsType.Data)
            {
                message = $"Application version changed! {message}";
            }

            _choiceCallback(1, ChoiceAlertID.M_KeyInDiag, message);
        }
        catch (Exception ex)
        {
            _diagDlg.CommonDiagnostics(
                $"{LogIdentifier}Button_Click, {ex.Message}", ex.StackTrace, DiagnosticsLevel.Exception);
        }

        Dismiss();
    }

    private void OnCancel_Click(object sender, EventArgs e)
    {
        if (_choiceCallback is null)
        {
            Dismiss();
            return;
        }

        // Cancel reports 0 with no message.
        _choiceCallback(0, ChoiceAlertID.M_KeyInDiag, null);
        Dismiss();
    }
}
