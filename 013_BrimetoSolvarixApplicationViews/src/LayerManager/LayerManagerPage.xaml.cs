/*
 * Code-behind for a Xamarin.Forms page whose layout comes from its build-time-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Brimeto.Solvarix.Application.Views.LayerManager
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LayerManagerPage : ContentPage
	{
		public LayerManagerPage()
		{
			// Builds the XAML-declared controls; without it the page shows nothing.
			InitializeComponent();
		}
	}
}
