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
        LoginCanceled,
        // Read by the app (010) under these names, which stood under no name here.
        EmailConfirmationNeeded = 9,
        EmailChangeConfirmationNeeded = 10,
        TermsOfUseNeedToAccept = 11,
        PrivacyPolicyNeedToAccept = 12,
        TdcIsNotRunning = 14,
        WrongAction = 15,
    }
}
