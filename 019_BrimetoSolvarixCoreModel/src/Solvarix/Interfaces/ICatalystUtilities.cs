/*
 * Declares what the app asks of the Catalyst GNSS service: subscription and service state, antenna
 * and hardware checks that return an alert state with explanatory text in out parameters, and
 * checks for license, use and permissions.
 */
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// State of the Catalyst GNSS service, its subscription and antenna.
    /// </summary>
    public interface ICatalystUtilities
    {
        SubscriptionStates SubscriptionState { get; }

        ServiceStates ServiceState { get; }

        HardwareAlertStates IsAntennaConnected(out string catalystInfo, out string modeInfo, bool checkSerial);

        HardwareAlertStates IsHardwareCompatible(out string catalystInfo);

        bool HasWarningsOrErrors(bool isCatalystDA2);

        bool IsCatalystAlreadyInUse();

        bool IsCatalystLicenseExpired();

        bool CheckRequestCatalystPermissions();
    }
}
