/*
 * Entry page view model holding a text and an integer image id as plain settable properties.
 */
namespace Brimeto.Solvarix.Application.ViewModels.EntryPage
{
    public class EntryPageImageTextViewModel : EntryPageBaseViewModel
    {
        public string Text { get; set; }

        public int ImageId { get; set; }
    }
}
