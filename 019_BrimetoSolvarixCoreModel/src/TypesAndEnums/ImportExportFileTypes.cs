/*
 * Holds three static flags for TXT, CSV and UNV files, shared by all instances. The flags read
 * false until an instance is constructed, and every construction sets all three back to true.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class ImportExportFileTypes
    {
        private static bool bomAllowedTxt;
        private static bool bomAllowedCsv;
        private static bool bomAllowedUnv;

        public static bool BOMallowedTXT
        {
            get
            {
                return bomAllowedTxt;
            }
            set
            {
                bomAllowedTxt = value;
            }
        }

        public static bool BOMallowedCSV
        {
            get
            {
                return bomAllowedCsv;
            }
            set
            {
                bomAllowedCsv = value;
            }
        }

        public static bool BOMallowedUNV
        {
            get
            {
                return bomAllowedUnv;
            }
            set
            {
                bomAllowedUnv = value;
            }
        }

        /// <summary>
        /// Runs on every construction, so any flag set to false earlier is overwritten with true.
        /// </summary>
        public ImportExportFileTypes()
        {
            ImportExportFileTypes.BOMallowedTXT = true;
            ImportExportFileTypes.BOMallowedCSV = true;
            ImportExportFileTypes.BOMallowedUNV = true;
        }
    }
}
