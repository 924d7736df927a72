// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace
// Brimeto.Ssi.DriverManagement, the driver manager. It finds the drivers in a registered assembly (classes marked
// [SensorDriver]) and offers each through NewDriver once the user may use it: a driver that names a licence is
// offered only when the licence client (Brimeto.Licensing) finds that licence for the user set with SetBrimetoUser;
// otherwise LicenseException is raised.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Brimeto.Licensing;
using Brimeto.Ssi.DriverProxy.Gnss;

namespace Brimeto.Ssi.DriverManagement
{
    public static class DriverVersion
    {
        public static string SdkVersion
        {
            get { return typeof(DriverManager).Assembly.GetName().Version.ToString(); }
        }
    }

    public class NewDriverEventArgs : EventArgs
    {
        public NewDriverEventArgs(IDriver driver)
        {
            Driver = driver;
        }

        public IDriver Driver { get; private set; }
    }

    public interface IDriverManager
    {
        void RegisterDriverAssembly(Assembly assembly);
    }

    public class DriverManager : IDriverManager
    {
        private readonly LicensingMode licensingMode;
        private readonly string applicationId;
        private readonly object context;
        private readonly List<ProxyDriver> drivers = new List<ProxyDriver>();
        private string userTid;

        /// <summary>The context is the Android application context, taken as object here.</summary>
        public DriverManager(LicensingMode licensingMode, string applicationId, object context)
        {
            this.licensingMode = licensingMode;
            this.applicationId = applicationId;
            this.context = context;
        }

        public event EventHandler<NewDriverEventArgs> NewDriver;

        public event EventHandler ClearDrivers;

        public event EventHandler<Exception> LicenseException;

        public void RegisterDriverAssembly(Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");
            foreach (Type type in assembly.GetTypes())
            {
                SensorDriverAttribute attribute = type.GetCustomAttribute<SensorDriverAttribute>();
                if (attribute == null || type.IsAbstract)
                    continue;
                if (!typeof(ProxyGnssDriver).IsAssignableFrom(type) || attribute.InformationType == null)
                    throw new InvalidDriverException("Type " + type.FullName + " is not a valid sensor driver");
                IDriverInformation information = (IDriverInformation)Activator.CreateInstance(attribute.InformationType, true);
                if (drivers.Any(d => d.Information.UniqueId == information.UniqueId))
                    continue;
                ProxyDriver driver = new ProxyDriver(type, information);
                drivers.Add(driver);
                Offer(driver);
            }
        }

        /// <summary>Sets the signed-in user; the drivers are withdrawn and offered again for that user.</summary>
        public void SetBrimetoUser(string tid)
        {
            userTid = tid;
            ClearDrivers?.Invoke(this, EventArgs.Empty);
            foreach (ProxyDriver driver in drivers)
                Offer(driver);
        }

        private void Offer(ProxyDriver driver)
        {
            string licenseName = driver.Information.LicenseName;
            if (string.IsNullOrEmpty(licenseName))
            {
                NewDriver?.Invoke(this, new NewDriverEventArgs(driver));
                return;
            }
            if (userTid == null)
                return;
            try
            {
                ILicensing licensing = LicensingFactory.CreateV2Licensing(context);
                IBrimetoUser user = licensing.Login(userTid);
                if (user == null)
                    throw new LicenseException(new LicenseError("User " + userTid + " could not be logged in; driver " + driver.Information.DisplayName + " is not licensed"));
                ILicenseGroup group = licensing.GetLicenseGroup(user, applicationId);
                ILicenseInfo license = group == null ? null : group.Licenses.FirstOrDefault(l => l.Name == licenseName && !l.HasExpired);
                if (license == null)
                    throw new LicenseException(new LicenseError("No licence " + licenseName + " for driver " + driver.Information.DisplayName));
                driver.License = license;
            }
            catch (Exception ex)
            {
                LicenseException?.Invoke(this, ex);
                return;
            }
            NewDriver?.Invoke(this, new NewDriverEventArgs(driver));
        }
    }

    /// <summary>A driver found in a registered assembly; each sensor gets its own instance of the driver class.</summary>
    internal class ProxyDriver : IDriver
    {
        private readonly Type driverType;

        public ProxyDriver(Type driverType, IDriverInformation information)
        {
            this.driverType = driverType;
            Information = information;
        }

        public IDriverInformation Information { get; private set; }

        public object License { get; set; }

        public ISensor CreateSensor()
        {
            ProxyGnssDriver instance = (ProxyGnssDriver)Activator.CreateInstance(driverType, true);
            instance.License = License;
            return new ReceiverSensor(instance, Information);
        }
    }
}
