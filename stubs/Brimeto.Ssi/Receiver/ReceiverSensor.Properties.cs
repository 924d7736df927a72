// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): the properties and power source of
// the stand-in receiver, taken from the ReceiverSetting (a property the setting does not give is not reported).
using System;
using Brimeto.Ssi.Interfaces.Power;
using Brimeto.Ssi.Interfaces.SensorProperties;

namespace Brimeto.Ssi
{
    internal partial class ReceiverSensor : ISsiSensorProperties, ISsiPower
    {
        private EventHandler<PowerSourceEventArgs> powerSourceChanged;

        public TProperty GetProperty<TProperty>(SensorPropertyType<TProperty> propertyType) where TProperty : class
        {
            ReceiverSetting current = RequireSetting();
            string value = null;
            if (ReferenceEquals(propertyType, SensorPropertyType.Name))
                value = current.Name;
            else if (ReferenceEquals(propertyType, SensorPropertyType.Model))
                value = current.Model;
            else if (ReferenceEquals(propertyType, SensorPropertyType.SerialNumber))
                value = current.SerialNumber;
            else if (ReferenceEquals(propertyType, SensorPropertyType.Firmware))
                value = current.Firmware;
            return value == null ? null : new TextProperty(value) as TProperty;
        }

        /// <summary>A new handler is told the current power source at once; the receiver runs on its battery.</summary>
        public event EventHandler<PowerSourceEventArgs> CurrentPowerSourceChanged
        {
            add
            {
                powerSourceChanged += value;
                ReceiverSetting current = setting;
                if (current != null && current.BatteryLevel != null)
                    value(this, new PowerSourceEventArgs(new Battery(current.BatteryLevel.Value)));
            }
            remove
            {
                powerSourceChanged -= value;
            }
        }

        private class TextProperty : ISensorNameProperty, ISensorModelProperty, ISensorSerialNumberProperty, ISensorFirmwareProperty
        {
            public TextProperty(string value)
            {
                Value = value;
            }

            public string Value { get; private set; }
        }

        private class Battery : IBattery
        {
            public Battery(double level)
            {
                Level = level;
            }

            public double Level { get; private set; }

            public BatteryState State
            {
                get { return BatteryState.Discharging; }
            }
        }
    }
}
