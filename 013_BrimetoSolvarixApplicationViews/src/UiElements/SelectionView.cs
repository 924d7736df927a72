/*
 * Turns each tap on a list row into a call of ItemClickCommand with the tapped item and clears the
 * selection, so the list acts as a set of buttons.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Brimeto.Solvarix.Application.Views.UiElements
{
    /// <summary>
    /// A list whose tapped item is handed to ItemClickCommand; the tap leaves no selection behind.
    /// </summary>
    public class SelectionView : ListView
    {
        public static readonly BindableProperty ItemClickCommandProperty =
            BindableProperty.Create(nameof(ItemClickCommand), typeof(ICommand), typeof(SelectionView), null);

        public SelectionView()
        {
            ItemTapped += OnItemTapped;
        }

        public ICommand ItemClickCommand
        {
            get => (ICommand)GetValue(ItemClickCommandProperty);
            set => SetValue(ItemClickCommandProperty, value);
        }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Selection is cleared before the command runs, so no row stays highlighted whatever
            // the command does.
            SelectedItem = null;
            var command = ItemClickCommand;
            // The tapped item is the parameter for both CanExecute and Execute, and nothing runs
            // when CanExecute refuses it.
            if (command != null && command.CanExecute(e.Item))
            {
                command.Execute(e.Item);
            }
        }
    }
}
