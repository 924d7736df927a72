/*
 * Code-behind for an embeddable Xamarin.Forms content view whose controls come from its paired
 * XAML.
 */
using Brimeto.Solvarix.Application.ViewModels.GisManager;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimeto.Solvarix.Application.Views.GisManager {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GisRecordContentView : ContentView {
         public GisRecordContentView() {
            // Creates those XAML-declared controls when the view is constructed.
            InitializeComponent();
         }
    }
}
