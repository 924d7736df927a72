/*
 * Code-behind for a Xamarin.Forms page whose content is declared entirely in its paired XAML
 * markup.
 */
using Brimeto.Solvarix.Application.ViewModels.GisManager;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimeto.Solvarix.Application.Views.GisManager {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GisDefinitionManagerPage : ContentPage {

        public GisDefinitionManagerPage() {
            // Builds the XAML-declared controls; they exist only after this call.
            InitializeComponent();
        }
    }
}
