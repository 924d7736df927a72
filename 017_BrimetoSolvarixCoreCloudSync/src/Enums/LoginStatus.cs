namespace Brimeto.Solvarix.Core.Cloud.Sync.Enums
{
    /// <summary>
    /// Result of a login attempt; LoginCanceled means the user aborted, not a failure.
    /// </summary>
    public enum LoginStatus
    {
        LoginSuccessful,
        LoginFailed,
        LoginFailedWrongCredentials,
        LoginFailedWrongUser,
        LoginFailedWrongPassword,
        LoginFailedNoConnection,
        LoginFailedPermission,
        LoginCanceled
    }
}
