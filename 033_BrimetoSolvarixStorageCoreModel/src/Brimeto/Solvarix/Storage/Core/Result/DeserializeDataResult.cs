/*
 * Gathers the outcome of each part of a load, as set by the caller, and folds those outcomes into
 * summary flags. Template success needs the GIS definition, LSG and feature parts. Project success
 * needs project info, the project file and several boolean checks, and overall success also needs
 * unpacking. Warnings come from optional parts that report Error and from an attached repair
 * result.
 */
namespace Brimeto.Solvarix.Storage.Core.Result
{
    using System.Collections.Generic;
    using Types;
    using System.Linq;
    using Brimeto.Solvarix.Storage.Core.Model;

    public class DeserializeDataResult
    {
        public bool Unpack { get; set; }
        public FileReadStatusType TemplateDefinition { get; set; }
        public FileReadStatusType Symbols { get; set; }
        public FileReadStatusType GisDefinition { get; set; }
        public FileReadStatusType GisTreeDefinition { get; set; }
        public FileReadStatusType GisDisplayDefinition { get; set; }
        public FileReadStatusType Rules { get; set; }
        public FileReadStatusType GisSearch { get; set; }
        public bool LayerDefinition { get; set; }
        public FileReadStatusType Lsg { get; set; }
        public FileReadStatusType Feature { get; set; }
        public bool SupportedProjection { get; set; }
        public bool Crs { get; set; }
        public bool Tgl { get; set; }
        public FileReadStatusType GisRecord { get; set; }
        public FileReadStatusType PdnProjectFile { get; set; }
        public bool ProjectData { get; set; }
        public bool VersionNumberNotToLow { get; set; }
        public bool VersionNumberNotToHigh { get; set; }
        public FileReadStatusType ProjectInfo { get; set; }
        public RepairDataResult RepairDataResult { get; set; }

        /// <summary>
        /// Only these three parts decide template success; symbols, rules, tree, display and search
        /// parts can fail and still leave this true, showing up in TemplateLoadedWithWarning
        /// instead.
        /// </summary>
        public bool LoadTemplateResult
        {
            get
            {
                return this.GisDefinition == FileReadStatusType.Success && this.Lsg == FileReadStatusType.Success &&
                       this.Feature == FileReadStatusType.Success;
            }
        }

        /// <summary>
        /// Symbols counts as a warning when NotFound as well as when Error; the other optional
        /// parts count only on Error.
        /// </summary>
        public bool TemplateLoadedWithWarning
        {
            get
            {
                return this.Symbols == FileReadStatusType.NotFound || this.Symbols == FileReadStatusType.Error ||
                       this.Rules == FileReadStatusType.Error ||
                       this.GisTreeDefinition == FileReadStatusType.Error ||
                       this.GisDisplayDefinition == FileReadStatusType.Error ||
                       this.GisSearch == FileReadStatusType.Error;
            }
        }

        public bool LoadProjectResult
        {
            get
            {
                return this.ProjectInfo == FileReadStatusType.Success && this.SupportedProjection && this.Crs && this.Tgl && this.PdnProjectFile == FileReadStatusType.Success && this.ProjectData && this.VersionNumberNotToLow && this.VersionNumberNotToHigh;
            }
        }

        public bool LoadedProjectWithWarning => this.GisRecord == FileReadStatusType.Error;

        /// <summary>
        /// Every bool property defaults to false, so a freshly created result reports failure until
        /// the caller sets Unpack and each project check to true.
        /// </summary>
        public bool LoadResult => this.Unpack && this.LoadTemplateResult && this.LoadProjectResult;

        public bool LoadedWithWarning => this.TemplateLoadedWithWarning || this.LoadedProjectWithWarning || this.RepairedWithWarning;

        /// <summary>
        /// A null RepairDataResult means no repair was attached, so this and RepairedWithWarning
        /// both read false rather than throwing.
        /// </summary>
        public bool RepairResult => this.RepairDataResult != null && this.RepairDataResult.RepairSuccessful;

        public bool RepairedWithWarning => this.RepairDataResult != null && this.RepairDataResult.RepairedWithWarning;

        public string BackupPath { get; set; }

        /// <summary>
        /// Lists failed parts in a fixed order; TemplateDefinition, LayerDefinition, GisRecord, the
        /// project file and the boolean project checks never appear in it.
        /// </summary>
        public string GetFailedFilesLoadText()
        {
            var failed = new List<string>();

            if (!this.Unpack)
            {
                failed.Add("- Solvarix File");
            }

            if (this.GisDefinition != FileReadStatusType.Success)
            {
                failed.Add("- GIS Definition");
            }

            if (this.Lsg != FileReadStatusType.Success)
            {
                failed.Add("- LSG Definition");
            }

            if (this.Feature != FileReadStatusType.Success)
            {
                failed.Add("- iFeature Definition");
            }

            // Unlike LoadTemplateResult, any Symbols state other than Success is listed here, so
            // the text can name a part that did not fail the load.
            if (this.Symbols != FileReadStatusType.Success)
            {
                failed.Add("- Symbols Definition");
            }

            if (this.ProjectInfo != FileReadStatusType.Success)
            {
                failed.Add("- General Project Info");
            }
            // From here on, only an Error state is listed, matching the warning rules above.
            if (this.GisTreeDefinition == FileReadStatusType.Error)
            {
                failed.Add("- GIS Tree Definition");
            }
            if (this.GisDisplayDefinition == FileReadStatusType.Error)
            {
                failed.Add("- GIS Display Definition");
            }

            if (this.Rules == FileReadStatusType.Error)
            {
                failed.Add("- Rules Definition");
            }
            if (this.GisSearch == FileReadStatusType.Error)
            {
                failed.Add("- GIS Search Definition");
            }

            // The text always starts with a newline: with GIS Definition and LSG failing it is
            // newline, "- GIS Definition", newline, "- LSG Definition", and with nothing failed it
            // is a lone newline.
            return System.Environment.NewLine + string.Join(System.Environment.NewLine, failed);
        }
    }
}
