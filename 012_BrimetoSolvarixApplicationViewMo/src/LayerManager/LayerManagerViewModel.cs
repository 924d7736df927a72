using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Application.ViewModels.LayerManager
{
    /// <summary>
    /// The layer manager page: the project's layers with their pending visibility and colour.
    /// Ok writes the edited layers to the project and tells the map; Cancel leaves them as they
    /// were.
    /// </summary>
    public class LayerManagerViewModel : NotificationBase
    {
        private readonly INavigationManager navigationManager;
        private readonly ISolvarix solvarix;
        private ObservableCollection<LayerViewModel> layerViewModelList = new ObservableCollection<LayerViewModel>();

        public LayerManagerViewModel() : this(DependencyManager.Get<INavigationManager>(), DependencyManager.Get<ISolvarix>())
        {
        }

        public LayerManagerViewModel(INavigationManager navigationManager, ISolvarix solvarix)
        {
            this.navigationManager = navigationManager;
            this.solvarix = solvarix;
        }

        public ObservableCollection<LayerViewModel> LayerViewModelList
        {
            get => layerViewModelList;
            private set => SetProperty(ref layerViewModelList, value);
        }

        /// <summary>
        /// Each appearance starts again from the project's layers.
        /// </summary>
        public ICommand PageAppearingCommand => new Command(LoadLayers);

        public ICommand PageDisappearingCommand => new Command(() => { });

        public ICommand OkCommand => new Command(() =>
        {
            ApplyChanges();
            navigationManager.PopPage();
        });

        public ICommand CancelCommand => new Command(() => navigationManager.PopPage());

        public void LoadLayers()
        {
            var layers = solvarix?.Store?.LayerModelList;
            LayerViewModelList = layers == null
                ? new ObservableCollection<LayerViewModel>()
                : new ObservableCollection<LayerViewModel>(layers.Select(layer => new LayerViewModel(navigationManager, solvarix, layer)));
        }

        /// <summary>
        /// Writes each edited layer (and the styles of its features) and reports it changed.
        /// </summary>
        public void ApplyChanges()
        {
            var layers = solvarix.Store.LayerModelList;
            foreach (var layerViewModel in LayerViewModelList.Where(l => l.Changed).ToList())
            {
                layerViewModel.UpdateToSource();
                solvarix.SendLayersChangedEvent(LayerChangeSender.layertoolbox, layers.IndexOf(layerViewModel.This));
            }
        }
    }
}
