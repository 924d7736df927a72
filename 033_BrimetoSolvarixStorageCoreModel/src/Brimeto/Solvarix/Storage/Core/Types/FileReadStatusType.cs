namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The result of reading one part of a project or template. Members are the names the code reads;
    /// where it reads one under several spellings, the other spellings stand for the same value.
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
