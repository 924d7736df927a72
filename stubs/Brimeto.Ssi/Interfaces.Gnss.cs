// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace
// Brimeto.Ssi.Interfaces.Gnss and its small neighbours (Status, Subscriptions, RtkInitialization), types shared by
// the GNSS feature interfaces.
using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.Gnss
{
    /// <summary>A WGS 84 position: latitude and longitude in radians, height in metres.</summary>
    public class Coordinates
    {
        public Coordinates(double longitude, double latitude, double height)
        {
            Longitude = longitude;
            Latitude = latitude;
            Height = height;
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
        public double Height { get; private set; }
    }

    public enum MotionSensorState
    {
        Unknown,
        NotCalibrated,
        AlignmentIncomplete,
        Ready
    }

    public class CalibrationAgeInformation
    {
        public CalibrationAgeInformation(DateTime lastCalibration, double calibrationAgeLimit)
        {
            LastCalibration = lastCalibration;
            CalibrationAgeLimit = calibrationAgeLimit;
        }

        public DateTime LastCalibration { get; private set; }

        /// <summary>Hours a calibration stays valid.</summary>
        public double CalibrationAgeLimit { get; private set; }
    }

    /// <summary>The GNSS subscription types a receiver can hold.</summary>
    public static class SubscriptionTypeGnss
    {
        public static readonly Brimeto.Ssi.Interfaces.Subscriptions.SubscriptionType RTX = new Brimeto.Ssi.Interfaces.Subscriptions.SubscriptionType("RTX");
        public static readonly Brimeto.Ssi.Interfaces.Subscriptions.SubscriptionType RTXFast = new Brimeto.Ssi.Interfaces.Subscriptions.SubscriptionType("RTXFast");
        public static readonly Brimeto.Ssi.Interfaces.Subscriptions.SubscriptionType RangePointRTX = new Brimeto.Ssi.Interfaces.Subscriptions.SubscriptionType("RangePointRTX");
        public static readonly Brimeto.Ssi.Interfaces.Subscriptions.SubscriptionType ViewPointRTX = new Brimeto.Ssi.Interfaces.Subscriptions.SubscriptionType("ViewPointRTX");
        public static readonly Brimeto.Ssi.Interfaces.Subscriptions.SubscriptionType xFill = new Brimeto.Ssi.Interfaces.Subscriptions.SubscriptionType("xFill");
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.Status
{
    public enum RTKProgressStatus
    {
        Unknown,
        Initialising,
        SearchInProgress,
        Initialised
    }

    public enum RTKErrorStatus
    {
        None,
        IMU_Error,
        IMU_Bias_Error
    }
}

namespace Brimeto.Ssi.Interfaces.Subscriptions
{
    /// <summary>A kind of subscription; two are equal when their names are.</summary>
    public class SubscriptionType
    {
        public SubscriptionType(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override bool Equals(object obj)
        {
            SubscriptionType other = obj as SubscriptionType;
            return other != null && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public interface ISubscription
    {
        DateTime Start { get; }
        DateTime End { get; }
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.Subscriptions
{
    using Brimeto.Ssi.Interfaces.Subscriptions;

    public interface ISsiSubscriptions
    {
        IEnumerable<SubscriptionType> ListSupportedSubscriptionTypes();
        bool HasSubscription(SubscriptionType type);
        ISubscription GetSubscription(SubscriptionType type);
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.RtkInitialization
{
    public interface ISsiRtkInitialization
    {
        void Reset();
    }
}
