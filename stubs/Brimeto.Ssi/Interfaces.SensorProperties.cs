// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespaces
// Brimeto.Ssi.Interfaces.SensorProperties and .Gnss.SensorProperties, the properties a sensor reports about itself.
using System;

namespace Brimeto.Ssi.Interfaces.SensorProperties
{
    public interface ISensorProperty<TValue>
    {
        TValue Value { get; }
    }

    public interface ISensorNameProperty : ISensorProperty<string>
    {
    }

    public interface ISensorModelProperty : ISensorProperty<string>
    {
    }

    public interface ISensorSerialNumberProperty : ISensorProperty<string>
    {
    }

    public interface ISensorFirmwareProperty : ISensorProperty<string>
    {
    }

    /// <summary>Names a property of the sensor; TProperty is the property interface it is read through.</summary>
    public class SensorPropertyType<TProperty> where TProperty : class
    {
        public SensorPropertyType(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public static class SensorPropertyType
    {
        public static readonly SensorPropertyType<ISensorNameProperty> Name = new SensorPropertyType<ISensorNameProperty>("Name");
        public static readonly SensorPropertyType<ISensorModelProperty> Model = new SensorPropertyType<ISensorModelProperty>("Model");
        public static readonly SensorPropertyType<ISensorSerialNumberProperty> SerialNumber = new SensorPropertyType<ISensorSerialNumberProperty>("SerialNumber");
        public static readonly SensorPropertyType<ISensorFirmwareProperty> Firmware = new SensorPropertyType<ISensorFirmwareProperty>("Firmware");
    }

    public interface ISsiSensorProperties
    {
        /// <summary>The property, or null when the sensor does not report it.</summary>
        TProperty GetProperty<TProperty>(SensorPropertyType<TProperty> propertyType) where TProperty : class;
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.SensorProperties
{
    using Brimeto.Ssi.Interfaces.SensorProperties;

    public interface ISensorReceiverIdProperty : ISensorProperty<int>
    {
    }

    public static class SensorPropertyTypeGnss
    {
        public static readonly SensorPropertyType<ISensorReceiverIdProperty> ReceiverId = new SensorPropertyType<ISensorReceiverIdProperty>("ReceiverId");
    }
}
