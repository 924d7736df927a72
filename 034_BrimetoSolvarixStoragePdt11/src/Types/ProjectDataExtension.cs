using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Pdt11.Types
{
    /// <summary>
    /// Survey Extensions
    /// </summary>
    public static class ProjectDataExtension
    {
        /// <summary>
        /// Project database format
        /// </summary>
        public const string Pdt = ".pdt";
        /// <summary>
        /// Project database format (OSGB / NZGD)
        /// </summary>
        public const string Pdn = ".pdn";
        /// <summary>
        /// Txt and Xys have no summary; both are included in SurveyFileExtension below, so renaming
        /// either changes which files are treated as part of a project.
        /// </summary>
        public const string Txt = ".txt";
        /// <summary>
        /// Several extensions here are compound suffixes, such as "_DATA.xml" or ".stn.html", so
        /// they must be appended to the bare project name rather than replacing a single dot
        /// extension.
        /// </summary>
        public const string Xys = ".xys";

        /// <summary>
        /// DataXml file Extension
        /// </summary>
        public const string DataXml = "_DATA.xml";
        /// <summary>
        /// SchemaXml file Extension
        /// </summary>
        public const string SchemaXml = "_SCHEMA.xml";
        /// <summary>
        /// Survey Observations format
        /// </summary>
        public const string Sof = ".sof";
        /// <summary>
        /// Map config format
        /// </summary>
        public const string MapConfigIni = "_MapConfig.ini";
        /// <summary>
        /// Station Report format
        /// </summary>
        public const string StnHtml = ".stn.html";
        /// <summary>
        /// Stakeout Report format
        /// </summary>
        public const string StakeoutHtml = ".stakeout.html";
        /// <summary>
        /// Calibration Report format
        /// </summary>
        public const string CalHtml = ".cal.html";
        /// <summary>
        /// Info format
        /// </summary>
        public const string InfoXml = "_INFO.xml";
        /// <summary>
        /// Snapshot format
        /// </summary>
        public const string Png = ".png";
        /// <summary>
        /// Parameters.file parameters format
        /// </summary>
        public const string Rec = ".rec";
        /// <summary>
        /// Calibration format
        /// </summary>
        public const string Cal = ".cal";
        /// <summary>
        /// Calibration CSV Format
        /// </summary>
        public const string CalCsv = ".cal.csv";

        /// <summary>
        /// Brimeto Solvarix extensions files for a project
        /// Does not Include backup files.
        /// </summary>
        public static readonly List<string> SurveyFileExtension = new List<string>
        {
            Pdn,
            Txt,
            Xys,
            DataXml,
            SchemaXml,
            Sof,
            MapConfigIni,
            StnHtml,
            StakeoutHtml,
            CalHtml
        };

        /// <summary>
        /// Survey Extensions Information files
        /// </summary>
        public static readonly List<string> SurveyInfoFileExtension = new List<string>
        {
            InfoXml,
            Png
        };
    }
}
