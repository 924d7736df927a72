/*
 * WebClient whose requests each get a 20000 ms (20-second) timeout before being handed back to the
 * base client.
 */
using System.Net;

namespace Brimeto.Solvarix.MapView.Droid.Global
{
    class TrustyWebClient : WebClient
    {
        protected override WebRequest GetWebRequest(System.Uri address)
        {
            var request = base.GetWebRequest(address);

            request.Timeout = 20000;
            return request;
        }
    }
}
