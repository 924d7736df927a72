// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace
// Brimeto.Ssi.DriverProxy.Gnss, the base of the proxy GNSS drivers shipped in driver assemblies.
using System;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss;

namespace Brimeto.Ssi.DriverProxy.Gnss
{
    /// <summary>Marks a driver class; the information type describes it (IDriverInformation).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class SensorDriverAttribute : Attribute
    {
        public SensorDriverAttribute(Type informationType)
        {
            InformationType = informationType;
        }

        public Type InformationType { get; private set; }
    }

    /// <summary>A licence that can sync files from the licence server.</summary>
    public interface IApplicationLicenseV2
    {
        /// <summary>Syncs the named file and returns its local path, or null.</summary>
        string SyncGeoidFile(string fileName);
    }

    /// <summary>Base of a proxy GNSS driver. License is the licence the driver manager found for it (null: none).</summary>
    public abstract class ProxyGnssDriver
    {
        public object License { get; internal set; }

        /// <summary>The datum transformations the driver offers to the receiver; none unless a driver gives one.</summary>
        public virtual ITransformationFactory TransformationFactory
        {
            get { return null; }
        }
    }
}
