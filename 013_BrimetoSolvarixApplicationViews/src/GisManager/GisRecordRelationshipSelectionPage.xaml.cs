/*
 * A Xamarin.Forms page for choosing a GIS record relationship, which loads its compiled XAML and,
 * when given input, binds to a new view model built from it.
 */
using Brimeto.Solvarix.Application.ViewModels.GisManager;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimeto.Solvarix.Application.Views.GisManager
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GisRecordRelationshipSelectionPage : ContentPage
    {
        /// <summary>
        /// Loads only the XAML and leaves BindingContext unset, so the page's bindings have no view
        /// model until one is assigned.
        /// </summary>
        public GisRecordRelationshipSelectionPage()
        {
            InitializeComponent();
        }

        public GisRecordRelationshipSelectionPage(GisRecordRelationshipSelectionInput gisRecordRelationshipSelectionInput)
        {
            InitializeComponent();
            // Each page gets its own view model instance built from the caller's input.
            this.BindingContext = new GisRecordRelationshipSelectionViewModel(gisRecordRelationshipSelectionInput);
        }
    }
}
