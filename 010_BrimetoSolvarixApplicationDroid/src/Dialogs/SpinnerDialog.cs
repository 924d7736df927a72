/*
 * Shows a modal list of strings sized from the screen and records the tapped row in _result until
 * a button is pressed. The constructor decides where the choice goes: one fills a generic
 * four-argument callback, the other fills CloudEventArgs whose delegates receive the chosen
 * string. Each button handler fires whichever path is set, passing 0 for OK or 1 for Cancel, then
 * dismisses.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// Lets the user pick one entry from a string list; OK and Cancel both report the highlighted
    /// index, either to a generic callback or to the cloud template handler; only OK starts the
    /// cloud upload handler.
    /// </summary>
    public class SpinnerDialog : InSphereDialogFragment
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private View _view;
        private RecyclerView _recyclerView;
        /// <summary>
        /// Index of the highlighted row; it starts at 0, so pressing OK without tapping reports the
        /// first entry, and both handlers use it to index _spinnerContent.
        /// </summary>
        private int _result = 0;
        private readonly string _title;
        private readonly string _subTitle;
        private readonly Action<int, int, ChoiceAlertID, object> _callback;
        private readonly CloudEventArgs _connectSpectrumArgs;
        private readonly List<string> _spinnerContent;
        private readonly ChoiceAlertID _callerId;
        private readonly object _data;

        public SpinnerDialog()
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }

        /// <summary>
        /// Cloud variant: _callback stays null and the caller id is fixed to ESPIARC, so the
        /// buttons report only through the delegates in args.
        /// </summary>
        public SpinnerDialog(string title, string subTitle, List<string> spinnerContent, CloudEventArgs args) : this()
        {
            _callerId = ChoiceAlertID.ESPIARC;

            _spinnerContent = spinnerContent;
            _subTitle = subTitle;
            _title = title;
            _connectSpectrumArgs = args;
        }

        /// <summary>
        /// Generic variant: _connectSpectrumArgs stays null, so the buttons report only through
        /// action, with data passed back unchanged.
        /// </summary>
        public SpinnerDialog(string title, string subTitle, List<string> spinnerContent, Action<int, int, ChoiceAlertID, object> action, ChoiceAlertID callerId, object data) : this()
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _callback = action;
            _callerId = callerId;
            _spinnerContent = spinnerContent;
            _subTitle = subTitle;
            _title = title;
            _data = data;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var x = base.OnCreateView(inflater, container, savedInstanceState);
            _view = x;

            Dialog.SetTitle(_title);

            // The base view is kept only until this inflation succeeds; if it throws, the error is
            // logged and null is returned instead of a view.
            try
            {
                _view = inflater.Inflate(Resource.Layout.SolvarixSpinnerDialog, container, false);
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e);
                return null;
            }

            // Back press and outside taps cannot close the dialog, so it ends through the Dismiss
            // calls in the button handlers.
            Dialog.SetCancelable(false);
            Dialog.SetCanceledOnTouchOutside(false);

            // Sizing is in pixels: on a 1080 x 2340 screen the dialog becomes 972 x 1404.
            var dialogWindowWidth = (int) (Resources.DisplayMetrics.WidthPixels * 0.9);
            var dialogWindowHeight = (int) (Resources.DisplayMetrics.HeightPixels * .6);
            Dialog.Window.SetLayout(dialogWindowWidth, dialogWindowHeight);
            TextView tmpText = _view.FindViewById<TextView>(Resource.Id.spinnerDialog_subTitle);
            if(tmpText != null)
            {
                tmpText.Text = _subTitle;
            }
            else
            {
                _diagnostics.CommonDiagnostics("ChoiceDialog", "TextView cast nullpointer");
                return _view;
            }

            _recyclerView = _view.FindViewById<RecyclerView>(Resource.Id.spinner_choiceView);
            var layoutManager = new LinearLayoutManager(Context);
            _recyclerView.SetLayoutManager(layoutManager);

            var divider = new DividerItemDecoration(_recyclerView.Context, layoutManager.Orientation);
            _recyclerView.AddItemDecoration(divider);

            var adapter = new SelectionRecyclerViewAdapter<string>(_spinnerContent, 0);
            _recyclerView.SetAdapter(adapter);

            // A tap only stores the position and redraws every row; nothing is reported until a
            // button is pressed.
            adapter.ItemClick += delegate (object sender, int position) {
                _result = position;
                adapter.NotifyDataSetChanged();
            };

            SolvarixButton solvarixButtonOk = _view.FindViewById<SolvarixButton>(Resource.Id.ChoiceDialog_Ok_Btn);
            SolvarixButton solvarixButtonCancel = _view.FindViewById<SolvarixButton>(Resource.Id.ChoiceDialog_Cancel_Btn);

            if (solvarixButtonCancel != null && solvarixButtonOk != null)
            {
                // OK calls the generic callback with 0, gives the chosen string to the template
                // delegate with 0, then passes the stored upload details plus that string to the
                // upload delegate; any null delegate is skipped.
                solvarixButtonOk.Click += delegate {
                    _callback?.Invoke(0, _result, _callerId, _data);
                    _connectSpectrumArgs?.UpdateTemplateCallback?.Invoke(0, _spinnerContent[_result]);
                    if (_connectSpectrumArgs != null)
                    {
                        _connectSpectrumArgs.UploadCallback?.Invoke(_connectSpectrumArgs.ButtonId, _connectSpectrumArgs.ConnectInfo, _connectSpectrumArgs.FileName, _connectSpectrumArgs.Description, _spinnerContent[_result]);
                    }
                    Dismiss();
                };
                // Cancel reports 1 with the current selection and never calls the upload delegate.
                solvarixButtonCancel.Click += delegate {
                    _callback?.Invoke(1, _result, _callerId, _data);
                    _connectSpectrumArgs?.UpdateTemplateCallback?.Invoke(1, _spinnerContent[_result]);
                    Dismiss();
                };
            }

            return _view;
        }

        /// <summary>
        /// Nothing is relabelled here; the title comes from the constructor argument in
        /// OnCreateView.
        /// </summary>
        public override void ReferenceStrings()
        {
        }
    }
}
