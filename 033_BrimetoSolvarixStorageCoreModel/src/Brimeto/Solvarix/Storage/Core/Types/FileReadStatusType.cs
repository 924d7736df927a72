namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The result of reading one part of a project or template. Members are the names the code reads;
    /// where it reads one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum FileReadStatusType
    {
        NotFound = 0,
        Missing = NotFound,
        Absent = NotFound,
        NoFile = NotFound,
        DoesNotExist = NotFound,
        NoProject = NotFound,
        Success = 1,
        Successful = Success,
        Ok = Success,
        ProjectOpened = Success,
        Available = Success,
        Error = 2,
        Failed = Error,
        Denied = 3,
        Partly = 4,
    }
}
