/*
 * Declares translation lookup by integer or string resource id, with an overload taking a default
 * string, plus language setup from a CultureInfo or an untyped context object.
 */
using System.Globalization;

namespace Brimeto.Solvarix.Core.Utils.Interfaces
{
    public interface ITranslationManager
    {
        CultureInfo CurrentCultureInfo { get; }

        string GetTranslationFromId(int resourceId);

        string GetTranslationFromId(string resourceIdString);

        string GetTranslationFromId(string resourceIdString, string defaultString);

        void SetLanguageConfiguration(CultureInfo cultureInfo = null);

        object SetLanguageConfigurationToApp(object contextObject);
    }
}
