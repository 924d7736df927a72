// Stand-in for the Brimeto licence client SDK (Brimeto.Licensing): a licence client whose server always refuses.
// Nobody logs in, no licence is downloaded and no licence group exists; nothing here makes or accepts a key.
using System;
using System.Collections.Generic;

namespace Brimeto.Licensing
{
    public enum LicensingMode
    {
        AndroidService,
        AndroidServiceNoProviders
    }

    public interface IBrimetoUser
    {
        string Name { get; }
        string TID { get; }
    }

    public class Message
    {
        public string Id { get; set; }
        public int Status { get; set; }
        public string Source { get; set; }
        public string Detail { get; set; }
        public string Error { get; set; }
    }

    public interface ILicenseInfo
    {
        string Name { get; }
        string Source { get; }
        string Type { get; }
        bool HasExpired { get; }
        string UTCExpiryDateTime { get; }
        int DaysUntilExpired();
    }

    public interface ILicenseGroup
    {
        bool HasExpired { get; }
        IList<ILicenseInfo> Licenses { get; }
        IList<Message> Messages { get; }
        int DaysUntilExpired();
        int DaysSinceLastFetched();
    }

    public class SerialNumber
    {
        public SerialNumber(string serial)
        {
            Serial = serial;
        }

        public string Serial { get; private set; }
    }

    public class LicenseError
    {
        public LicenseError(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class LicenseException : Exception
    {
        public LicenseException(LicenseError error) : base(error == null ? "Licence error" : error.Message)
        {
            LicenseError = error;
        }

        public LicenseError LicenseError { get; private set; }
    }

    public interface ILicensing
    {
        SerialNumber SerialNumber { get; }
        void SelectEndpoint(Brimeto.Licensing.V2.Endpoint endpoint);
        IBrimetoUser Login(string tid);
        IBrimetoUser Login(string accessToken, string refreshToken, string idToken);
        void Logout(IBrimetoUser user, string applicationId);
        void DownloadLicense(IBrimetoUser user, string applicationId);
        ILicenseGroup GetLicenseGroup(IBrimetoUser user, string applicationId);
    }

    public static class LicensingFactory
    {
        /// <summary>The context is the Android application context, taken as object here.</summary>
        public static ILicensing CreateV2Licensing(object context)
        {
            return new RefusingLicensing();
        }
    }

    /// <summary>The licence server's answer is always no: login fails, download and lookup fail with a licence error.</summary>
    internal class RefusingLicensing : ILicensing
    {
        private Brimeto.Licensing.V2.Endpoint endpoint = Brimeto.Licensing.V2.Endpoint.Production;

        public SerialNumber SerialNumber
        {
            get { return new SerialNumber(string.Empty); }
        }

        public void SelectEndpoint(Brimeto.Licensing.V2.Endpoint endpoint)
        {
            this.endpoint = endpoint;
        }

        public IBrimetoUser Login(string tid)
        {
            return null;
        }

        public IBrimetoUser Login(string accessToken, string refreshToken, string idToken)
        {
            return null;
        }

        public void Logout(IBrimetoUser user, string applicationId)
        {
            if (user == null)
                throw new LicenseException(new LicenseError("No user is logged in"));
        }

        public void DownloadLicense(IBrimetoUser user, string applicationId)
        {
            throw new LicenseException(new LicenseError("No licence available for application " + applicationId + " (" + endpoint + ")"));
        }

        public ILicenseGroup GetLicenseGroup(IBrimetoUser user, string applicationId)
        {
            throw new LicenseException(new LicenseError("No licence found for application " + applicationId));
        }
    }
}

namespace Brimeto.Licensing.V2
{
    public enum Endpoint
    {
        Production,
        Stage
    }
}
