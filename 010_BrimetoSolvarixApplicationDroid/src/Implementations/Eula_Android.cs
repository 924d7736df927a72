using System;
using Android.Content;
using Android.Content.PM;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    /// <summary>
    /// The terms count as accepted only while the stored value equals the current version string,
    /// so any change of version name or code shows the screen again.
    /// </summary>
    public class Eula_Android : IEula
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly Core.Utils.Interfaces.INavigationManager _navigationManager;
        private string _eulaVersion;
        private const string _eulaPrefix = "eula_";

        public Eula_Android(IDiagnostics.IDiagnostics diagnostics, Core.Utils.Interfaces.INavigationManager navigationManager)
        {
            _diagnostics = diagnostics;
            _navigationManager = navigationManager;
        }

        private PackageInfo GetPackageInfo()
        {
            var currentActivity = SolvarixApplication.CurrentActivity;

            PackageInfo info = null;
            // PackageInfo is only filled with data, when corresponding flags are passed as second argument.
            // None is also marked as Obsolete. Therefore, a plain 0 is entered.
            // To retrieve also all other data, one has to pass PackageInfoFlags.MetaData as second argument.
            try
            {
                // Flags 0 is enough because only VersionName and VersionCode are read.
                info = currentActivity.PackageManager.GetPackageInfo(currentActivity.PackageName, 0);
            }
            catch(Exception ex)
            {
                // On failure this returns null, and currentAppBuildNr then throws on the member
                // access.
                _diagnostics.CommonDiagnostics(ex);
            }

            return info;
        }

        private string currentAppBuildNr
        {
            get
            {
                var info = GetPackageInfo();
                return _eulaPrefix + info.VersionName + "." + info.VersionCode;
            }
        }

        public string EulaVersion
        {
            get
            {
                // Cached after the first read, so later changes to the stored entry are not seen.
                if (_eulaVersion != null)
                    return _eulaVersion;

                string key;
                string value = null;
                var result = ConfigurationKeyEnum.startup;

                key = result.ToString();
                config.FindEntry(key, ref value);

                // Null when no entry exists, which makes EulaScreenRequired true.
                _eulaVersion = value;

                return _eulaVersion;
            }

            set
            {
                // The cache takes the current build string, not the assigned value, while the
                // store gets the assigned value; the two agree only when the caller assigns the
                // current build string.
                _eulaVersion = currentAppBuildNr;

                ConfigurationKeyEnum result;
                result = ConfigurationKeyEnum.startup;
                config.UpdateEntry(result.ToString(), value);
            }
        }

        public bool EulaScreenRequired
        {
            get
            {
                // Ordinal comparison; a null stored value never equals the built string.
                return !string.Equals(currentAppBuildNr, this.EulaVersion);
            }
        }

        /// <summary>
        /// Shows the agreement with accept and decline. Accepting stores the current version, so
        /// the screen is not asked for again until the next version, and then runs onCompleted;
        /// declining leaves it unaccepted.
        /// </summary>
        public void ShowEulaScreen(Action onCompleted)
        {
            var context = global::Android.App.Application.Context;
            _navigationManager.ShowChoiceAlert(context.GetString(Resource.String.Eula), context.GetString(Resource.String.EulaText),
                new System.Collections.Generic.List<string> { context.GetString(Resource.String.EulaAccept), context.GetString(Resource.String.EulaDecline) },
                button =>
                {
                    if (button != 1)
                        return;
                    EulaVersion = currentAppBuildNr;
                    onCompleted?.Invoke();
                });
        }

    }
}
