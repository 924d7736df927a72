/*
 * Binds a GisRecordManagerViewModel built from the given input and, while the page is visible,
 * listens for "DeleteRecordPrompt" messages from that view model type. Each message carries an
 * ActionAlertModel that is shown on the main thread as a confirm alert or an action sheet. The
 * action paired with the chosen choice is then invoked.
 */
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.Application.ViewModels.GisManager;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Input;


namespace Brimeto.Solvarix.Application.Views.GisManager
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GisRecordManagerPage
    {
        /// <summary>
        /// Leaves BindingContext unset, so no view model is bound unless something else sets one.
        /// </summary>
        public GisRecordManagerPage()
        {
            InitializeComponent();
        }

        public GisRecordManagerPage(GisManagerInput gisManagerInput)
        {
            InitializeComponent();
            BindingContext = new GisRecordManagerViewModel(gisManagerInput);
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            MessagingCenter.Subscribe<GisRecordManagerViewModel, ActionAlertModel>(this, "DeleteRecordPrompt", async (sender, value) =>
            {
                await ShowAlertDialog(value);
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Pairs with the subscription in OnAppearing, so prompts are handled only while the
            // page is shown.
            MessagingCenter.Unsubscribe<GisRecordManagerViewModel, ActionAlertModel>(this, "DeleteRecordPrompt");
        }

        private async Task ShowAlertDialog(ActionAlertModel actionAlertModel)
        {
            // Exactly one choice gives a two-button alert where true means that choice was
            // pressed; any other count, including zero, uses an action sheet.
            if (actionAlertModel.ChoicesText.Count == 1)
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    bool answer = await DisplayAlert(actionAlertModel.Title, actionAlertModel.Message, actionAlertModel.ChoicesText[0], actionAlertModel.Cancel);

                    if (answer)
                    {
                        actionAlertModel.ChoicesActions[0]?.Invoke();
                    }
                });                
            }
            else
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    string action = await DisplayActionSheet(actionAlertModel.Message, actionAlertModel.Cancel, null, actionAlertModel.ChoicesText.ToArray());

                    if (string.Equals(action, actionAlertModel.Cancel))
                    {
                        return;
                    }

                    // Actions are matched by position, so ChoicesActions must line up with
                    // ChoicesText; duplicate texts resolve to the first match.
                    int actionIndex = actionAlertModel.ChoicesText.IndexOf(action);
                    // A null or unknown result gives -1 and is ignored.
                    if (actionIndex < 0)
                    {
                        return;
                    }
                    actionAlertModel.ChoicesActions[actionIndex]?.Invoke();
                });
            }
        }
    }
}
