namespace Brimeto.Solvarix.Core.Cloud.Model
{
    /// <summary>
    /// One license choice offered by the connect service, shown by Name and keyed by Id.
    /// </summary>
    public class BrimetoConnectLicenseOptionModel
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
