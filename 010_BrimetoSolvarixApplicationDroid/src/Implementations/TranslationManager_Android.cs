/*
 * Looks up localized strings from Android resources and applies the app's chosen language.
 * CurrentCultureInfo reads the saved "CurrentLanguage" config entry only when storage write
 * permission is granted, and otherwise uses the device's current culture. SetLanguageConfiguration
 * saves a given culture, or with none given narrows a regional culture to its bare language when
 * the string database has resources for it. It then applies the result through
 * SetLanguageConfigurationToApp. That method turns the culture into a Java locale, makes it the
 * process default, builds a context configured for it and points SolvarixStringDB at the same
 * culture.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Java.Util;
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Resources;
using Brimeto.Solvarix.Tools;
using AndroidApplication = Android.App.Application;
using Application = Android.App.Application;
using AndroidConfiguration = Android.Content.Res.Configuration;
using AConfig = Android.Content.Res.Configuration;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public class TranslationManager_Android : ITranslationManager
    {
        public CultureInfo CurrentCultureInfo
        {
            get
            {
                // Used when the permission is missing or nothing is saved yet.
                CultureInfo result = CultureInfo.CurrentCulture;

                //So far so good, but we need to check file storage permision before reading from Solvarix config file
                if (_permissionHandler.CheckStorageWritePermission().Result)
                {
                    if (config.FindEntry("CurrentLanguage", out string language))
                    {
                        result = new CultureInfo(language);
                    }
                }

                return result;
            }
            private set //Notice that setter is private, it means that this is the unique place to set language. 
                        //If you need in other parts of the application, use SetLanguageConfiguration
            {
                // Only saves the name, for example "de-DE". It takes effect when
                // SetLanguageConfigurationToApp runs.
                config.UpdateEntry("CurrentLanguage", value.Name);
            }
        }

        IPermissionHandler _permissionHandler;

        public TranslationManager_Android()
        {
            // Resolved once here, so IPermissionHandler must be registered with DependencyManager
            // before this is created.
            _permissionHandler = DependencyManager.Get<IPermissionHandler>();
        }

        public string GetTranslationFromId(int resourceId)
        {
            // Prefers the current activity's resources, which carry the locale applied to it, and
            // falls back to the application context.
            return ((Context)SolvarixApplication.CurrentActivity ?? AndroidApplication.Context).Resources.GetString(resourceId);
        }

        public string GetTranslationFromId(string resourceIdString)
        {
            var resources = AndroidApplication.Context;
            // GetIdentifier returns 0 for an unknown name, and then the name itself is returned,
            // so "unknown_key" yields "unknown_key".
            int resId = resources.Resources.GetIdentifier(resourceIdString, "string", resources.PackageName);
            string result = resourceIdString;
            if (resId != 0)
            {
                result = GetTranslationFromId(resId);
            }

            return result;
        }

        public string GetTranslationFromId(string resourceIdString, string defaultString)
        {
            var result = GetTranslationFromId(resourceIdString);

            // The default is used when the lookup gave an empty text or the name unchanged. A
            // resource whose text equals its own name therefore also yields the default.
            if (!string.IsNullOrEmpty(result) && result != resourceIdString)
            {
                return result;
            }
            return defaultString;
        }

        public void SetLanguageConfiguration(CultureInfo cultureInfo = null)
        {
            if (cultureInfo != null)
            {
                CurrentCultureInfo = cultureInfo;
            }
            else if (CurrentCultureInfo != null)
            {
                // Each read of CurrentCultureInfo checks the permission and the config again. For
                // example, "de-DE" gives rootLanguage "de". Names without '-', such as "fr", and
                // names starting with zh or az stay as they are.
                if (CurrentCultureInfo.Name.Contains('-'))
                {
                    var rootLanguage = CurrentCultureInfo.Name.Substring(0, CurrentCultureInfo.Name.IndexOf('-')).Trim();

                    if (!rootLanguage.StartsWith("zh") && !rootLanguage.StartsWith("az"))
                    {
                        // Probes every known culture for a resource set of its own in
                        // SolvarixStringDB. Parent cultures are not tried, so only cultures with
                        // their own strings qualify.
                        var rootCultures = CultureInfo.GetCultures(CultureTypes.AllCultures).ToList();
                        var cultures = rootCultures.Where(ci => !ci.Equals(CultureInfo.InvariantCulture))
                            .Select(ci => new
                            {
                                Culture = ci,
                                ResourceSet = SolvarixStringDB.ResourceManager.GetResourceSet(ci, true, false)
                            })
                            .Where(a => a.ResourceSet != null)
                            .Select(a => a.Culture);

                        foreach (var culture in cultures)
                        {
                            if (culture.Name.Equals(rootLanguage))
                            {
                                // Saving through the setter makes the bare language persist for
                                // later runs.
                                CurrentCultureInfo = culture;
                                break;
                            }
                        }
                    }
                }
            }

            Context context = AndroidApplication.Context;
            // Only the side effects are kept here, namely the default locale and
            // SolvarixStringDB.Culture. The configured context that is returned is not used.
            SetLanguageConfigurationToApp(context);
        }

        /// <summary>
        /// Lets callers that don't use Android types pass a context; anything that isn't a Context
        /// returns null.
        /// </summary>
        public object SetLanguageConfigurationToApp(object contextObject)
        {
            if (contextObject is Context context)
            {
                return SetLanguageConfigurationToApp(context);
            }
            return null;
        }

        /// <summary>
        /// On API 17 and later the locale is carried by the returned context, so callers must use
        /// that context.
        /// </summary>
        public Context SetLanguageConfigurationToApp(Context context)
        {
            Java.Util.Locale locale = new Java.Util.Locale(CurrentCultureInfo.Name);

            if (CurrentCultureInfo.Name.StartsWith("zh"))
            {
                // Takes the text after the first '-'. A bare "zh" has no '-', so IndexOf gives -1,
                // the start is 0 and countryName is "zh", which maps to Chinese. "zh-Hans",
                // "zh-CN" and "zh-SG" also map to Chinese, while "zh-TW" or "zh-Hant" map to
                // Taiwan.
                var countryCode = (CurrentCultureInfo.Name.IndexOf('-') + 1);
                var rest = CurrentCultureInfo.Name.Length - countryCode;
                var countryName = CurrentCultureInfo.Name.Substring(countryCode, rest);
                if (countryName.ToLower().StartsWith("chs") || countryName.ToLower().StartsWith("hans") || countryName.ToLower() == "zh")
                {
                    locale = Locale.Chinese;
                }
                else
                {
                    locale = (countryName.ToLower().StartsWith("cn") || countryName.ToLower().StartsWith("sg")) ? Locale.Chinese : Locale.Taiwan;
                }
            }
            // Changes the default locale of the whole process, not just this context.
            Locale.Default = locale;

            if ((int)Build.VERSION.SdkInt >= 17)//we must to do this to support android 4.2+
            {
                AConfig config = context.Resources.Configuration;
                config.SetLocale(locale);
                context = context.CreateConfigurationContext(config);
            }
            else
            {
                context.Resources.Configuration.Locale = locale;
                context.Resources.UpdateConfiguration(context.Resources.Configuration, context.Resources.DisplayMetrics);
            }
            // Keeps the .NET resource lookups on the same culture as the Android locale.
            SolvarixStringDB.Culture = CurrentCultureInfo;

            return context;
        }
    }
}
