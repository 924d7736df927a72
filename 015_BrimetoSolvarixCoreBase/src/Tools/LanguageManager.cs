using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Tools.Language
{
    /// <summary>
    /// Static access to the translated strings of the running app (engine and driver code has no
    /// ITranslationManager of its own); an id with no translation comes back as the id itself.
    /// </summary>
    public static class LanguageManager
    {
        public static string GetTrText(string id)
        {
            ITranslationManager translationManager;
            try
            {
                translationManager = DependencyManager.Get<ITranslationManager>();
            }
            catch (System.Exception)
            {
                return id;
            }
            return translationManager.GetTranslationFromId(id, id);
        }

        /// <summary>
        /// Two translated labels that both apply, e.g. "Staked / Verified".
        /// </summary>
        public static string GetTrTextPair(string id1, string id2)
        {
            return GetTrText(id1) + " / " + GetTrText(id2);
        }
    }
}
