/*
 * Holds a template as a set of base file names, each resolved under the folder provider's
 * ConfigFilesDir with a fixed extension, plus a list of "key=value" configuration entries. Save
 * writes these to a "template.<Name>.txt" text file, with config entries first under a "**" prefix
 * and then one short-key line per file name. It then packs the template and those companion files
 * that exist into one archive. Load reads such a file back by key and, on success, registers the
 * instance as the application's current template. IncludeConfig captures chosen settings from the
 * global config store into the entry list, and UpdateConfigs writes them back to that store.
 */
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Core.Model.Group;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Tools;
using GroupModel = Brimeto.Solvarix.Storage.Core.Model.Group.GroupModel;
using LayModel = Brimeto.Solvarix.Storage.Core.Model.Layer.LayerModel;
using SymModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StyleModel;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Storage.Core.Helper;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class TemplateInfo : ITemplateInfo
    {
        public string Name { get; set; } = string.Empty;
        public string LayerFilename { get; set; } = string.Empty;
        public string SymbolFilename { get; set; } = string.Empty;
        public string GiSFilename { get; set; } = string.Empty;
        public string CodeFilename { get; set; } = string.Empty;
        /// <summary>
        /// Load resets PointFilename and LineFilename to these same defaults before parsing, so a
        /// file without PS or LS lines gets them rather than keeping earlier values.
        /// </summary>
        public string PointFilename { get; set; } = "pointstyles";
        public string LineFilename { get; set; } = "linestyles";
        public string GISDisplayFilename { get; set; } = string.Empty;
        public List<GroupModel> GroupModelList { get; set; }
        public List<LayModel> LayerModelList { get; set; }
        public List<SymModel> StyleModelList { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until Load reads an "R" line or a caller sets it.
        /// </summary>
        public string RulesFileName { get; set; }
        /// <summary>
        /// Null when the loaded file has no line starting with "v"; otherwise it is the raw text
        /// after '=', e.g. "1" from "v=1".
        /// </summary>
        public string Version { get; private set; }
        /// <summary>
        /// Set only by Load, and only from a file whose version is 1 or higher; Save writes no LSG
        /// line, so the value does not survive a save and reload.
        /// </summary>
        public string LsgFileName { get; private set; } = string.Empty;
        public string FeatureFileName { get; private set; } = string.Empty;
        /// <summary>
        /// Read from a "GS" line by Load; Save writes no such line and the clone constructor does
        /// not copy it.
        /// </summary>
        public string SearchesFileName { get; set; }

        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly IFolderProvider.IFolderProvider _folderprovider;

        /// <summary>
        /// Leaves every file name at its initializer value; every Full* path needs _folderprovider,
        /// which is taken here from the dependency container.
        /// </summary>
        public TemplateInfo()
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _folderprovider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
        }

        public TemplateInfo(string name, string layFilename, String symFilename, String gisFileName, String codeFilename,
            String pointFilename, String lineFilename, String gisdisplayFilename)
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            Name = name;
            LayerFilename = layFilename;
            SymbolFilename = symFilename;
            GiSFilename = gisFileName;
            CodeFilename = codeFilename;
            PointFilename = pointFilename;
            LineFilename = lineFilename;
            GISDisplayFilename = gisdisplayFilename;
            _configs.Clear();
            _folderprovider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
        }

        /// <summary>
        /// Copies the entries into this object's own list, so later changes to configstrings do not
        /// reach Configs; a null list throws in the foreach.
        /// </summary>
        public TemplateInfo(string name, string layFilename, String symFilename, String gisFileName, String codeFilename,
            String pointFilename, String lineFilename, String gisdisplayFilename, List<string> configstrings)
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            Name = name;
            LayerFilename = layFilename;
            SymbolFilename = symFilename;
            GiSFilename = gisFileName;
            CodeFilename = codeFilename;
            PointFilename = pointFilename;
            LineFilename = lineFilename;
            GISDisplayFilename = gisdisplayFilename;
            _configs.Clear();
            _folderprovider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            foreach (var config in configstrings)
                _configs.Add(config);
        }

        /// <summary>
        /// Copies the eight file names and the config entries only; RulesFileName,
        /// SearchesFileName, LsgFileName, FeatureFileName, Version and the model lists keep their
        /// defaults.
        /// </summary>
        public TemplateInfo(ITemplateInfo cloneme)
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            CodeFilename = cloneme.CodeFilename;
            PointFilename = cloneme.PointFilename;
            SymbolFilename = cloneme.SymbolFilename;
            Name = cloneme.Name;
            GiSFilename = cloneme.GiSFilename;
            LineFilename = cloneme.LineFilename;
            LayerFilename = cloneme.LayerFilename;
            GISDisplayFilename = cloneme.GISDisplayFilename;
            _configs.Clear();
            _folderprovider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            foreach (var config in cloneme.Configs)
                _configs.Add(config);
        }

        public string FullLayerFilename
        {
            get
            {
                // Each Full* property returns empty for an empty base name and otherwise appends
                // its fixed extension under ConfigFilesDir, e.g. LayerFilename "base" gives
                // ConfigFilesDir\base.lay. A null base name throws at Equals.
                if (LayerFilename.Equals(string.Empty)) return string.Empty;
                return Path.Combine(_folderprovider.ConfigFilesDir, LayerFilename + ".lay");
            }
        }

        public string FullLsgFileName
        {
            get
            {
                if (LsgFileName.Equals(string.Empty)) return string.Empty;
                return Path.Combine(_folderprovider.ConfigFilesDir, LsgFileName + ".txt");
            }
        }

        public string FullSymbolFilename
        {
            get
            {
                if (SymbolFilename.Equals(string.Empty)) return string.Empty;
                return Path.Combine(_folderprovider.ConfigFilesDir, SymbolFilename + ".sdn");
            }
        }

        public string FullGISFilename
        {
            get
            {
                if (GiSFilename.Equals(string.Empty)) return string.Empty;
                return Path.Combine(_folderprovider.ConfigFilesDir, GiSFilename + ".xsd");
            }
        }

        /// <summary>
        /// Shares GiSFilename with FullGISFilename, so a base of "roads" yields both roads.xsd and
        /// roads.xtt in the same directory.
        /// </summary>
        public string FullXttFilename
        {
            get
            {
                if (GiSFilename.Equals(string.Empty)) return string.Empty;
                return Path.Combine(_folderprovider.ConfigFilesDir, GiSFilename + ".xtt");
            }
        }

        public string FullRulesFileName
        {
            get
            {
                // IsNullOrEmpty is used here because RulesFileName starts out null, where Equals
                // would throw.
                if (string.IsNullOrEmpty(RulesFileName)) return string.Empty;
                return Path.Combine(_folderprovider.ConfigFilesDir, RulesFileName + ".txt");
            }
        }

        private List<string> _configs = new List<string>(0);

        public List<string> Configs
        {
            get { return _configs; }
            set
            {
                // Copies the given items into the existing list instead of replacing it, so a list
                // reference obtained earlier from the getter still sees the new entries; a null
                // value throws from AddRange.
                _configs.Clear();
                _configs.AddRange(value);
            }
        }

        public string FullCodeFilename
        {
            get
            {
                if (CodeFilename.Equals(string.Empty)) return string.Empty;
                return Path.Combine(_folderprovider.ConfigFilesDir, CodeFilename + ".txt");
            }
        }

        public string FullFeatureFileName
        {
            get
            {
                if (FeatureFileName.Equals(string.Empty)) return string.Empty;
                return Path.Combine(_folderprovider.ConfigFilesDir, FeatureFileName + ".txt");
            }
        }

        public string FullPointFilename
        {
            get
            {
                if (PointFilename.Equals(string.Empty)) return string.Empty;
                return Path.Combine(_folderprovider.ConfigFilesDir, PointFilename + ".txt");
            }
        }

        public string FullLineFilename
        {
            get
            {
                // Returns the empty LineFilename itself, which is the same empty result the other
                // path properties give.
                if (LineFilename.Equals(string.Empty)) return LineFilename;
                return Path.Combine(_folderprovider.ConfigFilesDir, LineFilename + ".txt");
            }
        }

        public string FullDisplayfilename
        {
            get
            {
                if (GISDisplayFilename.Equals(string.Empty)) return GISDisplayFilename;
                return Path.Combine(_folderprovider.ConfigFilesDir, GISDisplayFilename + ".txt");
            }
        }

        public bool IsComplete
        {
            get
            {
                // Checks seven names; GISDisplayFilename, RulesFileName and the version-1 fields
                // are not required, so a template counts as complete without them.
                return !(Name.Equals(string.Empty) ||
                         LayerFilename.Equals(string.Empty) ||
                         SymbolFilename.Equals(string.Empty) ||
                         GiSFilename.Equals(string.Empty) ||
                         CodeFilename.Equals(string.Empty) ||
                         PointFilename.Equals(string.Empty) ||
                         LineFilename.Equals(string.Empty));
            }
        }

        public string FullFilename
        {
            get
            {
                // With Name "road" the path is ConfigFilesDir\template.road.txt;
                // LoadFromFullFilename strips this prefix and extension again.
                if (Name.Equals(string.Empty)) return Name;
                return Path.Combine(_folderprovider.ConfigFilesDir, "template." + Name + ".txt");
            }
        }

        public bool Save()
        {
            // Without a name there is no target path, so nothing is written.
            if (Name.Equals(string.Empty)) return false;

            var lines = new List<string>(4);
            foreach (var line in _configs)
            {
                lines.Add("**" + line);
            }

            // These keys match the cases in Load, which compares them in lower case; no "v" line
            // is written, so a reload parses the file as version 0.
            lines.Add("C=" + CodeFilename);
            lines.Add("PS=" + PointFilename);
            lines.Add("LS=" + LineFilename);
            lines.Add("L=" + LayerFilename);
            lines.Add("G=" + GiSFilename);
            lines.Add("S=" + SymbolFilename);
            lines.Add("GD=" + GISDisplayFilename);
            lines.Add("R=RulesTxt");

            // The result reports only the text write; the archive step below runs even when the
            // write failed, and its exceptions are logged, not returned.
            var resultData =  SolvarixString.WriteTextListToFile(FullFilename, ref lines);
            try
            {
                CompressTemplate();
            }
            catch (Exception ex)
            {
                _diagnostics?.CommonDiagnostics(ex.Message, ex.StackTrace);
            }
            return resultData;
        }

        public bool LoadFromFullFilename(string fullfilename)
        {
            if (fullfilename.Equals(string.Empty)) return false;
            // Substring(9) drops the nine-character "template." prefix, so
            // "C:\cfg\template.road.txt" gives "template.road" and then "road". A name shorter
            // than nine characters after the extension is removed throws
            // ArgumentOutOfRangeException.
            var filename = SafePath.GetFileNameWithoutExtension(fullfilename);
            Name = filename.Substring(9);
            return Load(filename.Substring(9));
        }

        public bool Load(string templatename)
        {
            // Name is set and the configs are cleared before the file is read, so a failed read
            // still leaves this object renamed and without config entries.
            Name = templatename;
            if (Name.Equals(string.Empty)) return false;
            _configs.Clear();
            var lines = new List<string>();
            if (!SolvarixStringExtension.ReadTextListFromFile(FullFilename, ref lines))
                return false;

            #region  Version parsing
            // The version is taken from the first line whose text starts with "v" in any case, and
            // is the text after its first '='. A file with no such line is read as version 0. A "v"
            // line that has no '=', or a non-numeric version, fails here or in the parse below, so
            // Load returns false before any field is read.
            Version = lines.FirstOrDefault(x => x.ToLower().StartsWith("v"))?.Split('=').ToList()[1];
            // A template written by Save, which writes no "v" line, is read as version 0.
            int parsedversion = 0;
            if (Version != null && !int.TryParse(Version, out parsedversion)) return false;
            #endregion

            #region Set Default Styles
            // Only these two fields are reset; every other file name keeps its value from
            // construction or an earlier Load when the file has no line for it.
            this.PointFilename = "pointstyles";
            this.LineFilename = "linestyles";
            #endregion

            foreach (var line in lines)
            {
                // Lines are split at every '=', so a value containing '=' keeps only the part
                // before the next '='. A line whose key matches a case but has no '=' throws when
                // split[1] is read. Lines like "v=1" and blank lines fall to the default case and
                // are ignored unless they start with "**".
                var split = line.Split('=').ToList();
                #region Switch parsing
                // Keys are compared in lower case, so "PS" and "ps" name the same field.
                var parName = split[0].ToLower();
                switch (parName)
                {
                    case "ps":
                        PointFilename = split[1];
                        break;
                    case "ls":
                        LineFilename = split[1];
                        break;
                    case "gs":
                        SearchesFileName = split[1];
                        break;
                    case "l":
                        LayerFilename = split[1];
                        break;
                    case "g":
                        GiSFilename = split[1];
                        break;
                    case "s":
                        SymbolFilename = split[1];
                        break;
                    case "gd":
                        GISDisplayFilename = split[1];
                        break;
                    case "r":
                        RulesFileName = split[1];
                        break;
                    case "c":
                        CodeFilename = split[1];
                        break;
                    case "lsg":
                        // LSG and F entries are honoured only in files that declare version 1 or
                        // higher; in older files they are skipped.
                        if (parsedversion >= 1)
                            LsgFileName = split[1];
                        break;
                    case "f":
                        if (parsedversion >= 1)
                            FeatureFileName = split[1];
                        break;
                    default:
                        // A config entry keeps its "key=value" text once the "**" prefix is
                        // removed, e.g. "**SO_H=0.05" stores "SO_H=0.05"; its first split part
                        // still carries the "**", so it never matches a case above.
                        if (line.StartsWith("**"))
                            _configs.Add(line.Substring(2));
                        break;
                }
                #endregion
            }
            // Only a successful parse registers this object as the current template; the early
            // false returns above leave the earlier registration in place.
            Model.Model.Instance.ApplicationManager.iSolvarix.Templateinfo = (ITemplateInfo)this;
            return true;
        }

        public void AddOneConfig(String key)
        {
            var value = string.Empty;
            // Adds "key=value" only when the key exists in the global config store; missing keys
            // are skipped, so the list can end up shorter than the set of keys requested.
            if (Brimeto.Solvarix.Tools.config.FindEntry(key, ref value))
                _configs.Add(key + "=" + value);
        }

        public void IncludeConfig()
        {
            var oldinhibit = Brimeto.Solvarix.Tools.config.inhibitsave;
            if (oldinhibit == false)
            {
                Brimeto.Solvarix.Tools.config.inhibitsave = true;
            }

            if (oldinhibit == false)
            {
                Brimeto.Solvarix.Tools.config.inhibitsave = false;
            }

            // The list is rebuilt from scratch, so entries loaded from a file are replaced by the
            // current store values of the keys below.
            _configs.Clear();
            //this should only include configurations that affect translation from a legacy format into a non-legacy format
            AddOneConfig("TS_drErrorLimit");
            AddOneConfig("TS_VertErrorLimit");
            AddOneConfig("GPSP7_maxRMS_Green");
            AddOneConfig("GPSP7_maxRMS_Amber");
            AddOneConfig("GPSP7_fixmode");
            AddOneConfig("GPSP7_elev");
            AddOneConfig("GPSP7_1sigma");
            AddOneConfig("trav_am");
            AddOneConfig("trav_err");
            AddOneConfig("trav_errperp");
            AddOneConfig("SO_confirm");
            AddOneConfig("SO_ignorezero");
            AddOneConfig("SO_threshold");
            AddOneConfig("SO_ShowFineCircles");
            AddOneConfig("SO_H");
            AddOneConfig("SO_V");
            AddOneConfig("SOV_H");
            AddOneConfig("SOV_V");
            AddOneConfig("LegacyUNV");
            AddOneConfig("ExportTemplate");
        }

        public void UpdateConfigs()
        {
            var count = _configs.Count;
            for (int a = 0; a < count; a++)
            {
                // inhibitsave is forced to true during the updates and restored afterwards only if
                // it was false before, so a caller that had already set it keeps it set.
                var inhibitsave = Brimeto.Solvarix.Tools.config.inhibitsave;
                if (inhibitsave == false)
                {
                    Brimeto.Solvarix.Tools.config.inhibitsave = true;
                }

                foreach (var config in _configs)
                {
                    var key = string.Empty;
                    var value = string.Empty;
                    // Entries that SplitLineAtEquals rejects are skipped; key and value are
                    // trimmed before UpdateEntry, so surrounding spaces do not reach the store.
                    if (!SolvarixString.SplitLineAtEquals(config, ref key, ref value))
                        continue;
                    key = key.Trim();
                    value = value.Trim();
                    Brimeto.Solvarix.Tools.config.UpdateEntry(key, value);
                }
                if (inhibitsave == false)
                {
                    Brimeto.Solvarix.Tools.config.inhibitsave = false;
                }
            }
        }

        public string CompressTemplate()
        {
            // The flag decides both the archive format and its extension: template "road" becomes
            // template.road.txt.tzp via ZipContainer, or template.road.txt.ptz via GZipContainer.
            var extension = (Model.Model.Instance.ApplicationManager.useNewTemplateZipFormat == true) ? ".tzp" : ".ptz";
            var compresseddirectory = FullFilename + extension;
            var filestocompress = new List<string>();
            // Only files that exist are packed: the template text, code, .xsd, layer, line, point
            // and symbol files; the .xtt, display, rules, LSG and feature files are not included.
            // An empty name gives an empty path, which File.Exists reports as missing.
            if (FullFilename != null)
            {
                if (System.IO.File.Exists(FullFilename) == true)
                    filestocompress.Add(FullFilename);
            }
            if (FullCodeFilename != null)
            {
                if (System.IO.File.Exists(FullCodeFilename) == true)
                    filestocompress.Add(FullCodeFilename);
            }
            if (FullGISFilename != null)
            {
                if (System.IO.File.Exists(FullGISFilename) == true)
                    filestocompress.Add(FullGISFilename);
            }
            if (FullLayerFilename != null)
            {
                if (System.IO.File.Exists(FullLayerFilename) == true)
                    filestocompress.Add(FullLayerFilename);
            }
            if (FullLineFilename != null)
            {
                if (System.IO.File.Exists(FullLineFilename) == true)
                    filestocompress.Add(FullLineFilename);
            }
            if (FullPointFilename != null)
            {
                if (System.IO.File.Exists(FullPointFilename) == true)
                    filestocompress.Add(FullPointFilename);
            }
            if (FullSymbolFilename != null)
            {
                if (System.IO.File.Exists(FullSymbolFilename) == true)
                    filestocompress.Add(FullSymbolFilename);
            }

            try
            {
                if (Model.Model.Instance.ApplicationManager.useNewTemplateZipFormat == true)
                    ZipContainer.CompressFileListZip(_diagnostics, filestocompress.ToArray(), compresseddirectory);
                else
                    GZipContainer.CompressFileList(_diagnostics, filestocompress.ToArray(), compresseddirectory);
            }
            catch
            {
                // The exception is not rethrown; the empty string is the failure signal here, and
                // Save logs only exceptions that escape this method.
                _diagnostics.CommonDiagnostics("TemplateInfo: Can't compress file");
                return string.Empty;
            }
            if (FullFilename != null)
            {
                var fileinfo = new FileInfo(FullFilename);
                // The archive is given the template text file's last write time, so both carry the
                // same timestamp.
                File.SetLastWriteTime(compresseddirectory, fileinfo.LastWriteTime);
            }
            else
            {
                _diagnostics.CommonDiagnostics("TemplateInfo: Fullfilename is null");
                return string.Empty;
            }
            // Returns the archive path on success; Save does not use this value.
            return compresseddirectory;
        }

    }
}
