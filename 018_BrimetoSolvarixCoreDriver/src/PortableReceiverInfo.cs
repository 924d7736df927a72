using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using DeviceInfo = Brimeto.Solvarix.Core.Model.DeviceInfo;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// The receiver as identified by the receiver id the driver reports, or, when the receiver
    /// gives none, by the id worked out from its model name (readDeviceDetails).
    /// </summary>
    public static class PortableReceiverInfo
    {
        // The receiver ids the driver knows, with the model name each stands for.
        private static readonly Dictionary<int, string> receiverNames = new Dictionary<int, string>
        {
            { 31, "R7" },
            { 50, "R7-GNSS" },
            { 71, "R8-3" },
            { 100, "R10" },
            { 104, "R12i" },
            { 173, "R12" }
        };

        /// <summary>
        /// Names the device after the receiver id when the receiver gave no name of its own; an
        /// unknown id leaves the device as it is.
        /// </summary>
        public static void ForceReceiverType(ref DeviceInfo deviceInfo, int receiverType, IGNSSDriverModel model)
        {
            string name;
            if (!receiverNames.TryGetValue(receiverType, out name))
            {
                return;
            }

            if (string.IsNullOrEmpty(deviceInfo.DeviceName))
            {
                deviceInfo.DeviceName = name;
            }
        }
    }

    /// <summary>
    /// Receiver helpers for devices identified by their model name.
    /// </summary>
    public static class HelpDevice
    {
        /// <summary>
        /// Sets the device up for the receiver id worked out from the model name (0: unknown).
        /// </summary>
        public static void ResetReceiverMask(ref DeviceInfo deviceInfo, byte receiverType, IGNSSDriverModel model)
        {
            PortableReceiverInfo.ForceReceiverType(ref deviceInfo, receiverType, model);
        }
    }
}
