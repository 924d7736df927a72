/*
 * Looks up the app's service addresses and client credentials from string resources, picking the
 * variant for the deployment environment chosen for each service family. The two environment
 * choices are stored as integers in private shared preferences and read again on every lookup, so
 * a change applies to the next property read. Each address or credential goes through BrimetoValue
 * or SolvarixValue into Value, which tries the environment-specific resource and then the plain
 * one.
 */
using System;
using Android.App;
using Android.Content;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    /// <summary>
    /// The service addresses and client credentials of the app. The chosen deployment
    /// environments are kept in the app's preferences; the addresses and credentials are the app's
    /// string resources of the chosen environment (the name followed by "_" and the environment,
    /// e.g. BrimetoConnectServiceUri_Staging), else the plain name.
    /// </summary>
    public class ServiceUrlProvider : IServiceUrlProvider
    {
        /// <summary>
        /// Name of the preferences file and the two keys holding the environment enums as integers.
        /// </summary>
        private const string PreferencesName = "ServiceUrlProvider";
        private const string BrimetoEnvironmentKey = "BrimetoServicesDeploymentEnvironmentType";
        private const string SolvarixEnvironmentKey = "SolvarixServicesDeploymentEnvironmentType";

        private readonly Context _context;
        private readonly ISharedPreferences _preferences;

        public ServiceUrlProvider()
        {
            // The application context is used rather than an activity's, so the provider can be
            // built without a UI and can outlive any single screen.
            _context = global::Android.App.Application.Context;
            _preferences = _context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
        }

        public BrimetoEndpointType BrimetoServicesDeploymentEnvironmentType
        {
            // When nothing has been stored yet, the Production environment is reported.
            get => (BrimetoEndpointType)_preferences.GetInt(BrimetoEnvironmentKey, (int)BrimetoEndpointType.Production);
            // Commit writes synchronously, so a read straight after the set sees the new value.
            set => _preferences.Edit().PutInt(BrimetoEnvironmentKey, (int)value).Commit();
        }

        public EnvironmentType SolvarixServicesDeploymentEnvironmentType
        {
            get => (EnvironmentType)_preferences.GetInt(SolvarixEnvironmentKey, (int)EnvironmentType.PROD);
            set => _preferences.Edit().PutInt(SolvarixEnvironmentKey, (int)value).Commit();
        }

        /// <summary>
        /// A fresh ClientCredentials is built on each read, so it always reflects the current
        /// environment choice.
        /// </summary>
        public ClientCredentials BrimetoConnectClientCredential =>
            new ClientCredentials(BrimetoValue("BrimetoConnectClientId"), BrimetoValue("BrimetoConnectClientSecret"), RedirectUri(BrimetoValue("BrimetoConnectRedirectUri")), BrimetoValue("BrimetoConnectClientName"));

        /// <summary>
        /// The processor credentials carry no redirect URI.
        /// </summary>
        public ClientCredentials SolvarixProcessorClientCredential =>
            new ClientCredentials(SolvarixValue("SolvarixProcessorClientId"), SolvarixValue("SolvarixProcessorClientSecret"), null, SolvarixValue("SolvarixProcessorClientName"));

        public string BrimetoConnectServiceUri => BrimetoValue("BrimetoConnectServiceUri");

        public string BrimetoAuthorityServiceUri => BrimetoValue("BrimetoAuthorityServiceUri");

        public string BrimetoConnectMapsServiceUri => BrimetoValue("BrimetoConnectMapsServiceUri");

        public string UserCoordinateSystemServiceUri => SolvarixValue("UserCoordinateSystemServiceUri");

        public string GeoIpSystemServiceUri => SolvarixValue("GeoIpSystemServiceUri");

        public string MapTileSystemServiceUri => SolvarixValue("MapTileSystemServiceUri");

        public string SolvarixProcessorServiceUri => SolvarixValue("SolvarixProcessorServiceUri");

        public string SolvarixProcessorAuthorityUri => SolvarixValue("SolvarixProcessorAuthorityUri");

        /// <summary>
        /// The enum member's name is the resource suffix, so resource names must match the enum
        /// names exactly.
        /// </summary>
        private string BrimetoValue(string name) => Value(name, BrimetoServicesDeploymentEnvironmentType.ToString());

        private string SolvarixValue(string name) => Value(name, SolvarixServicesDeploymentEnvironmentType.ToString());

        private string Value(string name, string environment)
        {
            var resources = _context.Resources;
            // GetIdentifier returns 0 when no resource has that name, which triggers the fallback
            // to the name without a suffix.
            var id = resources.GetIdentifier(name + "_" + environment, "string", _context.PackageName);
            if (id == 0)
            {
                id = resources.GetIdentifier(name, "string", _context.PackageName);
            }
            // When neither resource exists, the caller gets an empty string rather than an
            // exception.
            return id == 0 ? string.Empty : resources.GetString(id);
        }

        /// <summary>
        /// An empty or missing value gives no redirect URI; any other value must be an absolute
        /// URI, or the Uri constructor throws.
        /// </summary>
        private static Uri RedirectUri(string value) => string.IsNullOrEmpty(value) ? null : new Uri(value, UriKind.Absolute);
    }
}
