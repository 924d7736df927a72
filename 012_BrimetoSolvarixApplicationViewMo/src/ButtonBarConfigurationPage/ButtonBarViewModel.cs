/*
 * Wraps a button configuration model for the button bar settings page. Visibility is stored in the
 * model's Postition field, where -1 means hidden. Showing a button writes back the index it was
 * built with. Child buttons are loaded from the factory on first read of ChildElements, using this
 * model's MButtonBarFunction, and each is wrapped with its list order as its index. SaveChildren
 * turns the children back into models and hands them to the factory under the same function.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Brimeto.Solvarix.Core.Base.ButtonBar;
using Brimeto.Solvarix.Core.Base.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Application.ViewModels.ButtonBarConfigurationPage
{
    public class ButtonBarViewModel : NotificationBase<ButtonConfigurationModel>
    {
        private readonly IButtonBarFactory buttonBarFactory;
        private ObservableCollection<ButtonBarViewModel> childElements;
        private int positionIndex;

        public ButtonBarViewModel(ButtonConfigurationModel buttonConfigurationModel, int index) : this(DependencyManager.Get<IButtonBarFactory>(), buttonConfigurationModel, index)
        { }

        public ButtonBarViewModel(IButtonBarFactory buttonBarFactory, ButtonConfigurationModel buttonConfigurationModel, int index) : base(buttonConfigurationModel)
        {

            this.buttonBarFactory = buttonBarFactory;
            PositionIndex = index;
        }

        /// <summary>
        /// Any Postition of 0 or more counts as visible. Showing always writes PositionIndex, so a
        /// button built with index 3 and then hidden (-1) returns to 3 when shown again.
        /// </summary>
        public bool Visibility
        {
            get => This.Postition >= 0;
            set
            {
                if (value)
                {
                    This.Postition = PositionIndex;
                }
                else
                {
                    This.Postition = -1;
                }
                RaisePropertyChanged(nameof(Visibility));
            }
        }

        public ObservableCollection<ButtonBarViewModel> ChildElements
        {
            get
            {
                if (childElements == null)
                {
                    var buttonBarConfigs = buttonBarFactory.LoadConfigurableButtons(This.MButtonBarFunction);
                    // On a null result childElements stays null, so every later read asks the
                    // factory again and ChildElementsVisible stays false.
                    if (buttonBarConfigs == null) return null;
                    // Children use the constructor that resolves the factory through
                    // DependencyManager. Their indexes are 0, 1, 2 and so on, in load order.
                    var configurationModelsList = buttonBarConfigs.Select((ButtonConfigurationModel arg1, int arg2) => new ButtonBarViewModel(arg1, arg2)).ToList();
                    childElements = new ObservableCollection<ButtonBarViewModel>(configurationModelsList);
                }

                return childElements;
            }
        }

        public bool ChildElementsVisible => ChildElements != null;

        /// <summary>
        /// Each read of this property creates a new Command.
        /// </summary>
        public ICommand ToggleVisibilityCommand => new Command(ToggleVisibility);

        void ToggleVisibility() => Visibility = !Visibility;
 
        int PositionIndex
        {
            get => positionIndex;
            set { positionIndex = value; }
        }

        public string Text => This.Text;

        public string Image => This.Image + ".png";

        public void SaveChildren()
        {
            // Reading ChildElements here loads the children from the factory if they were never
            // read.
            if (ChildElements == null) return;

            // Each child is cast back to ButtonConfigurationModel. The saved list follows the
            // collection's current order.
            var buttonBarConfigs = ChildElements.Select(arg1 => (ButtonConfigurationModel)arg1).ToList();
            buttonBarFactory.SaveConfigurableButtons(This.MButtonBarFunction, buttonBarConfigs);
        }
    }
}
