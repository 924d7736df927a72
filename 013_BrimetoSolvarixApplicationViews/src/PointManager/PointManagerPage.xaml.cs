using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimeto.Solvarix.Application.Views.PointManager
{
	/// <summary>
	/// Page that allows the user to view, edit and navigate to saved points in the project.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PointManagerPage : ContentPage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PointManagerPage"/> class.
		/// </summary>
		public PointManagerPage() => InitializeComponent();

        /// <summary>
		/// Event handler for the Selection Changed event on the CollectionView.
		/// Scroll CollectionView so that the selected row is in view.
		/// </summary>
		/// <param name="sender">CollectionView</param>
		/// <param name="e">Event arguments.</param>
        private void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing SelectedPoint raises this event with an empty CurrentSelection, so indexing
            // [0] would throw.
            if (!(sender is CollectionView collectionView) || e.CurrentSelection.Count == 0)
            {
                return;
            }

            // SelectedPoint is bound two-way, so this also scrolls to points the view model
            // selects.
            collectionView.ScrollTo(e.CurrentSelection[0]);
        }
    }
}
