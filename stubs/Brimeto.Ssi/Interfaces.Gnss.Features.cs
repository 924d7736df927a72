// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespaces
// Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble, .InertialNavigation and .RtxQuickStart, optional receiver features.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble
{
    /// <summary>Tilt of the pole in radians: X about the first axis (roll), Y about the second (pitch).</summary>
    public class TiltValues
    {
        public TiltValues(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
    }

    public class TiltValuesChangedEventArgs : EventArgs
    {
        public TiltValuesChangedEventArgs(TiltValues tiltValues)
        {
            TiltValues = tiltValues;
        }

        public TiltValues TiltValues { get; private set; }
    }

    public interface ISsiElectronicBubble
    {
        event EventHandler<TiltValuesChangedEventArgs> TiltValuesChanged;
        MotionSensorState ElectronicBubbleState { get; }
        CalibrationAgeInformation GetCalibrationAgeInformation();
        void StartStreamingTiltValues();
        void StopStreamingTiltValues();
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.InertialNavigation
{
    public enum InertialNavigationMode
    {
        Disabled,
        Enabled
    }

    public interface ISsiInertialNavigation
    {
        bool IsSupported(InertialNavigationMode mode);
        InertialNavigationMode GetInertialNavigationMode();
        void SetInertialNavigationMode(InertialNavigationMode mode);
        CalibrationAgeInformation GetCalibrationAgeInformation();
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart
{
    public interface ISsiRtxQuickStartBeta
    {
        event EventHandler<RtxInitializationStateChangedEventArgs> RtxInitializationStateChanged;
        RtxInitializationState CurrentState { get; }
        IAsyncResult InitRtxReferencePosition(Coordinates position);
        void EndInitRtxReferencePosition(IAsyncResult result);
        void CompleteInitialization();
    }
}

namespace Brimeto.Ssi.DataProvider.Accessory
{
    /// <summary>The kinds of accessory data a streaming receiver reports on.</summary>
    public enum Type
    {
        Power,
        Gnss,
        Log
    }
}

namespace Brimeto.Ssi.DataProvider
{
    public interface IAccessory
    {
        Brimeto.Ssi.DataProvider.Accessory.Type Type { get; }
    }
}

namespace Brimeto.Ssi.Common
{
    /// <summary>The SDK's common helpers; the driver parts only name the namespace.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace Brimeto.Ssi.DriverCommon.Common
{
    /// <summary>Location helpers of the driver SDK (imported with using static; no member is called).</summary>
    public static class BrimetoLocation
    {
    }
}

namespace Brimeto.Ssi.DriverCommon.Connection
{
    /// <summary>The SiteVision RTCM link of the driver SDK (named by an alias; no member is called).</summary>
    public class SiteVisionRTCM
    {
    }
}
