// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace
// Brimeto.Ssi.Interfaces.ServiceInfo, the service information of a receiver.
using System;

namespace Brimeto.Ssi.Interfaces.ServiceInfo
{
    public interface IServiceInfo<TValue>
    {
        TValue Value { get; }
    }

    public interface INextServiceDateInfo : IServiceInfo<DateTime>
    {
    }

    public interface IServiceRequiredInfo : IServiceInfo<bool>
    {
    }

    public interface ISsiServiceInfo
    {
        /// <summary>The information, or null when the receiver does not give it.</summary>
        TInfo GetInfo<TInfo>() where TInfo : class;
    }
}
