/*
 * Code-behind for a Xamarin.Forms page whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimeto.Solvarix.Application.Views.ButtonBarConfigurationPage
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ButtonBarConfigurationPage : ContentPage
	{
		public ButtonBarConfigurationPage()
		{
			// Builds the controls declared in XAML, so the page has no content before this runs.
			InitializeComponent();
		}
	}
}
