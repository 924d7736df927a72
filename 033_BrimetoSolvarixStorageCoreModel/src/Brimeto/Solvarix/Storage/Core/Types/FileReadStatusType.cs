namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// FileReadStatusType. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum FileReadStatusType
    {
        Ok = 0,
        Missing = 1,
        NoProject = 2,
        ProjectOpened = 3,
        Denied = 4,
        Error = 5,
        Success = 6,
        DoesNotExist = 7,
        Absent = 8,
        Available = 9,
        NotFound = 10,
        NoFile = 11,
        Partly = 12,
        Successful = 13,
        Failed = 14,
    }
}
