using System.Security.Cryptography;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    /// <summary>
    ///     Provides static properties and methods to monitor and repair catalyst.
    /// </summary>
    public abstract class CatalystUtilities : ICatalystUtilities
    {
        #region Abstract Members

        /// <summary>
        ///     Gets the subscription state.
        /// </summary>
        /// <value>The subscription state.</value>
        public abstract SubscriptionStates SubscriptionState { get; }

        /// <summary>
        ///     Gets the days until subscription expired.
        /// </summary>
        /// <value>The days until subscription expired.</value>
        public abstract int DaysUntilSubscriptionExpired { get; }

        /// <summary>
        ///     Gets the driver state.
        /// </summary>
        /// <value>The driver state.</value>
        public abstract ServiceStates ServiceState { get; }

        /// <summary>
        ///     Updates the or install.
        /// </summary>
        public abstract void UpdateOrInstall();

        /// <summary>
        ///     Determines whether [is antenna connected] [the specified catalyst info].
        /// </summary>
        /// <param name="catalystInfo">The catalyst info.</param>
        /// <param name="modeInfo">The mode info.</param>
        /// <param name="checkSerial">if set to <c>true</c> [check serial].</param>
        /// <returns>HardwareAlertStates.</returns>
        public abstract HardwareAlertStates IsAntennaConnected(out string catalystInfo, out string modeInfo, bool checkSerial);

        /// <summary>
        ///     Determines whether [is hardware compatible] [the specified catalyst info].
        /// </summary>
        /// <param name="catalystInfo">The catalyst info.</param>
        /// <returns>HardwareAlertStates.</returns>
        public abstract HardwareAlertStates IsHardwareCompatible(out string catalystInfo);

        /// <summary>
        ///     Attempts to init a catalyst connection.
        ///     Specialise if there is different logic for Catalyst reconnect.
        /// </summary>
        public virtual void AttemptCatalystConnection()
        {
        }

        /// <summary>
        ///     Determines whether this instance has warnings or errors.
        /// </summary>
        /// <param name="isCatalystDA2">isCatalystDA2.</param>
        /// <returns><c>true</c> if this instance has warnings or errors; otherwise, <c>false</c>.</returns>
        public abstract bool HasWarningsOrErrors(bool isCatalystDA2);

        /// <summary>
        ///     Determines whether this instance has errors.
        /// </summary>
        /// <param name="isCatalystDA2">isCatalystDA2.</param>
        /// <returns><c>true</c> if this instance has errors; otherwise, <c>false</c>.</returns>
        public abstract bool HasErrors(bool isCatalystDA2);

        /// <summary>
        ///     Determines whether [is catalyst already in use].
        /// </summary>
        public abstract bool IsCatalystAlreadyInUse();

        /// <summary>
        ///     Determines whether [is catalyst license expired].
        /// </summary>
        public abstract bool IsCatalystLicenseExpired();


        /// <summary>
        /// Maps the service state reported by the derived class to short status text for display.
        /// </summary>
        public string DriverStateText
        {
            get
            {
                // Only NotInstalled and NeedsUpdating get their own wording; every other state,
                // including states added to the enum later, falls through to the up-to-date text.
                switch (ServiceState)
                {
                    case ServiceStates.NotInstalled:
                        {
                            return "not installed";
                        }
                    case ServiceStates.NeedsUpdating:
                        {
                            return "needs update";
                        }
                    // This branch returns the literal string as written, so it is shown as-is
                    // unless a caller looks it up as a resource key.
                    default:
                        return "CatalystServiceUpTodateText";
                }
            }
        }

        /// <summary>
        ///     Checks the request catalyst permissions.
        /// </summary>
        /// <returns>bool</returns>
        public abstract bool CheckRequestCatalystPermissions();

        #endregion
    }
}
