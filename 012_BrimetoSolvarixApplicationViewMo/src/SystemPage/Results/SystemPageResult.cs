/*
 * Holds two plain settable values, a cleanup flag and an endpoint type, with no validation or
 * behaviour of its own.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.ViewModels.SystemPage.Results
{
    public class SystemPageResult
    {
        private bool isRequiredCleanUp;
        /// <summary>
        /// Stays false until a caller sets it.
        /// </summary>
        public bool RequiresCleanup { get => isRequiredCleanUp; set => isRequiredCleanUp = value; }

        private BrimetoEndpointType brimetoEndpointType;
        public BrimetoEndpointType BrimetoEndpointType { get => brimetoEndpointType; set => brimetoEndpointType = value; }
    }
}
