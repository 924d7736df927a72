namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// Licensing values kept in preferences shared with the licence service.
    /// </summary>
    public interface ILicensingPreferencesShared
    {
        string GetUserTid();

        void SetUserTid(string userTid);
    }
}
