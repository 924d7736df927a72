/*
 * Lists the project's GIS definitions with the number of live records in each, and opens a record
 * manager for the one the user picks. Each time the page appears it subscribes to
 * GisRecordManagerResult messages and recounts the records. A result that asks for an action ends
 * the subscription, forwards the request as GisDefinitionManagerResult together with the
 * accumulated deletion flag, and closes the page.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Results;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Forms;
using Command = Brimeto.Solvarix.Core.Utils.Mvvm.Command;

namespace Brimeto.Solvarix.Application.ViewModels.GisManager
{
    /// <summary>
    /// The GIS definition list: each definition (table) of the project with the number of its
    /// records. A definition opens its record manager. When the record manager asks to zoom to a
    /// record, the list closes and passes the request on (GisDefinitionManagerResult).
    /// </summary>
    public class GisDefinitionManagerViewModel : NotificationBase
    {
        private readonly ISolvarix _solvarix;
        private readonly INavigationManager _navigationManager;
        private ObservableCollection<GisDefinitionViewModel> _gisDefinitions = new ObservableCollection<GisDefinitionViewModel>();
        /// <summary>
        /// Becomes true once any record manager result reports a deletion, and stays true for this
        /// instance, so the forwarded result covers every deletion made while the list was open.
        /// </summary>
        private bool _gisRecordDeleted;

        public GisDefinitionManagerViewModel() : this(DependencyManager.Get<ISolvarix>(), DependencyManager.Get<INavigationManager>())
        {
        }

        public GisDefinitionManagerViewModel(ISolvarix solvarix, INavigationManager navigationManager)
        {
            _solvarix = solvarix;
            _navigationManager = navigationManager;
        }

        public ObservableCollection<GisDefinitionViewModel> GisDefinitions
        {
            get => _gisDefinitions;
            private set => SetProperty(ref _gisDefinitions, value);
        }

        public ICommand PageAppearingCommand => new Command(() =>
        {
            // Unsubscribing first prevents a second registration each time the page reappears,
            // which would run the handler twice per message.
            MessagingCenter.Unsubscribe<GisRecordManagerViewModel, GisRecordManagerResult>(this, nameof(GisRecordManagerResult));
            MessagingCenter.Subscribe<GisRecordManagerViewModel, GisRecordManagerResult>(this, nameof(GisRecordManagerResult), HandleGisRecordManagerResult);
            // The records are recounted on every appearance, so deletions made in the record
            // manager show up when the user returns.
            RefreshGisDefinitions();
        });

        /// <summary>
        /// The subscription stays while the record manager is open on top of this page.
        /// </summary>
        public ICommand PageDisappearingCommand => new Command(() => { });

        public ICommand SelectedGisDefinitionCommand => new Command(o =>
        {
            if (o is GisDefinitionViewModel gisDefinitionViewModel)
            {
                // The definition's Name is the key that records match through TableName; Label is
                // passed along for display.
                _navigationManager.ShowGisRecordManagerPage(gisDefinitionViewModel.Name, gisDefinitionViewModel.Label);
            }
        });

        /// <summary>
        /// Counts the records of each definition that are not deleted.
        /// </summary>
        public void RefreshGisDefinitions()
        {
            // The container's record list may be null, in which case every definition shows zero
            // records.
            var records = _solvarix.Store.ProjectDataContainer.GisDataModelList;
            GisDefinitions = new ObservableCollection<GisDefinitionViewModel>(_solvarix.Store.GisDefinitionModelList.Select(definition =>
                new GisDefinitionViewModel(definition)
                {
                    RecordCount = records == null ? 0 : records.Count(record => string.Equals(record.TableName, definition.Name) && !GISstatusHelper.IsDeleted(record.SolvarixDeleted))
                }));
        }

        private void HandleGisRecordManagerResult(GisRecordManagerViewModel sender, GisRecordManagerResult gisRecordManagerResult)
        {
            if (gisRecordManagerResult == null)
            {
                return;
            }

            // The deletion flag is gathered even from results that take no action, so a later zoom
            // request still reports it.
            _gisRecordDeleted |= gisRecordManagerResult.DeletedGisRecord;

            // A result with no action leaves the user on this list.
            if (gisRecordManagerResult.GisRecordManagerAction == GisRecordManagerAction.None)
            {
                return;
            }

            // The subscription ends before the page closes, because PageDisappearing leaves it in
            // place.
            MessagingCenter.Unsubscribe<GisRecordManagerViewModel, GisRecordManagerResult>(this, nameof(GisRecordManagerResult));
            MessagingCenter.Send(this, nameof(GisDefinitionManagerResult), new GisDefinitionManagerResult
            {
                GisRecordManagerResult = gisRecordManagerResult,
                GisRecordDeleted = _gisRecordDeleted
            });
            _navigationManager.PopPage();
        }
    }
}
