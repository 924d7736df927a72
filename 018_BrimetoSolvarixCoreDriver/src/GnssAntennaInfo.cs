/*
 * Turns a receiver model number into an antenna record on the caller's DeviceInfo: display name,
 * numeric type, two-letter ID and bottom-of-mount offset in metres. A single switch picks the
 * entry, and for a few models it also sets the manufacturer. For four model numbers, an external
 * antenna selected on the GNSS unit can then replace the internal entry. Only after that is the
 * offset copied to the driver model and two diagnostic lines written. State comes from the
 * application-wide Model.Instance, and the record is written through the ref parameter.
 */
using System;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Driver
{
    // looks up the antenna details for a receiver model number
    internal class GnssAntennaInfo
    {
        /// <summary>
        /// Fills antenna name, type code, ID and mount offset from the receiver model number, then
        /// copies the offset to the driver model and logs the result. Unlisted numbers fall back to
        /// the "Brimeto Internal" entry.
        /// </summary>
        public static void SetAntennaInfo(ref DeviceInfo deviceInfo, int receiverType, IGNSSDriverModel driverModel)
        {
            // Model.Instance and its ApplicationManager must be set up before this call. The same
            // solvarix object supplies manufacturer names and the external-antenna selection.
            ISolvarix solvarix = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix;

            // Each case calls SetAntenna once, and several model numbers share one entry. For
            // example, 26, 31, 37 and 109 all give type 86, ID "GZ" and offset 0.05326, while 100
            // gives type 146, ID "I9" and offset 0.1991.
            switch (receiverType)
            {
                case 26:
                case 31:
                case 37:
                case 109:
                    SetAntenna(ref deviceInfo, "Zephyr Geodetic", 86, "GZ", 0.05326);
                    break;
                case 30:
                case 50:
                case 62:
                case 69:
                case 75:
                case 110:
                case 111:
                case 115:
                    SetAntenna(ref deviceInfo, "Zephyr - Model 2", 184, "KS", 0.0843);
                    break;
                case 27:
                case 35:
                case 36:
                case 64:
                    SetAntenna(ref deviceInfo, "R8/5800/SPS78x Internal", 97, "K4", 0.0649);
                    break;
                case 48:
                    SetAntenna(ref deviceInfo, "R4-2 Internal", 198, "K2", 0.0649);
                    break;
                case 51:
                    SetAntenna(ref deviceInfo, "R6 Internal", 199, "I6", 0.0649);
                    break;
                case 53:
                    SetAntenna(ref deviceInfo, "R6-2 Internal", 253, "I7", 0.0649);
                    break;
                case 32:
                    SetAntenna(ref deviceInfo, "R8/5800/SPS78x", 97, "K4", 0.0649);
                    break;
                case 39:
                case 44:
                    SetAntenna(ref deviceInfo, "R8-2 GNSS/SPS88x", 186, "I5", 0.0649);
                    break;
                case 71:
                case 72:
                    SetAntenna(ref deviceInfo, "R8-3 GNSS/SPS88x Internal", 186, "I5", 0.0649);
                    break;
                case 52:
                    SetAntenna(ref deviceInfo, "R8-4 Internal", 272, "K6", 0.0649);
                    break;
                case 79:
                    SetAntenna(ref deviceInfo, "GeoXR 6000 Internal", 372, "XI", 0.0506);
                    break;
                case 153:
                    SetAntenna(ref deviceInfo, "ProMark 700", 440, "CU", 0.0782);
                    break;
                case 167:
                    SetAntenna(ref deviceInfo, "Brimeto DA1", 566, "KX", 0.0618);
                    break;
                case 101:
                    SetAntenna(ref deviceInfo, "SPS985 Internal", 147, "I3", 0.1444);
                    break;
                case 114:
                    SetAntenna(ref deviceInfo, "R4 Internal", 252, "I4", 0.0649);
                    break;
                case 152:
                    SetAntenna(ref deviceInfo, "R4-3 Internal", 439, "K9", 0.0649);
                    break;
                case 80:
                    SetAntenna(ref deviceInfo, "R6-3 Internal", 381, "K7", 0.0649);
                    break;
                case 151:
                    SetAntenna(ref deviceInfo, "R6-4 Internal", 438, "K8", 0.0649);
                    break;
                case 136:
                    SetAntenna(ref deviceInfo, "R8s Internal", 527, "KD", 0.0649);
                    break;
                case 168:
                    SetAntenna(ref deviceInfo, "Zephyr Geodetic 2", 185, "GS", 0.08546);
                    break;
                case 100:
                    SetAntenna(ref deviceInfo, "R10 Internal", 146, "I9", 0.1991);
                    break;
                case 165:
                    SetAntenna(ref deviceInfo, "R10-2 Internal", 549, "KF", 0.1991);
                    break;
                case 104:
                    SetAntenna(ref deviceInfo, "R12i Internal", 610, "KI", 0.17932);
                    break;
                case 173:
                    SetAntenna(ref deviceInfo, "R12 Internal", 670, "KJ", 0.1991);
                    break;
                case 108:
                    SetAntenna(ref deviceInfo, "Tornado", 267, "FT", 0.0724);
                    break;
                case 118:
                    SetAntenna(ref deviceInfo, "GA810", 317, "M8", 0.0723);
                    break;
                case 305:
                    SetAntenna(ref deviceInfo, "R1/PG200 Internal", 484, "FD", 0.078);
                    break;
                case 310:
                    SetAntenna(ref deviceInfo, "R2 Internal", 516, "I1", 0.112);
                    break;
                case 503:
                    SetAntenna(ref deviceInfo, "R580 Internal", 763, "IQ", 0.0943);
                    break;
                case 504:
                    SetAntenna(ref deviceInfo, "SP30 Internal", 718, "YL", 0.06654);
                    break;
                case 505:
                    SetAntenna(ref deviceInfo, "TDC650 Internal", 719, "YM", 0.06654);
                    break;
                case 510:
                    SetAntenna(ref deviceInfo, "Catalyst DA2", 669, "KW", 0.05366);
                    break;
                case 1020:
                    // Model numbers 1020, 1041, 300 and 321 also replace the manufacturer with the
                    // name GNSSManufacturerName returns for this enum member. Most other cases
                    // leave the manufacturer unchanged.
                    deviceInfo.Manufacturer = solvarix.GNSSManufacturerName(gpsmanufacturer.garviRo);
                    SetAntenna(ref deviceInfo, "SP20 Internal", 616, "YD", 0.05504);
                    break;
                case 1021:
                    SetAntenna(ref deviceInfo, "TDC150 Internal", 617, "YE", 0.05504);
                    break;
                case 312:
                    SetAntenna(ref deviceInfo, "EM100", 574, "FE", 0.06);
                    break;
                case 1041:
                    deviceInfo.Manufacturer = solvarix.GNSSManufacturerName(gpsmanufacturer.garviRo);
                    SetAntenna(ref deviceInfo, "Spectra SP60", 557, "CY", 0.0687);
                    break;
                case 1059:
                    // This case writes a fixed literal manufacturer rather than looking one up.
                    deviceInfo.Manufacturer = "Rusnavgeoset";
                    SetAntenna(ref deviceInfo, "S-Max Geo", 582, "CZ", 0.0687);
                    break;
                case 1074:
                    SetAntenna(ref deviceInfo, "Brimeto R4s Internal", 608, "IW", 0.0687);
                    break;
                case 300:
                    deviceInfo.Manufacturer = solvarix.GNSSManufacturerName(gpsmanufacturer.garviRo);
                    SetAntenna(ref deviceInfo, "Spectra SP80", 468, "CV", 0.0846);
                    break;
                case 321:
                    deviceInfo.Manufacturer = solvarix.GNSSManufacturerName(gpsmanufacturer.garviRo);
                    SetAntenna(ref deviceInfo, "Spectra SP85", 662, "YJ", 0.0846);
                    break;
                default:
                    // Any unlisted number, including 0 or a negative one, gets type 272, ID "K6"
                    // and offset 0.0649. These are the same values as case 52, with a different
                    // name.
                    SetAntenna(ref deviceInfo, "Brimeto Internal", 272, "K6", 0.0649);
                    break;
            }

            // The external-antenna override needs a GNSS unit. With none, the entry chosen by the
            // switch stays in place.
            if (solvarix.GNSSUnit != null)
            {
                // Only these four model numbers can take an external antenna. For any other
                // number, a selected external antenna is ignored.
                if (receiverType == 1020 || receiverType == 1021 || receiverType == 505 || receiverType == 504)
                {
                    SetExternalAntennaInfo(ref deviceInfo, solvarix);
                }
            }

            // Copied after the external-antenna check, so the driver model's height offset is the
            // mount offset of the antenna in use.
            driverModel.AntennaHeightOffsetMetres = deviceInfo.GNSS.BottomOfAntennaMount;

            // The diagnostics service is resolved on each call, so it must be registered before
            // antenna info is set.
            Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

            // For example, device name "R10" with model 100 logs "DeviceInfo.GNSS: R10 100".
            string message = "DeviceInfo.GNSS: " + deviceInfo.DeviceName + " " + receiverType.ToString();
            diagnostics.GNSSDiagnostics(message);

            // Logs the final values, so this line shows the external antenna when one replaced the
            // internal entry.
            message = deviceInfo.GNSS.AntennaName + " ID:" + deviceInfo.GNSS.AntennaID + " Type:" + deviceInfo.GNSS.AntennaType.ToString() + " Offset:" + deviceInfo.GNSS.BottomOfAntennaMount.ToString();
            diagnostics.GNSSDiagnostics(message);
        }

        /// <summary>
        /// Reads the unit's selected external antenna. For the four listed values, it overwrites
        /// all four antenna fields with the name from ExternalGNSSAntennaName plus a fixed type, ID
        /// and offset.
        /// </summary>
        private static void SetExternalAntennaInfo(ref DeviceInfo deviceInfo, ISolvarix solvarix)
        {
            TrotterGnssAntenna antenna = solvarix.GNSSUnit.UsedExternalGNSSAntenna;

            switch (antenna)
            {
                case TrotterGnssAntenna.ASH111660:
                    // Two of these entries share offset 0.0754 and the other two share 0.06166;
                    // only the type and ID tell them apart.
                    SetAntenna(ref deviceInfo, solvarix.ExternalGNSSAntennaName(solvarix.GNSSUnit.UsedExternalGNSSAntenna), 386, "CO", 0.0754);
                    break;
                case TrotterGnssAntenna.ASH111661:
                    SetAntenna(ref deviceInfo, solvarix.ExternalGNSSAntennaName(solvarix.GNSSUnit.UsedExternalGNSSAntenna), 387, "CP", 0.0754);
                    break;
                case TrotterGnssAntenna.SPGARover:
                    SetAntenna(ref deviceInfo, solvarix.ExternalGNSSAntennaName(solvarix.GNSSUnit.UsedExternalGNSSAntenna), 592, "YC", 0.06166);
                    break;
                case TrotterGnssAntenna.Zephyr3Rover:
                    SetAntenna(ref deviceInfo, solvarix.ExternalGNSSAntennaName(solvarix.GNSSUnit.UsedExternalGNSSAntenna), 512, "KC", 0.06166);
                    break;
                default:
                    // Any other selection keeps the internal entry from the switch, including its
                    // offset and manufacturer.
                    break;
            }
        }

        /// <summary>
        /// Writes all four fields together, so a later call, such as the external override,
        /// replaces a whole entry and no field from the previous one survives. The ref parameter
        /// passes through from SetAntennaInfo, so the writes land on the caller's DeviceInfo.
        /// </summary>
        private static void SetAntenna(ref DeviceInfo deviceInfo, string name, ushort type, string id, double bottomOfAntennaMount)
        {
            deviceInfo.GNSS.AntennaName = name;
            deviceInfo.GNSS.AntennaType = type;
            deviceInfo.GNSS.AntennaID = id;
            deviceInfo.GNSS.BottomOfAntennaMount = bottomOfAntennaMount;
        }
    }
}
