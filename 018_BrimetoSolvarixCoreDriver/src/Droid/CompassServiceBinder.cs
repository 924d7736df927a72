/*
 * Binder returned by CompassService.OnBind. It carries the service instance to the connection and
 * holds a bound flag that the connection sets and clears.
 */
using Android.OS;
using Brimeto.Solvarix.Core.Driver.AndroidServices.AndroidCompassService;

namespace Brimeto.Solvarix.Core.Driver.Droid
{
    public class CompassServiceBinder : Binder
    {
        protected CompassService service;
        private bool isBound;

        public CompassService Service
        {
            get { return service; }
        }

        public bool IsBound
        {
            get { return this.isBound; }
            set { this.isBound = value; }
        }

        public CompassServiceBinder(CompassService service)
        {
            this.service = service;
        }
    }
}
