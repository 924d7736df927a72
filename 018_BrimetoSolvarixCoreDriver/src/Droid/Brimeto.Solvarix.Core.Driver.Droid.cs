using Android.OS;
using Brimeto.EMPOWER.Common.Droid;

namespace Brimeto.Solvarix.Core.Driver.Droid
{
    /// <summary>
    /// Handed out when the location service is bound, giving callers direct access to the service
    /// instance.
    /// </summary>
    public class LocationServiceBinder : Binder
    {
        //
        // Summary:
        //     Location service will be stored at this pointer
        protected LocationService service;

        //
        // Summary:
        //     This property will return LocationService
        public LocationService Service { get { return service; } }
        //
        // Summary:
        //     This property will return the boolean variable that if location service is bound or not
        public bool IsBound { get; set; }

        //
        // Summary:
        //     To initialize the location service
        public LocationServiceBinder(LocationService service)
        {
            // The binder only holds the service it was given; IsBound is never set here and must
            // be kept up to date by whoever binds and unbinds.
            this.service = service;
        }
    }
}
