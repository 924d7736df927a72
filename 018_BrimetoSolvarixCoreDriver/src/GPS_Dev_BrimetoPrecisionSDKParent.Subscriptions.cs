/*
 * Reads and writes GNSS receiver settings through the interfaces the connected Sensor exposes:
 * calibration age, subscriptions, the satellite tracking and elevation mask, and the antenna type
 * and height. The calibration helpers share two sentinel values from GetCalibrationHoursLeft,
 * which IsCalibrationExpired and GetCalibrationStatus then read. LoadSubscriptions fills
 * deviceInfo.Subscriptions through the two mapping helpers. SetSatelliteMaskOnMainThread sends
 * SetSatelliteMask's work to the main thread and reads back the satelliteMaskSet field.
 * SetAntennaType hands the device's height configuration to UpdateAntennaHeightConfiguration,
 * which also sets the antennaHeightConfigured flag.
 */
using System;
using System.Linq;
using static Brimeto.Solvarix.Core.Model.DeviceInfo;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces.Gnss.Antenna;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;
using Brimeto.Ssi.Interfaces.Gnss.Subscriptions;
using Brimeto.Ssi.Interfaces.Subscriptions;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Tools.Language;
using Xamarin.Essentials;
using Brimeto.Ssi.Interfaces.Gnss;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// Returns the whole hours until calibration expires, or one of two sentinels: int.MinValue
        /// when no calibration information exists, and -20000 when the age limit is zero. Example:
        /// a limit of 720 h and a last calibration 500 h ago give 220.
        /// </summary>
        private int GetCalibrationHoursLeft()
        {
            var calibrationAgeInformation = GetCalibrationAgeInformation();
            if (calibrationAgeInformation == null)
            {
                return int.MinValue;
            }
            if (calibrationAgeInformation.CalibrationAgeLimit == 0)
            {
                return -20000;
            }
            // LastCalibration is used as UTC here, so the current time is converted to UTC before
            // subtracting.
            var utcNow = DateTime.Now.ToUniversalTime();
            var utcLastCalibration = calibrationAgeInformation.LastCalibration;
            var timeSpan = utcLastCalibration.AddHours(calibrationAgeInformation.CalibrationAgeLimit) - utcNow;
            // The cast truncates toward zero, so 0.9 h left gives 0, and callers then count that
            // as expired.
            return (int)timeSpan.TotalHours;
        }

        /// <summary>
        /// Neither sentinel counts as expired. Missing information and an unlimited validity both
        /// return false.
        /// </summary>
        private bool IsCalibrationExpired()
        {
            int num = GetCalibrationHoursLeft();
            if (num == int.MinValue)
            {
                return false;
            }
            if (num == -20000)
            {
                return false;
            }
            return num <= 0;
        }

        /// <summary>
        /// Builds the display text for the calibration state, or returns an empty string when no
        /// calibration information exists.
        /// </summary>
        private string GetCalibrationStatus()
        {
            string result = string.Empty;
            CalibrationAgeInformation calibrationAge = GetCalibrationAgeInformation();
            if (calibrationAge == null)
            {
                return result;
            }
            int num = GetCalibrationHoursLeft();
            if (num == int.MinValue)
            {
                result = "unknown";
            }
            else if (num == -20000)
            {
                result = LanguageManager.GetTrText("UnlimitedValid");
            }
            else if (num <= 0)
            {
                result = LanguageManager.GetTrText("_gl_Expired");
            }
            else
            {
                result = LanguageManager.GetTrText("ExpiresIn") + ": ";
                // Splits the hours into days and remaining hours. Example: 220 h gives 9 days and
                // 4 hours, shown as "9d 4h". Below 24 h, only the hours are shown.
                int num2 = num / 24;
                int num3 = num - num2 * 24;
                result += ((num2 >= 1) ? (num2 + "d " + num3 + "h") : (num3 + "h"));
            }
            return result;
        }

        /// <summary>
        /// Does nothing unless the driver is running and the sensor's ConnectionState is 0.
        /// </summary>
        private void LoadSubscriptions()
        {
            if (Running)
            {
                if (Sensor == null || Sensor.ConnectionState != 0)
                {
                    return;
                }
                try
                {
                    ISsiSubscriptions ssiSubscriptions = Sensor.GetInterface<ISsiSubscriptions>();
                    diagnostics.GNSSDiagnostics("LoadSubscriptions subscriptionsInterface" + (ssiSubscriptions != null));
                    if (ssiSubscriptions == null)
                    {
                        return;
                    }
                    // Each type has its own try block, so a failure reading one subscription is
                    // logged and the loop goes on with the rest. The outer catch covers errors
                    // from getting the interface and listing the types.
                    foreach (SubscriptionType item in ssiSubscriptions.ListSupportedSubscriptionTypes().ToArray())
                    {
                        try
                        {
                            if (!ssiSubscriptions.HasSubscription(item))
                            {
                                continue;
                            }
                            TrmGNSSSubscriptionType trmGNSSSubscriptionType = ToTrmSubscriptionType(item);
                            string name = GetSubscriptionName(item);
                            // Types that map to Unknown are skipped, so only the five known GNSS
                            // subscription kinds reach deviceInfo.
                            if (trmGNSSSubscriptionType != TrmGNSSSubscriptionType.Unknown)
                            {
                                ISubscription subscription = ssiSubscriptions.GetSubscription(item);
                                // Periods whose start is not before their end are left out.
                                if (subscription.Start < subscription.End)
                                {
                                    Subscription item2 = new Subscription(name, subscription.Start, subscription.End);
                                    item2.GNSSSubscription = trmGNSSSubscriptionType;
                                    deviceInfo.Subscriptions.Add(item2);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            diagnostics.GNSSDiagnostics(ex, "LoadSubscriptions 1");
                        }
                    }
                }
                catch (Exception ex2)
                {
                    diagnostics.GNSSDiagnostics(ex2, "LoadSubscriptions 2");
                }
            }
        }

        /// <summary>
        /// Maps the SDK subscription type to the driver's enum. xFill maps to VRS, and every type
        /// not listed here maps to Unknown.
        /// </summary>
        private TrmGNSSSubscriptionType ToTrmSubscriptionType(SubscriptionType subscriptionType)
        {
            if (subscriptionType.Equals(SubscriptionTypeGnss.xFill))
            {
                return TrmGNSSSubscriptionType.VRS;
            }
            if (subscriptionType.Equals(SubscriptionTypeGnss.RTX))
            {
                return TrmGNSSSubscriptionType.RTX;
            }
            if (subscriptionType.Equals(SubscriptionTypeGnss.RTXFast))
            {
                return TrmGNSSSubscriptionType.RTXFast;
            }
            if (subscriptionType.Equals(SubscriptionTypeGnss.RangePointRTX))
            {
                return TrmGNSSSubscriptionType.RangePointRTX;
            }
            if (subscriptionType.Equals(SubscriptionTypeGnss.ViewPointRTX))
            {
                return TrmGNSSSubscriptionType.ViewPointRTX;
            }
            return TrmGNSSSubscriptionType.Unknown;
        }

        /// <summary>
        /// Only RTX gets its own display name. Every other type uses its ToString text.
        /// </summary>
        private string GetSubscriptionName(SubscriptionType subscriptionType)
        {
            if (subscriptionType.Equals(SubscriptionTypeGnss.RTX))
            {
                return "CenterPoint RTX";
            }
            return subscriptionType.ToString();
        }

        /// <summary>
        /// The mask is applied on the main thread and the caller waits for it, so the returned
        /// value is the result of this call.
        /// </summary>
        private bool SetSatelliteMaskOnMainThread(bool trackGlonass, bool trackGalileo, bool trackSbas)
        {
            // When the caller is already on the main thread, the mask is set directly. Queuing the
            // delegate and then waiting here would block the very thread that has to run it.
            if (MainThread.IsMainThread)
            {
                SetSatelliteMask(trackGlonass, trackGalileo, trackSbas);
                return satelliteMaskSet;
            }
            bool result = false;
            using (var done = new System.Threading.ManualResetEventSlim(false))
            {
                MainThread.BeginInvokeOnMainThread(delegate
                {
                    try
                    {
                        SetSatelliteMask(trackGlonass, trackGalileo, trackSbas);
                        result = satelliteMaskSet;
                    }
                    finally
                    {
                        // Set runs in finally so Wait below is released even if the delegate
                        // throws.
                        done.Set();
                    }
                });
                done.Wait();
            }
            return result;
        }

        /// <summary>
        /// Builds a mask parameter list from the parameter objects that are available and sends it
        /// through the satellites interface. The outcome goes into satelliteMaskSet instead of
        /// being returned.
        /// </summary>
        private void SetSatelliteMask(bool trackGlonass, bool trackGalileo, bool trackSbas)
        {
            diagnostics.GNSSDiagnostics(" SetSatelliteMask start");
            // Without the satellites interface no mask can be sent, so the result flag is set to false.
            if (satellites == null)
            {
                satelliteMaskSet = false;
                return;
            }
            diagnostics.GNSSDiagnostics("**SetSatelliteMask: Mask=" + elevationmask + " Glonass: " + trackGlonass + " Galileo: " + trackGalileo + " SBAS: " + trackSbas);
            try
            {
                List<ISatelliteMaskParameter> list = new List<ISatelliteMaskParameter>();
                // elevmask is clamped into the range the device reports. Example: with a range of
                // 0 to 90, a value of 95 is sent as 90.
                if (minElevationMask != null)
                {
                    if (elevmask < minElevationMask.MinElevationMinimum)
                    {
                        elevmask = (byte)minElevationMask.MinElevationMinimum;
                    }
                    if (elevmask > minElevationMask.MinElevationMaximum)
                    {
                        elevmask = (byte)minElevationMask.MinElevationMaximum;
                    }
                    if (elevmask < 0)
                    {
                        elevmask = 0.0;
                    }
                    minElevationMask.MinElevation = elevmask;
                    list.Add(minElevationMask);
                }
                // A constellation parameter is added only when it is both requested and available.
                // Constellations that are not requested are left out of the list rather than sent
                // as false.
                if (trackGlonass && trackGlonassMask != null)
                {
                    trackGlonassMask.TrackGlonass = true;
                    list.Add(trackGlonassMask);
                }
                if (trackGalileo && trackGalileoMask != null)
                {
                    trackGalileoMask.TrackGalileo = true;
                    list.Add(trackGalileoMask);
                }
                if (trackSbas && trackSbasMask != null)
                {
                    trackSbasMask.TrackSBAS = true;
                    list.Add(trackSbasMask);
                }
                SatelliteMask mask = new SatelliteMask(list);
                diagnostics.GNSSDiagnostics("Setting Satellite tracking/elevation Mask");
                satellites.SetSatelliteMask(mask);
                diagnostics.GNSSDiagnostics("Setting Satellite Mask OK");
                // satelliteMaskSet records the outcome of the last attempt and is what
                // SetSatelliteMaskOnMainThread returns.
                satelliteMaskSet = true;
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "Setting Satellite Mask failed");
                satelliteMaskSet = false;
            }
        }

        /// <summary>
        /// Returns false when the sensor has no antenna interface or the update throws. Otherwise
        /// it returns true, including when GetAntenna returns null.
        /// </summary>
        private bool SetAntennaType()
        {
            diagnostics.GNSSDiagnostics("**SetAntennaType: " + deviceInfo.GNSS.AntennaType);
            if (_gnssDriverModel != null)
            {
                diagnostics.GNSSDiagnostics("**SetAntennaHeight: " + _gnssDriverModel.RoverPoleHeight);
            }
            ISsiAntenna ssiAntenna = Sensor.GetInterface<ISsiAntenna>();
            if (ssiAntenna == null)
            {
                return false;
            }
            try
            {
                // The external antenna is used whenever it is supported. Its ID comes from the
                // numeric value of the configured antenna type.
                if (ssiAntenna.ListSupportedAntennaTypes().ToList().Contains(AntennaType.External))
                {
                    IAntennaExternal antennaExternal = (IAntennaExternal)ssiAntenna.GetAntenna(AntennaType.External);
                    if (antennaExternal != null)
                    {
                        antennaExternal.ID = (int)deviceInfo.GNSS.AntennaType;
                        AntennaHeightConfiguration heightConfiguration = antennaExternal.HeightConfiguration;
                        if (UpdateAntennaHeightConfiguration(ref heightConfiguration))
                        {
                            antennaExternal.HeightConfiguration = heightConfiguration;
                        }
                        // The external antenna is always written back, even when its height
                        // configuration did not change.
                        ssiAntenna.SetAntenna(antennaExternal);
                    }
                }
                else
                {
                    IAntennaInternal antennaInternal = (IAntennaInternal)ssiAntenna.GetAntenna(AntennaType.Internal);
                    if (antennaInternal != null)
                    {
                        int id = antennaInternal.ID;
                        AntennaHeightConfiguration heightConfiguration = antennaInternal.HeightConfiguration;
                        if (UpdateAntennaHeightConfiguration(ref heightConfiguration))
                        {
                            antennaInternal.HeightConfiguration = heightConfiguration;
                            // The internal antenna keeps its ID and is written back only when the
                            // height configuration changed.
                            ssiAntenna.SetAntenna(antennaInternal);
                        }
                    }
                }
                diagnostics.GNSSDiagnostics("Setting SetAntennaType OK");
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "Setting SetAntennaType failed");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Makes the configuration match the driver model's rover pole height and the current
        /// measurement method, and returns true if anything changed. It is passed by ref so that,
        /// when the device has no configuration, the caller gets the newly created object. Example:
        /// a null configuration with a pole height of 2.0 becomes a new configuration, and the
        /// method returns true.
        /// </summary>
        private bool UpdateAntennaHeightConfiguration(ref AntennaHeightConfiguration configuration)
        {
            bool result = false;
            AntennaHeightConfiguration antennaHeightConfiguration = configuration;
            if (antennaHeightConfiguration != null)
            {
                if (_gnssDriverModel != null && !configuration.AntennaHeight.Equals(_gnssDriverModel.RoverPoleHeight))
                {
                    result = true;
                    configuration.AntennaHeight = _gnssDriverModel.RoverPoleHeight;
                }
                // The measurement method is compared and set even when there is no driver model.
                if (configuration.MeasurementMethod != GetAntennaMeasurementMethod())
                {
                    result = true;
                    configuration.MeasurementMethod = GetAntennaMeasurementMethod();
                }
            }
            else if (_gnssDriverModel != null)
            {
                // Without an existing configuration, one is created only when a driver model
                // supplies the height. With no model, the configuration stays null and the method
                // returns false.
                result = true;
                configuration = new AntennaHeightConfiguration(_gnssDriverModel.RoverPoleHeight, GetAntennaMeasurementMethod());
            }
            if (_gnssDriverModel != null)
            {
                // The flag becomes true when something changed or the pole height is non-zero; with no
                // driver model it keeps its earlier value.
                antennaHeightConfigured = result || !_gnssDriverModel.RoverPoleHeight.Equals(0.0);
            }
            return result;
        }
    }
}
