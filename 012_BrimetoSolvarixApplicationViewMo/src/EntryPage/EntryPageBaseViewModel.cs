/*
 * Abstract base for entry page view models, deriving from NotificationBase and constructible only
 * by subclasses.
 */
using Brimeto.Solvarix.Core.Utils.Mvvm;

namespace Brimeto.Solvarix.Application.ViewModels.EntryPage
{
    public abstract class EntryPageBaseViewModel : NotificationBase
    {
        protected EntryPageBaseViewModel() { }
    }
}
