// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespaces
// Brimeto.Ssi.Interfaces.Calibration and .Power, sensor calibrations and power sources.
using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.Calibration
{
    public enum CalibrationType
    {
        TiltSensorCalibration,
        MagnetometerCalibration,
        MagnetometerAlignment
    }

    public enum CalibrationStepType
    {
        Calibrate,
        Complete
    }

    public class CalibrationStateChangedEventArgs : EventArgs
    {
        public CalibrationStateChangedEventArgs(int progress)
        {
            Progress = progress;
        }

        /// <summary>Percent done.</summary>
        public int Progress { get; private set; }
    }

    public interface ICalibrationStep
    {
        CalibrationStepType Type { get; }
        event EventHandler<CalibrationStateChangedEventArgs> StateChanged;

        /// <summary>Confirms the step to the sensor (the user has done what the step asks).</summary>
        void Confirm();
    }

    /// <summary>The calibration feature of a sensor; a calibration procedure answers for itself through it too.</summary>
    public interface ISsiCalibration
    {
        bool HasCalibration(CalibrationType type);
        TCalibration GetCalibration<TCalibration>(CalibrationType type) where TCalibration : CalibrationContainer;
        IEnumerable<ICalibrationStep> Steps { get; }
        IAsyncResult BeginRunCalibration(AsyncCallback callback);
        void EndRunCalibration(IAsyncResult result);
    }

    /// <summary>One calibration procedure of a sensor with its steps.</summary>
    public abstract class CalibrationContainer : ISsiCalibration
    {
        private readonly List<ICalibrationStep> steps = new List<ICalibrationStep>();

        protected CalibrationContainer(CalibrationType type)
        {
            Type = type;
        }

        public CalibrationType Type { get; private set; }

        public IEnumerable<ICalibrationStep> Steps
        {
            get { return steps; }
        }

        public bool HasCalibration(CalibrationType type)
        {
            return type == Type;
        }

        public TCalibration GetCalibration<TCalibration>(CalibrationType type) where TCalibration : CalibrationContainer
        {
            return type == Type ? this as TCalibration : null;
        }

        public abstract IAsyncResult BeginRunCalibration(AsyncCallback callback);

        public abstract void EndRunCalibration(IAsyncResult result);
    }

    public abstract class TiltSensorCalibration : CalibrationContainer
    {
        protected TiltSensorCalibration() : base(CalibrationType.TiltSensorCalibration)
        {
        }
    }

    public abstract class MagnetometerCalibration : CalibrationContainer
    {
        protected MagnetometerCalibration() : base(CalibrationType.MagnetometerCalibration)
        {
        }
    }

    public abstract class MagnetometerAlignment : CalibrationContainer
    {
        protected MagnetometerAlignment() : base(CalibrationType.MagnetometerAlignment)
        {
        }
    }
}

namespace Brimeto.Ssi.Interfaces.Power
{
    public enum BatteryState
    {
        Unknown,
        Discharging,
        Charging,
        Full
    }

    public interface IPowerSource
    {
    }

    public interface IBattery : IPowerSource
    {
        /// <summary>Charge in percent.</summary>
        double Level { get; }
        BatteryState State { get; }
    }

    public interface IExternalPower : IPowerSource
    {
    }

    public class PowerSourceEventArgs : EventArgs
    {
        public PowerSourceEventArgs(IPowerSource powerSource)
        {
            PowerSource = powerSource;
        }

        public IPowerSource PowerSource { get; private set; }
    }

    public interface ISsiPower
    {
        event EventHandler<PowerSourceEventArgs> CurrentPowerSourceChanged;
    }
}
