/*
 * Prepares the connection parameter list for talking to an Android service and exposes three
 * diagnostic logging switches. The constructor fills in the first Android-service settings
 * parameter with the app's package name and the given context. It then turns all three logging
 * flags off and adds the service parameter to the list if it is absent. Each write-only logging
 * property later forwards its value to the first diagnostic settings parameter under its own key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Brimeto.Ssi.Connection;

namespace Brimeto.Solvarix.Core.Driver
{
    public class AndroidServiceConnectionSettingsProvider : IConnectionSettingsProvider
    {
        public EventHandler<ConnectionSettingsArgs> ConnectionSettingsReady { get; set; }
        public IEnumerable<IConnectionParameter> Parameters { get; private set; }

        public ConnectionParameterType ConnectionParameterType
        {
            get
            {
                return ConnectionParameterType.AndroidService;
            }
        }

        public bool IsRawLoggingEnabled
        {
            set
            {
                var list = Parameters as IList<IConnectionParameter> ??
                                 Parameters.ToList();

                // First() throws InvalidOperationException when no diagnostic settings parameter
                // exists. The lookup is repeated on every assignment, and the other two setters do
                // the same with a different key.
                var setting = list.OfType<IConnectionParameterDiagnosticSettings>().First();

                setting.Set("Catalyst.BasicConfigurationParameter.IsRawLoggingEnabled", value);
            }
        }

        public bool IsP32LoggingEnabled
        {
            set
            {
                var list = Parameters as IList<IConnectionParameter> ??
                                 Parameters.ToList();

                var setting = list.OfType<IConnectionParameterDiagnosticSettings>().First();

                setting.Set("Catalyst.BasicConfigurationParameter.IsP32LoggingEnabled", value);
            }
        }

        public bool IsRtkRtxLoggingEnabled
        {
            set
            {
                var list = Parameters as IList<IConnectionParameter> ??
                                     Parameters.ToList();

                var setting = list.OfType<IConnectionParameterDiagnosticSettings>().First();

                setting.Set("Catalyst.BasicConfigurationParameter.IsRtkRtxLoggingEnabled", value);
            }
        }
            

        public AndroidServiceConnectionSettingsProvider(Context context, IEnumerable<IConnectionParameter> supportedParameters)
        {
            Parameters = supportedParameters;

            // If the supplied sequence is already an IList it is used directly, so the later Add
            // changes Parameters itself; otherwise ToList builds a separate list that the Add
            // writes to.
            var list = Parameters as IList<IConnectionParameter> ??
                                         Parameters.ToList();

            IConnectionParameterAndroidServiceSettings androidServiceParameter =
                 list.OfType<IConnectionParameterAndroidServiceSettings>().First();

            // The package name is read from Application.Context, not from the context argument,
            // which is only stored on the parameter.
            androidServiceParameter.PackageName = Android.App.Application.Context.PackageName;
            androidServiceParameter.Context = context;

            var diagSetting =
                 list.OfType<IConnectionParameterDiagnosticSettings>().First();

            // Turn off logging your diagnose purpose.
            try
            {
                // Any exception from these three calls is caught and ignored so construction
                // continues; if the first call throws, the remaining ones are not run.
                diagSetting.Set("Catalyst.BasicConfigurationParameter.IsP32LoggingEnabled", false);
                diagSetting.Set("Catalyst.BasicConfigurationParameter.IsRawLoggingEnabled", false);
                diagSetting.Set("Catalyst.BasicConfigurationParameter.IsRtkRtxLoggingEnabled", false);
            }
            catch (Exception)
            {
            }

            // The service parameter is added only when it is not already in the list.
            if (!list.Contains(androidServiceParameter))
                list.Add(androidServiceParameter);
        }

        public void UpdateConnectionSettings()
        {
        }
    }
}
