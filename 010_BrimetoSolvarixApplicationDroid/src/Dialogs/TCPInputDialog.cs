/*
 * Collects an address string and a port number and hands them to the action given at construction.
 * SetParameter pre-fills both fields, but only if called before the view is created, because
 * OnCreateView copies _ip and _port into the edits just once. OK parses the port, and only a
 * non-empty address with a positive port invokes the action and closes the dialog.
 */
using System;
using System.Globalization;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class TCPInputDialog : InSphereDialogFragment
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private View _view;
        private Button _button;
        private EditText _ipEdit;
        private EditText _portEdit;
        private readonly Action<string, int> _action;
        /// <summary>
        /// Pre-fill values; an empty string and 0 mean no pre-fill, so a port of 0 is never shown.
        /// </summary>
        private string _ip = "";
        private int _port = 0;

        public TCPInputDialog(Action<string, int> action)
        {
            _action = action;
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = base.OnCreateView(inflater, container, savedInstanceState);
            _view = inflater.Inflate(Resource.Layout.TCPInput, container, false);

            Dialog.SetTitle(GetString(Resource.String.App_LabelInputIP));

            _button = (Button)_view.FindViewById(Resource.Id.Button_Ok);
            _ipEdit = (EditText)_view.FindViewById(Resource.Id.ip);
            _portEdit = (EditText)_view.FindViewById(Resource.Id.port);

            _button.Click += OkClick;

            try
            {
                if (!string.IsNullOrEmpty(_ip))
                {
                    _ipEdit.Text = _ip;
                }

                if (_port != 0)
                {
                    _portEdit.Text = _port.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception exception)
            {
                _diagnostics.CommonDiagnostics(exception);
            }

            return _view;
        }

        /// <summary>
        /// Looks the labels up in _view, so it relies on OnCreateView having run; a failure is
        /// logged, not thrown.
        /// </summary>
        public override void ReferenceStrings()
        {
            try
            {
                _view.FindViewById<TextView>(Resource.Id.ip_title).Text = GetString(Resource.String.App_LabelIP);
                _view.FindViewById<TextView>(Resource.Id.port_title).Text = GetString(Resource.String.App_LabelPort);
                ((TextView)_view.FindViewById<Button>(Resource.Id.Button_Ok)).Text = GetString(Resource.String.App_ButtonOk);
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex);
            }
        }

        public void SetParameter(string ip, int port)
        {
            _ip = ip;
            _port = port;
        }

        /// <summary>
        /// int.Parse throws on empty or non-numeric text such as "80a" or on values beyond
        /// int.MaxValue; that is logged and the dialog stays open.
        /// </summary>
        private void OkClick(object sender, EventArgs e)
        {
            string ip = "";
            int port = 0;
            try
            {
                ip = _ipEdit.Text;
                port = int.Parse(_portEdit.Text);
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex);
                return;
            }
            // An empty address or a port of 0 or below keeps the dialog open without calling the
            // action.
            if (!string.IsNullOrEmpty(ip) && port > 0)
            {
                _action?.Invoke(ip, port);
                Dismiss();
            }
        }
    }
}
