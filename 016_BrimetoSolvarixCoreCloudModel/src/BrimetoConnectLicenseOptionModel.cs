namespace Brimeto.Solvarix.Core.Cloud.Model
{
    /// <summary>
    /// One license choice offered by the connect service, shown by Name and keyed by Id.
    /// </summary>
    public class BrimetoConnectLicenseOptionModel
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The licence as the connect service listed it; a new project is created with the licence
        /// of the same uses and expiry.
        /// </summary>
        public Brimeto.Connect.Client.Models.License BrimetoLicense { get; set; }
    }
}
