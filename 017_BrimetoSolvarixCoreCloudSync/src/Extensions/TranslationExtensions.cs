using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    /// <summary>
    /// Text ids of the resources translated by the app's translation manager.
    /// </summary>
    public static class TranslationExtensions
    {
        public static string Translate(this string resourceIdString)
        {
            return DependencyManager.Get<ITranslationManager>().GetTranslationFromId(resourceIdString);
        }
    }
}
