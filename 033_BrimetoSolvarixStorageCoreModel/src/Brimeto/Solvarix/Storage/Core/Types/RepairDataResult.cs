using System;

namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// Result of repairing a project's broken data files, combining the repair flag, the save
    /// result of the repaired data and the backup paths.
    /// </summary>
    public class RepairDataResult
    {
        #region public members
        /// <summary>
        /// Indication if data was repaired
        /// </summary>
        public bool Repaired { get; set; }
        /// <summary>
        /// The result result of serialized repaired data
        /// </summary>
        public SerializeDataResult SerializeDataResult { get; set; }
        /// <summary>
        /// The path were the broken PDT file was backuped (if repair was successful)
        /// </summary>
        public string BackupPdt { get; set; }
        /// <summary>
        /// The path were the broken REC file was backuped (if repair was successful)
        /// </summary>
        public string BackupRec { get; set; }
        /// <summary>
        /// Retrun TRUE if all data has repaired and serialized successful and both breaken files were backuped.
        /// </summary>
        public bool RepairSuccessful
        {
            get
            {
                // All five conditions must hold; a null SerializeDataResult counts as failure, and
                // an empty string for either backup path does too.
                return Repaired &&
                       this.SerializeDataResult != null &&
                       this.SerializeDataResult.SaveResult &&
                       !String.IsNullOrEmpty(this.BackupRec) &&
                       !String.IsNullOrEmpty(this.BackupPdt);
            }
        }
        /// <summary>  
        /// TRUE if repair was not successfull csompletely.  
        /// </summary>  
        public bool RepairedWithWarning
        {
            get
            {
                // Not the negation of RepairSuccessful: it ignores Repaired and the backup paths,
                // so both properties can be false at once.
                return (this.SerializeDataResult == null) || !this.SerializeDataResult.SaveResult;
            }
        }

        #endregion
    }
}
