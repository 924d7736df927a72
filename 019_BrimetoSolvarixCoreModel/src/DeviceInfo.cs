/*
 * Collects identity strings, capability flags, subscriptions and per-class detail objects for one
 * device, and writes them out as diagnostic lines. The constructor resolves the diagnostics
 * service from DependencyManager, so that service must be available before any instance is
 * created. Callers fill the settable properties and change the GNSS, TS and Subscriptions objects
 * in place through their getter-only properties. Then they call Diagnostics, which picks the GNSS
 * or total-station channel from DeviceClass.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public class DeviceInfo
    {
        /// <summary>
        /// Obtained once in the constructor and used by every Diagnostics call; readonly, so it
        /// cannot be replaced afterwards.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics diagnostics;
        public DeviceInfo()
        {
            this.diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }

        /// <summary>
        /// Selects the branch in Diagnostics; any value other than gnss or totalstation falls
        /// through to the single "device unknown" line.
        /// </summary>
        private DeviceClass deviceClass;
        public DeviceClass DeviceClass
        {
            get { return deviceClass; }
            set { deviceClass = value; }
        }

        /// <summary>
        /// Capability flags all default to false until a caller sets them. Diagnostics prints only
        /// LaserPointer, EDM, Robotic and GuideLight, and only in the totalstation branch;
        /// SpecialSearch, ATR and T5600WeakSignal are never printed.
        /// </summary>
        private bool supportsEDM = false;
        public bool SupportsEDM
        {
            get { return supportsEDM; }
            set { supportsEDM = value; }
        }

        private bool supportsRobotic = false;
        public bool SupportsRobotic
        {
            get { return supportsRobotic; }
            set { supportsRobotic = value; }
        }

        private bool supportsGuideLight = false;
        public bool SupportsGuideLight
        {
            get { return supportsGuideLight; }
            set { supportsGuideLight = value; }
        }

        private bool supportsLaserPointer = false;
        public bool SupportsLaserPointer
        {
            get { return supportsLaserPointer; }
            set { supportsLaserPointer = value; }
        }

        private bool supportsSpecialSearch = false;
        public bool SupportsSpecialSearch
        {
            get { return supportsSpecialSearch; }
            set { supportsSpecialSearch = value; }
        }

        private bool supportsATR = false;
        public bool SupportsATR
        {
            get { return supportsATR; }
            set { supportsATR = value; }
        }

        private bool supportsT5600WeakSignal = false;
        public bool SupportsT5600WeakSignal
        {
            get { return supportsT5600WeakSignal; }
            set { supportsT5600WeakSignal = value; }
        }

        /// <summary>
        /// Identity strings start empty rather than null, so they join into diagnostic lines as
        /// blanks until filled.
        /// </summary>
        private string manufacturer = "";
        public string Manufacturer
        {
            get { return manufacturer; }
            set { manufacturer = value; }
        }

        private string deviceName = "";
        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }

        private string serial = "";
        public string Serial
        {
            get { return serial; }
            set { serial = value; }
        }

        private string firmware = "";
        public string Firmware
        {
            get { return firmware; }
            set { firmware = value; }
        }

        private string expire = "";
        public string Expire
        {
            get { return expire; }
            set { expire = value; }
        }

        private string service = "";
        public string Service
        {
            get { return service; }
            set { service = value; }
        }

        /// <summary>
        /// GNSS and TS are created with the instance and have no setters, so callers edit their
        /// properties in place; both objects exist whatever DeviceClass is.
        /// </summary>
        private GNSSInfo gnss = new GNSSInfo();
        public GNSSInfo GNSS { get { return gnss; } }

        private TSInfo ts = new TSInfo();
        public TSInfo TS { get { return ts; } }

        /// <summary>
        /// A mutable value type with public fields. An item read from the Subscriptions list is a
        /// copy, so changing its fields does not update the list entry; assign the changed copy
        /// back to its index instead.
        /// </summary>
        public struct Subscription
        {
            public Subscription(string name,
                DateTime dateStart,
                DateTime dateEnd)
            {
                Name = name;
                DateStart = dateStart;
                DateEnd = dateEnd;
                // The constructor takes no subscription type, so the field starts as Unknown;
                // callers assign it afterwards.
                GNSSSubscription = TrmGNSSSubscriptionType.Unknown;

            }

            public string Name;
            public TrmGNSSSubscriptionType GNSSSubscription;
            public DateTime DateStart;
            public DateTime DateEnd;

            /// <summary>
            /// Joins the four fields with semicolons, giving
            /// Name;GNSSSubscription;DateStart;DateEnd. The dates use DateTime.ToString, so their
            /// format follows the current culture. The lowercase name does not override
            /// object.ToString, so Diagnostics calls it explicitly.
            /// </summary>
            public string toString()
            {
                string s = Name + ";";
                s = s + GNSSSubscription.ToString() + ";";
                s = s + DateStart.ToString() + ";";
                s = s + DateEnd.ToString();
                return s;
            }
        }

        /// <summary>
        /// The property has no setter, but it returns the live list, so callers add and remove
        /// entries directly; insertion order is the order Diagnostics prints them in.
        /// </summary>
        private List<Subscription> subscriptions = new List<Subscription>();
        public List<Subscription> Subscriptions { get { return subscriptions; } }

        private string calibrationPoleBiasExpired = "";
        /// <summary>
        /// Kept as a raw string, like Expire, and not printed by Diagnostics.
        /// </summary>
        public string CalibrationPoleBiasExpired { get => calibrationPoleBiasExpired; set => calibrationPoleBiasExpired = value; }

        /// <summary>
        /// Writes one line per field to the channel that matches DeviceClass; each line begins with
        /// a space, and the labels are padded so the values line up.
        /// </summary>
        public void Diagnostics()
        {
            switch (deviceClass)
            {
                case DeviceClass.gnss:
                    {
                        diagnostics.GNSSDiagnostics(" DeviceInfo: GNSS");
                        diagnostics.GNSSDiagnostics(" DeviceName:   " + DeviceName);
                        diagnostics.GNSSDiagnostics(" Manufacturer: " + Manufacturer);
                        diagnostics.GNSSDiagnostics(" Firmware:     " + Firmware);
                        diagnostics.GNSSDiagnostics(" AntennaID:    " + GNSS.AntennaID);
                        diagnostics.GNSSDiagnostics(" AntennaType:  " + GNSS.AntennaType.ToString());
                        diagnostics.GNSSDiagnostics(" AntennaName:  " + GNSS.AntennaName);
                        diagnostics.GNSSDiagnostics(" Serial:       " + Serial);
                        diagnostics.GNSSDiagnostics(" Expire:       " + Expire);
                        diagnostics.GNSSDiagnostics(" Service:      " + Service);
                        // Prints one line per subscription; an empty list adds no lines.
                        foreach (Subscription sub in Subscriptions)
                            diagnostics.GNSSDiagnostics(" Subscription: " + sub.toString());
                        break;
                    }
                case DeviceClass.totalstation:
                    {
                        diagnostics.TSDiagnostics(" DeviceInfo: Totalstation");
                        diagnostics.TSDiagnostics(" DeviceName:   " + DeviceName);
                        diagnostics.TSDiagnostics(" Manufacturer: " + Manufacturer);
                        diagnostics.TSDiagnostics(" Firmware:     " + Firmware);
                        diagnostics.TSDiagnostics(" Serial:       " + Serial);
                        diagnostics.TSDiagnostics(" Expire:       " + Expire);
                        diagnostics.TSDiagnostics(" Service:      " + Service);
                        diagnostics.TSDiagnostics(" SupportsLaserPointer: " + SupportsLaserPointer.ToString());
                        diagnostics.TSDiagnostics(" SupportsEDM:          " + SupportsEDM.ToString());
                        diagnostics.TSDiagnostics(" SupportsRobotic:      " + SupportsRobotic.ToString());
                        diagnostics.TSDiagnostics(" SupportsGuideLight:   " + SupportsGuideLight.ToString());
                        foreach (Subscription sub in Subscriptions)
                            diagnostics.TSDiagnostics(" Subscription: " + sub.toString());
                        break;
                    }
                default:
                    {
                        // An unrecognised class logs a single Info-level line on the common
                        // channel and prints no field values.
                        diagnostics.CommonDiagnostics(" DeviceInfo: device unknown", DiagnosticsLevel.Info);
                        break;
                    }
            }
        }
    }
}
