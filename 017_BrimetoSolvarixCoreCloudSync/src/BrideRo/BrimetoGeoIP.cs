/*
 * Looks up the current location from a remote geo IP service and stores it on the shared
 * application model. The constructor resolves its collaborators from the dependency container.
 * QueryLocationAsync gets an access token and sends a bearer-authenticated GET to the configured
 * URI. It then deserializes the JSON body and copies its geoip fields into a GeoIP object, which
 * it assigns to the application manager. Non-OK responses raise an error toast and a debug log
 * entry, while any exception is caught and only logged, so the returned task never faults.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Core.Cloud.Sync.BrideRo
{
    /// <summary>
    /// class represent a sample BrideRo geo ip service
    /// </summary>
    public class BrimetoGeoIP
    {
        // diagnostics
        private readonly IDiagnostics.IDiagnostics diagnostics;

        // service url provider
        private readonly IServiceUrlProvider urlProvider;

        // authentication handler
        private readonly IAuthenticationHandler authenticationHandler;

        /// <summary>
        /// Used only to show the user an error toast when the service answers with a non-OK status.
        /// </summary>
        private readonly INotificationManager notificationManager;

        /// <summary>
        ///   constructor of BrimetoGeoIP
        /// </summary>
        public BrimetoGeoIP()
        {
            // dependency injection - diagnostics
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

            // dependency injection - service url provider
            urlProvider = DependencyManager.Get<IServiceUrlProvider>();

            // dependency injection - authentication handler
            authenticationHandler = DependencyManager.Get<IAuthenticationHandler>();

            // notification manager
            notificationManager = DependencyManager.Get<INotificationManager>();
        }

        /// <summary>
        ///   Call a demo geo ip service to query geo lcoation of the current IP address.
        /// </summary>
        /// <returns><see cref="Task" /> object</returns>
        public async Task QueryLocationAsync()
        {
            // Covers the whole call, so token, network and JSON failures all end in the catch
            // block below.
            try
            { 
            // service URI
            string serviceUrl = urlProvider.GeoIpSystemServiceUri;

            // Get Access token from BrideRo platform to call web service API.
            string accessToken = await authenticationHandler.GetAccessToken();

            // build and prepare the request
            HttpWebRequest serviceRequest = (HttpWebRequest)WebRequest.Create(serviceUrl);
            serviceRequest.Method = "GET";
            // The container is created per request, so any cookies the service sets are not kept
            // for later calls.
            serviceRequest.CookieContainer = new CookieContainer();

            // Pass the service access token as "Authorization" header
            serviceRequest.Headers.Add("Authorization", "Bearer " + accessToken);

            // send the request and await for the response
            var serviceResponse = await serviceRequest.GetResponseAsync() as HttpWebResponse;

            // proceed only if the response is a valid one
            if (serviceResponse != null && serviceResponse.StatusCode == HttpStatusCode.OK)
            {
                await using (Stream serviceResultStream = serviceResponse.GetResponseStream())
                {
                    // Reads the entire body as UTF-8 text first; if the JSON has no geoip object,
                    // the field accesses below throw and the catch block logs it.
                    GeoIPData geoDataResult = JsonConvert.DeserializeObject<GeoIPData>(
                            await new StreamReader(serviceResultStream, Encoding.UTF8).ReadToEndAsync());
                    // Only these six fields are carried over into the model's GeoIP object.
                    GeoIP ipData = new GeoIP()
                    {
                        country_code = geoDataResult.geoip.country_code,
                        country = geoDataResult.geoip.country,
                        city = geoDataResult.geoip.city,
                        region = geoDataResult.geoip.region,
                        latitude = geoDataResult.geoip.latitude,
                        longitude = geoDataResult.geoip.longitude,
                    };
                    // Replaces any earlier value on the model singleton; this happens only after a
                    // 200 OK response with a parsed body.
                    global::Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.GeoIP = ipData;
                }
            }
            else
            {
                // A null response, such as one that is not an HttpWebResponse, ends the method
                // with no toast and no log.
                if (serviceResponse != null)
                {
                    notificationManager.SendSolvarixNotification(serviceResponse.StatusDescription, ToastType.Error);
                    diagnostics.CommonDiagnostics("BrimetoGeoIP", serviceResponse.StatusDescription, DiagnosticsLevel.Debug);
                }
            }
            }
            catch (Exception ex)
            {
                // Message and stack trace are joined with "|"; the exception is swallowed, so the
                // model's GeoIP keeps its previous value.
                diagnostics.CommonDiagnostics("BrimetoGeoIP", ex.Message + "|" + ex.StackTrace, DiagnosticsLevel.Debug);
            }
        }
    }
}
