/*
 * Android dialog fragment where the user picks a correction radio, channel and stream, with all
 * state held in one view model. OnCreateView inflates the layout, binds the views, applies the
 * title and subscribes to the view model's PropertyChanged. OnStart then refreshes the view model
 * off the UI thread. Each list or selection change it reports rebuilds a spinner adapter or moves
 * a spinner, and user picks in a spinner are written back to the view model.
 * SetCurrentRadioCorrectionSettings must run before the view is created, because the title is only
 * applied in OnCreateView.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Xamarin.Essentials;
using radiotype = Brimeto.Solvarix.Core.Model.TypesAndEnums.radiotype;
using streamtype = Brimeto.Solvarix.Core.Model.TypesAndEnums.streamtype;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class GnssBaseCorrectionsDialog : InSphereDialogFragment
    {
        View _view;
        [InjectView(Resource.Id.SpinnerRadios)] Spinner radioSpinner;
        [InjectView(Resource.Id.TextViewMessage)] TextView messageText;
        [InjectView(Resource.Id.SpinnerChannels)] Spinner channelSpinner;
        [InjectView(Resource.Id.SpinnerStreams)] Spinner streamSpinner;
        /// <summary>
        /// Created once in the constructor and shared by every handler, so spinner positions always
        /// refer to this instance's lists.
        /// </summary>
        private readonly GnssBaseCorrectionViewModel _viewModel;
        private string _title;

        public GnssBaseCorrectionsDialog()
        {
            _viewModel = new GnssBaseCorrectionViewModel();
            // Default title, which SetCurrentRadioCorrectionSettings may replace with the rover
            // variant before OnCreateView applies it.
            _title = SolvarixApplication.CurrentActivity.GetString(Resource.String.GnssCorrections);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _view = inflater.Inflate(Resource.Layout.GnssBaseCorrectionsDialog, container, false);
            Cheeseknife.Inject(this, _view);
            Dialog.SetTitle(_title);
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
            // Channel spinner and message start hidden and become visible only once a selected
            // radio whose RadioType is not Internal is reported or picked.
            channelSpinner.Visibility = ViewStates.Gone;
            messageText.Visibility = ViewStates.Gone;
            return _view;
        }

        public override async void OnStart()
        {
            base.OnStart();
            // RefreshPage runs off the UI thread; its results arrive through PropertyChanged and are
            // applied in _viewModel_PropertyChanged.
            await Task.Run(_viewModel.RefreshPage);
        }

        /// <summary>
        /// Passes the stored radio, channel and stream to the view model, and for a rover (isBase
        /// false) sets the title to the corrections string, " - " and the rover string. A base
        /// keeps the default title.
        /// </summary>
        public void SetCurrentRadioCorrectionSettings(radiotype radioType, int channel, streamtype streamType, bool isBase)
        {
            _viewModel.SetStoredValues(radioType, channel, streamType);
            if (isBase == false)
            {
                if (_title != SolvarixApplication.CurrentActivity.GetString(Resource.String.GnssCorrections) + " - " + SolvarixApplication.CurrentActivity.GetString(Resource.String.Rover))
                    _title = SolvarixApplication.CurrentActivity.GetString(Resource.String.GnssCorrections) + " - " + SolvarixApplication.CurrentActivity.GetString(Resource.String.Rover);
            }
        }

        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
             // RefreshPage runs on a background thread, so changes can arrive off the UI thread
             // and spinner updates must be posted to the main thread. The returned task is not
             // awaited, so the handler returns before the update runs.
             MainThread.InvokeOnMainThreadAsync(() =>
           {
               switch (e.PropertyName)
               {
                   case "AvailableRadioViewModelList":
                       {
                           // Replacing the adapter resets the spinner's items; the matching
                           // Selected* notification then positions it.
                           radioSpinner.Adapter = new ListToStringAdapter<RadioViewModel>(Context, _viewModel.AvailableRadioViewModelList);
                       }
                       break;
                   case "SelectedRadioViewModel":
                       {
                           SetSelection(radioSpinner, _viewModel.AvailableRadioViewModelList, _viewModel.SelectedRadioViewModel);
                           // Only non-Internal radios show the channel spinner and message.
                           if (_viewModel?.SelectedRadioViewModel is not null)
                               ToggleRadioPropertiesVisibility(_viewModel.SelectedRadioViewModel.RadioType != radiotype.Internal);
                       }
                       break;
                   case "AvailableChannelViewModelList":
                       {
                           channelSpinner.Adapter = new ListToStringAdapter<ChannelViewModel>(Context, _viewModel.AvailableChannelViewModelList);
                       }
                       break;
                   case "SelectedChannelViewModel":
                       {
                           SetSelection(channelSpinner, _viewModel.AvailableChannelViewModelList, _viewModel.SelectedChannelViewModel);
                       }
                       break;
                   case "AvailableStreamViewModelList":
                       {
                           streamSpinner.Adapter = new ListToStringAdapter<StreamViewModel>(Context, _viewModel.AvailableStreamViewModelList);
                       }
                       break;
                   case "SelectedStreamViewModel":
                       {
                           SetSelection(streamSpinner, _viewModel.AvailableStreamViewModelList, _viewModel.SelectedStreamViewModel);
                       }
                       break;
               } 
           });
        }

        /// <summary>
        /// Finds the selected item's index by Equals and moves the spinner there. For example, with
        /// list [A, B, C] and C selected the index is 2, while an item not in the list gives -1 and
        /// falls back to 0. For all three spinners the null check is on the selected radio, so
        /// while no radio is selected every spinner goes to position 0.
        /// </summary>
        private void SetSelection<TItem>(Spinner spinner, System.Collections.Generic.List<TItem> viewModelList, TItem selectedViewModel)
        {
            var itemPosition = 0; //default set to 0.

            if (!Equals(_viewModel.SelectedRadioViewModel, null))
                itemPosition = viewModelList.FindIndex(vm => Equals(vm, selectedViewModel));
            
            if (itemPosition < 0)
                itemPosition = 0;

            // Skips SetSelection when the spinner already shows that position, so a selection the
            // user just made and the view model echoes back does not trigger another change.
            if (itemPosition == spinner.SelectedItemPosition) return;

            spinner.SetSelection(itemPosition);
        }

        private void ToggleRadioPropertiesVisibility(bool visible)
        {
            // Guards calls made before Cheeseknife has bound the views.
            if (channelSpinner is null) return;

            messageText.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            channelSpinner.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        public override void ReferenceStrings()
        { }
        
        [InjectOnItemSelected(Resource.Id.SpinnerRadios)]
        private void OnRadioSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // e.Position indexes the same list the adapter was built from, so positions and items
            // line up. After the assignment, visibility is updated directly instead of waiting for
            // the notification.
            _viewModel.SelectedRadioViewModel = _viewModel.AvailableRadioViewModelList[e.Position];
            if(_viewModel?.SelectedRadioViewModel is not null)
                ToggleRadioPropertiesVisibility(_viewModel.SelectedRadioViewModel.RadioType != radiotype.Internal);
        }

        [InjectOnItemSelected(Resource.Id.SpinnerChannels)]
        private void OnChannelSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            _viewModel.SelectedChannelViewModel = _viewModel.AvailableChannelViewModelList[e.Position];
        }

        [InjectOnItemSelected(Resource.Id.SpinnerStreams)]
        private void OnStreamSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            _viewModel.SelectedStreamViewModel = _viewModel.AvailableStreamViewModelList[e.Position];
        }
        
        [InjectOnClick(Resource.Id.ButtonOk)]
        private void OnOK(object sender, EventArgs e)
        {
            // Runs the view model's command with a null parameter and then closes the dialog;
            // Cancel below does the same with its own command.
            _viewModel.OkCommand.Execute(null);
            Dismiss();
        }

        [InjectOnClick(Resource.Id.ButtonCancel)]
        private void OnCancel(object sender, EventArgs e)
        {
            _viewModel.CancelCommand.Execute(null);
            Dismiss();
        }
    }
}
