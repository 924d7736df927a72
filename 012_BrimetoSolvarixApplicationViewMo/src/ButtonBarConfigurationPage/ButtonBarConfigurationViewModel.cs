/*
 * Backs the button bar configuration page. The constructor loads the configurable buttons once and
 * wraps each one, with its position, in a ButtonBarViewModel. Save writes the whole list back
 * through the same factory and then lets each button save its own sub-buttons. Only Ok calls Save;
 * Cancel just closes the page.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Brimeto.Solvarix.Core.Base.ButtonBar;
using Brimeto.Solvarix.Core.Base.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Application.ViewModels.ButtonBarConfigurationPage
{
    /// <summary>
    /// The button bar configuration page: the configurable buttons of the bar, each shown or
    /// hidden, with their sub-buttons. Ok saves the bar and each button's sub-buttons; Cancel
    /// leaves the saved configuration as it was.
    /// </summary>
    public class ButtonBarConfigurationViewModel : NotificationBase
    {
        private readonly IButtonBarFactory buttonBarFactory;
        private readonly INavigationManager navigationManager;

        /// <summary>
        /// The parameterless form takes its services from DependencyManager.
        /// </summary>
        public ButtonBarConfigurationViewModel() : this(DependencyManager.Get<IButtonBarFactory>(), DependencyManager.Get<INavigationManager>())
        {
        }

        public ButtonBarConfigurationViewModel(IButtonBarFactory buttonBarFactory, INavigationManager navigationManager)
        {
            this.buttonBarFactory = buttonBarFactory;
            this.navigationManager = navigationManager;

            // A null result from the factory gives an empty list. The index passed with each
            // button is its position in the loaded list.
            var buttons = buttonBarFactory.LoadConfigurableButtons();
            ButtonBarViewModelList = buttons == null
                ? new ObservableCollection<ButtonBarViewModel>()
                : new ObservableCollection<ButtonBarViewModel>(buttons.Select((button, index) => new ButtonBarViewModel(buttonBarFactory, button, index)));
        }

        public ObservableCollection<ButtonBarViewModel> ButtonBarViewModelList { get; }

        public ICommand OkCommand => new Command(() =>
        {
            Save();
            navigationManager.PopPage();
        });

        public ICommand CancelCommand => new Command(() => navigationManager.PopPage());

        public void Save()
        {
            // The bar is saved in the collection's current order, each entry converted to
            // ButtonConfigurationModel. The sub-buttons are saved only after that.
            buttonBarFactory.SaveConfigurableButtons(null, ButtonBarViewModelList.Select(button => (ButtonConfigurationModel)button).ToList());
            foreach (var button in ButtonBarViewModelList)
            {
                button.SaveChildren();
            }
        }
    }
}
