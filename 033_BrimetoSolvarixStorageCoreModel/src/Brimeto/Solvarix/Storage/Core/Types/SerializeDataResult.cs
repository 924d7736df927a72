using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// Per-part save flags for one serialization run; every flag defaults to false, so unset parts
    /// count as failed.
    /// </summary>
    public class SerializeDataResult
    {
        #region public members
        /// <summary>
        /// Indication if GIS Definition is updatead and stored to files
        /// </summary>
        public bool GisDefinition { get; set; }
        /// <summary>
        /// Indication if GIS Records are updated and stored to files
        /// </summary>
        public bool GisRecord { get; set; }
        /// <summary>
        /// Indication if the project data (e.g. seatrials, equipment, spreadgeometry) is updated and stored to files
        /// </summary>
        public bool ProjectData { get; set; }
        /// <summary>
        /// Indication if the project general info is updated and stored to files
        /// </summary>
        public bool ProjectInfo { get; set; }
        /// <summary>
        /// Indication if the files where packed (zipped) to project file
        /// </summary>
        public bool Pack { get; set; }
        /// <summary>
        /// Returns the save status of all files which could be updated and stored to files
        /// </summary>
        public bool FilesSaveResult
        {
            get
            {
                // Covers only the four stored parts; packing is checked separately in SaveResult.
                return this.GisDefinition && this.GisRecord && this.ProjectData && this.ProjectInfo;
            }
        }
        /// <summary>
        /// Returns the status of all serializable files.
        /// </summary>
        public bool SaveResult
        {
            get
            {
                // True only when all four parts were stored and the files were packed into the
                // project file.
                return this.FilesSaveResult && this.Pack;
            }
        }
        /// <summary>
        /// The  backup path for backuped file in case of pmf load errors.
        /// Backupfile has the same name structure than the pdt file but is stored in backup directory in data folder.
        /// </summary>
        public string BackupPath { get; set; }
        #endregion

        #region public methods
        /// <summary>
        /// Returns the names of the files which could not updated and stored.
        /// </summary>
        public string GetFailedFilesSaveText()
        {
            var file = new List<string>();
            // The text always starts with a line break, so it can be appended directly after a
            // caller's message line.
            string failures = System.Environment.NewLine;

            // Parts are listed in a fixed order, one per line, matching the flags checked by
            // SaveResult.
            if (GisDefinition == false)
            {
                file.Add("- GIS Definition");
            }
            if (GisRecord == false)
            {
                file.Add("- GIS Data");
            }
            if (ProjectData == false)
            {
                file.Add("- Project Data");
            }
            if (ProjectInfo == false)
            {
                file.Add("- General Project Info");
            }
            if (Pack == false)
            {
                file.Add("- Solvarix File");
            }

            // Load the message string
            return failures += String.Join(System.Environment.NewLine, file);
        }

        #endregion
    }
}
