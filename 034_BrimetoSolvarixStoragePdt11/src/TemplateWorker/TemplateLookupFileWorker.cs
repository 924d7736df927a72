/*
 * Finds, validates, writes and upgrades the small key=value text files that list a template's
 * companion files, such as schema, feature codes, symbols and LSG. Reading takes one of two
 * routes: a local project's .tem file plus files named after the project with fixed extensions, or
 * a global .txt whose lines such as "G=name" give base names that are resolved against the root
 * folder with fixed extensions. Both routes build a TemplateFileLookupModel and keep it only when
 * the validator for its version finds the required entries. The global writers work from the
 * shared TemplateFileLookupModel property, so the local-write overloads, which fill it, must run
 * first if the global writers are to see their values. Keys are matched case-insensitively against
 * the first line that starts with the key and '='.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    public partial class TemplateLookupFileWorker
    {
        /// <summary>
        /// Tag used on diagnostics from the local read; the global read reports under its own
        /// method name instead.
        /// </summary>
        private const string DIAGNOSTICS_TAG = "[TemplateLookupFileWorker]";
        /// <summary>
        /// Supplies ConfigFilesDir, the folder used by the global writers and by the upgrade.
        /// </summary>
        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider _folderProvider;
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;

        public TemplateLookupFileWorker(Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics,
            Brimeto.Solvarix.IFolderProvider.IFolderProvider folderProvider)
        {
            _diagnostics = diagnostics;
            _folderProvider = folderProvider;
        }

        /// <summary>
        /// Reads the version from a local .tem file; a missing file, a missing key or a value that
        /// Enum.TryParse rejects all give Unknown rather than an exception.
        /// </summary>
        private TemplateVersion GetVersion(string localTemplateFileNameFull)
        {
            if (!File.Exists(localTemplateFileNameFull))
                return TemplateVersion.Unknown;

            var lines = File.ReadAllLines(localTemplateFileNameFull).ToList();
            TemplateVersion version;

            // Keys are matched in lower case, so a "V=" line is found by "v". Enum.TryParse
            // accepts the number written by the writers below, so "V=" followed by the integer of
            // Solvarix11 reads back as Solvarix11.
            return Enum.TryParse(GetValue(lines, "v"), out version) ? version : TemplateVersion.Unknown;
        }

        // ReSharper disable once FunctionComplexityOverflow
        public TemplateFileLookupModel ReadLocalTemplateFileLookupModel(string rootPath, string projectName)
        {
            // The .tem file is the anchor: without it no other companion file is looked for, and
            // null is returned after a diagnostic.
            var localTemplateFileNameFull = GetFileFullPath(rootPath, projectName, ".tem");
            if (string.IsNullOrEmpty(localTemplateFileNameFull))
            {
                _diagnostics.CommonDiagnostics(DIAGNOSTICS_TAG,
                    $"Project \"{projectName}\" does not contain a valid Template");
                return null;
            }

            var templateVersion = GetVersion(localTemplateFileNameFull);

            // Each companion is probed as rootPath/projectName plus a fixed extension and left
            // null when absent, e.g. project "Roads" gives Gis = root/Roads.xsd only if that file
            // exists. Layer, Point and Line are not set here, so the outcome rests on the
            // validator chosen by the version read above.
            var localTemplateFileLookupModel = new TemplateFileLookupModel
            {
                TemplateVersion = templateVersion,
                Name = localTemplateFileNameFull,
                Gis = GetFileFullPath(rootPath, projectName, ".xsd"),
                Xtt = GetFileFullPath(rootPath, projectName, ".xtt"),
                Feature = GetFileFullPath(rootPath, projectName, ".cod"),
                Symbol = GetFileFullPath(rootPath, projectName, ".sdn"),
                Lsg = GetFileFullPath(rootPath, projectName, ".lsg"),
                Sof = GetFileFullPath(rootPath, projectName, ".sof"),
                Rules = GetFileFullPath(rootPath, projectName, ".rul"),
                GisSearch = GetFileFullPath(rootPath, projectName, ".gsl"),
                GisDisplay = GetFileFullPath(rootPath, projectName, ".gdl")
            };

            if (!TemplateFileLookupModelIsValid(localTemplateFileLookupModel))
            {
                _diagnostics.CommonDiagnostics(DIAGNOSTICS_TAG,
                    $"Project \"{projectName}\" does not contain a valid Template");
                return null;
            }

            return localTemplateFileLookupModel;
        }

        /// <summary>
        /// Returns the combined path only when the file exists, so callers use null both for "not
        /// found" and as the empty entry in the model.
        /// </summary>
        private string GetFileFullPath(string rootPath, string projectName, string extension)
        {
            var fileNameFull = Path.Combine(rootPath, projectName + extension);
            return File.Exists(fileNameFull) ? fileNameFull : null;
        }

        // ReSharper disable once FunctionComplexityOverflow
        public TemplateFileLookupModel ReadGlobalTemplateFileLookupModel(string rootPath, string templateName)
        {
            // The name is lengthened before the lookup, and that lengthened name is also the one
            // shown in the diagnostic below.
            templateName = templateName.GetLongTemplateName();
            var fileNameFull = GetFileFullPath(rootPath, templateName, ".txt");
            // A missing global file returns null without a diagnostic, unlike the local read.
            if (string.IsNullOrEmpty(fileNameFull))
                return null;
            var lines = File.ReadAllLines(fileNameFull).ToList();
            var templateVersion = TemplateVersion.Unknown;
            TemplateVersion compTemplateVersion;
            if (Enum.TryParse(GetValue(lines, "v"), out compTemplateVersion))
                templateVersion = compTemplateVersion;
            // Both an unparsable V value and a missing V line end as Template10, so files written
            // by WriteGlobalTemplateFile10, which have no V line, read back as Template10, and the
            // Unknown case in the validator is not reached from here.
            if (templateVersion == TemplateVersion.Unknown)
                templateVersion = TemplateVersion.Template10;

            // Each entry keeps the base name from its key's value and adds a fixed extension, e.g.
            // "F=codes_Roads.cod" becomes root/codes_Roads.txt, kept only if that file exists. Gis
            // and Xtt share the "g" key; Point and Line ignore the file and use pointstyles.txt
            // and linestyles.txt in the root folder.
            var templateFileLookupModel = new TemplateFileLookupModel
            {
                Name = GetFileName(fileNameFull, lines),
                TemplateVersion = templateVersion,
                Gis = CheckOnFileSystem(rootPath, lines, "g", ".xsd"),
                Xtt = CheckOnFileSystem(rootPath, lines, "g", ".xtt"),
                Layer = CheckOnFileSystem(rootPath, lines, "l", ".lay"),
                Feature = CheckOnFileSystem(rootPath, lines, "f", ".txt"),
                Symbol = CheckOnFileSystem(rootPath, lines, "s", ".sdn"),
                Lsg = CheckOnFileSystem(rootPath, lines, "lsg", ".txt"),
                Sof = CheckOnFileSystem(rootPath, lines, "sof", ".sof"),
                Rules = CheckOnFileSystem(rootPath, lines, "r", ".txt"),
                GisSearch = CheckOnFileSystem(rootPath, lines, "gs", ".txt"),
                GisDisplay = CheckOnFileSystem(rootPath, lines, "gd", ".txt"),
                Point = GetFileFullPath(rootPath, "pointstyles", ".txt"),
                Line = GetFileFullPath(rootPath, "linestyles", ".txt")
            };

            // Template10 files name the feature file under "C" instead of "F", as
            // WriteGlobalTemplateFile10 writes them, so "c" is tried only when "F" gave nothing.
            if (string.IsNullOrEmpty(templateFileLookupModel.Feature))
                templateFileLookupModel.Feature = CheckOnFileSystem(rootPath, lines, "c", ".txt");
            if (!TemplateFileLookupModelIsValid(templateFileLookupModel))
            {
                _diagnostics.CommonDiagnostics("ReadGlobalTemplateFileLookupModel",
                    $"template \"{templateName}\" is not valid");
                return null;
            }

            return templateFileLookupModel;
        }

        /// <summary>
        /// Writes the shared TemplateFileLookupModel, as left by an earlier call, to
        /// template.&lt;projectName&gt;.txt in the config folder, overwriting any existing file,
        /// and returns that path.
        /// </summary>
        public string WriteGlobalTemplateFileLookupModel(string projectName)
        {
            var localTemplateFileNameFull = Path.Combine(_folderProvider.ConfigFilesDir, $"template.{projectName}.txt");
            WriteGlobalTemplateFile(localTemplateFileNameFull);
            
            return localTemplateFileNameFull;
        }
        
        /// <summary>
        /// Same path as the method above, but written in the Template10 layout, which has no
        /// version line.
        /// </summary>
        public string WriteGlobalTemplateFileLookupModel10(string projectName)
        {
            var localTemplateFileNameFull = Path.Combine(_folderProvider.ConfigFilesDir, $"template.{projectName}.txt");
            WriteGlobalTemplateFile10(localTemplateFileNameFull);
            
            return localTemplateFileNameFull;
        }
        
        private void WriteGlobalTemplateFile(string templateNameFullPath)
        {
            // Values are written as bare base names without folder or extension, because the
            // reader adds the folder and a per-key extension again. A null entry makes
            // Path.GetFileNameWithoutExtension return null and string.Concat then writes the key
            // with an empty value, e.g. "GD=", which the reader treats as absent.
            var lines = new List<string>
            {
                $"V={(int)TemplateFileLookupModel.TemplateVersion}",
                string.Concat("F=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Feature)),
                string.Concat("LSG=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Lsg)),
                string.Concat("S=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Symbol)),
                string.Concat("G=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Gis)),
                string.Concat("GD=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.GisDisplay)),
                string.Concat("R=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Rules)),
                string.Concat("GS=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.GisSearch))
            };
            
            File.WriteAllLines(templateNameFullPath, lines);
        }
        
        /// <summary>
        /// Writes only L, S, G and C with no V line; the global read then falls back to Template10.
        /// </summary>
        private void WriteGlobalTemplateFile10(string templateNameFullPath)
        {
            var lines = new List<string>
            {
                string.Concat("L=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Layer)),
                string.Concat("S=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Symbol)),
                string.Concat("G=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Gis)),
                string.Concat("C=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Feature))
            };
            File.WriteAllLines(templateNameFullPath, lines);
        }

        /// <summary>
        /// Replaces the shared TemplateFileLookupModel before calling the single-argument overload,
        /// so a later WriteGlobalTemplateFileLookupModel writes these same names.
        /// </summary>
        public void WriteLocalTemplateFileLookupModel(string templateName, string fileNameSchema, string fileNameCodes, string fileNameSymbol,
            string fileNameLsgpl, string fileNameGisDisplay, string fileNameGisSearch, string fileNameRules,
            string fileNameSofCodes, string localLanguage)
        {
            // Local files written through this overload are always marked Solvarix11.
            TemplateFileLookupModel = new TemplateFileLookupModel
            {
                TemplateVersion = TemplateVersion.Solvarix11,
                Gis = fileNameSchema,
                Feature = fileNameCodes,
                Symbol = fileNameSymbol,
                Lsg = fileNameLsgpl,
                GisDisplay = fileNameGisDisplay,
                GisSearch = fileNameGisSearch,
                Rules = fileNameRules,
                Sof = fileNameSofCodes,
                LanguageLocal = localLanguage
            };
            WriteLocalTemplateFileLookupModel(templateName);
        }
        
        /// <summary>
        /// Replaces the shared model before the local write, so a following
        /// WriteGlobalTemplateFileLookupModel writes these same names.
        /// </summary>
        public void WriteLocalTemplateFileLookupModel(string projectName, SurveyStaticPropertyModel surveyStaticProperty)
        {
            // Local files written through this overload are always marked Solvarix11. The fields are
            // taken from the survey's static properties.
            TemplateFileLookupModel = new TemplateFileLookupModel
            {
                TemplateVersion = TemplateVersion.Solvarix11,
                Gis = surveyStaticProperty.FileNameSchema,
                Feature = surveyStaticProperty.FileNameCodes,
                Symbol = surveyStaticProperty.FileNameSymbol,
                Lsg = surveyStaticProperty.FilenameLsgpl,
                GisDisplay = surveyStaticProperty.FileNameGisDisplay,
                GisSearch = surveyStaticProperty.FilenameGisSearch,
                Rules = surveyStaticProperty.FileNameValidTests,
                Sof = surveyStaticProperty.FileNameSofCodes,
                LanguageLocal = surveyStaticProperty.LocalLanguage
            };
            WriteLocalTemplateFileLookupModel(projectName);
        }

        /// <summary>
        /// Dispatches on the version: Template10 and Solvarix11 each have their own required set,
        /// Unknown passes if either set is complete, and any other enum value fails.
        /// </summary>
        private bool TemplateFileLookupModelIsValid(TemplateFileLookupModel templateFileLookupModel) {
                if (templateFileLookupModel == null)
                    return false;
                switch (templateFileLookupModel.TemplateVersion)
                {
                    case TemplateVersion.Template10:
                        return TemplateFileLookupModelIsValidTemplate10(templateFileLookupModel);
                    case TemplateVersion.Solvarix11:
                        return TemplateFileLookupModelIsValidSolvarix(templateFileLookupModel);
                    case TemplateVersion.Unknown:
                        return TemplateFileLookupModelIsValidSolvarix(templateFileLookupModel) || TemplateFileLookupModelIsValidTemplate10(templateFileLookupModel);
                    default:
                        return false;
                }
            }

            /// <summary>
            /// Template10 needs six entries, including Layer and the point and line style files,
            /// none of which the Solvarix11 check asks for.
            /// </summary>
            private bool TemplateFileLookupModelIsValidTemplate10(TemplateFileLookupModel templateFileLookupModel) {
                return !string.IsNullOrEmpty(templateFileLookupModel.Gis) &&
                       !string.IsNullOrEmpty(templateFileLookupModel.Feature) &&
                       !string.IsNullOrEmpty(templateFileLookupModel.Symbol) &&
                       !string.IsNullOrEmpty(templateFileLookupModel.Layer) &&
                       !string.IsNullOrEmpty(templateFileLookupModel.Point) &&
                       !string.IsNullOrEmpty(templateFileLookupModel.Line);
            }

            /// <summary>
            /// Solvarix11 needs the LSG file in place of the layer and style files. Rules, search,
            /// display and SOF files stay optional.
            /// </summary>
            private bool TemplateFileLookupModelIsValidSolvarix(TemplateFileLookupModel templateFileLookupModel) {
                return !string.IsNullOrEmpty(templateFileLookupModel.Gis) &&
                       !string.IsNullOrEmpty(templateFileLookupModel.Feature) &&
                       !string.IsNullOrEmpty(templateFileLookupModel.Symbol) &&
                       !string.IsNullOrEmpty(templateFileLookupModel.Lsg);
            }

            /// <summary>
            /// Derives the display name in three steps. A file named "template.Roads.txt", with the
            /// prefix in any case, gives "Roads". Otherwise the "F" value, then the "C" value, is
            /// used when it contains '_', taking the part after the last one, e.g. "codes_Roads"
            /// gives "Roads". If none applies, the full path passed in is returned unchanged.
            /// </summary>
            private string GetFileName(string fullFileName, List<string> lines) {
                var nameFile = string.IsNullOrEmpty(fullFileName) ? string.Empty : Path.GetFileName(fullFileName);

                if (nameFile.ToLower().StartsWith("template.")) {
                    return Path.GetFileNameWithoutExtension(nameFile.Substring("template.".Length));
                }

                // A value without '_' is passed over here and the "C" key is tried next.
                var templateNameFromTypeFile = GetValue(lines, "f");

                if (templateNameFromTypeFile != null) {
                    if (templateNameFromTypeFile.Contains("_")){
                        return templateNameFromTypeFile.Split('_').Last();
                    }
                }

                templateNameFromTypeFile = GetValue(lines, "c");

                if (templateNameFromTypeFile != null) {
                    if (templateNameFromTypeFile.Contains("_"))
                        return templateNameFromTypeFile.Split('_').Last();
                }
                
                return fullFileName;
            }

            /// <summary>
            /// Returns the resolved path only if the file exists; File.Exists returns false for a
            /// null path, so a missing key also ends as null.
            /// </summary>
            private string CheckOnFileSystem(string rootPath, List<string> lines, string typeFile, string extention)
            {
                var fileName = GetFileFullName(rootPath, lines, typeFile, extention);

                if (File.Exists(fileName))
                    return fileName;

                return null;
            }

            private string GetFileFullName(
                string rootPath,
                List<string> lines,
                string typeFile,
                string extention)
            {
                // Only the base name of the value is kept, so any folder or extension written
                // after the '=' is replaced by rootPath and the extension passed in.
                var fileName = GetValue(lines, typeFile);
                var shortFileName = Path.GetFileNameWithoutExtension(fileName);

                // An absent key or an empty value such as "S=" yields no path.
                if (string.IsNullOrEmpty(shortFileName))
                    return null;

                return Path.Combine(rootPath, shortFileName + extention);
            }

            /// <summary>
            /// Finds the first line whose lower-cased text starts with the key plus '=', so "g"
            /// matches "G=" but not "GD=" or "GS=", and "s" does not match "SOF=". Callers pass
            /// lower-case keys. The value is the text between the first and second '=', anything
            /// after a second '=' is dropped, and null comes back when no line matches.
            /// </summary>
            private string GetValue(List<string> lines, string stringKey) {
                var value = lines.FirstOrDefault(l => l.ToLower().StartsWith(stringKey + "="));

                return value == null ? null : value.Split('=')[1];
            }

        /// <summary>
        /// Builds a new Solvarix11 global template at newTemplateName from the existing file at
        /// templateName, keeping its companion names but pointing F at newFeatureName. Nothing
        /// happens unless templateName is the path of an existing file.
        /// </summary>
        public void WriteNewGlobalTemplateFromLocalFile(
            string rootPath,
            string templateName,
            string newTemplateName,
            string newFeatureName)
        {
            if (String.IsNullOrEmpty(templateName) || !File.Exists(templateName))
                return;

            var templateNameOut = String.Empty;
            var standardPath = Path.GetDirectoryName(templateName);

            // When the source lies outside rootPath, it is first copied into rootPath as
            // template.<base name>.txt, overwriting, so that a template file sits where the read
            // below looks.
            if (!rootPath.ToLower().Equals(standardPath?.ToLower()))
            {
                templateNameOut = Path.Combine(
                    rootPath, "template." + Path.GetFileNameWithoutExtension(templateName) + ".txt");
                File.Copy(templateName, templateNameOut, true);
            }

            // Companion paths are resolved and checked against rootPath; if the template fails to
            // read or validate, nothing is written.
            var templateFileLookupModel = ReadGlobalTemplateFileLookupModel(
                rootPath,
                Path.GetFileNameWithoutExtension(templateName));

            if (templateFileLookupModel == null)
                return;

            // Unlike the fixed layout of WriteGlobalTemplateFile, entries missing from the source
            // are left out instead of written empty, and SOF is carried over; Layer, Point and
            // Line are not written.
            var newLines = new List<string>
            {
                $"V={(int)TemplateVersion.Solvarix11}",

            };

            // The feature entry is kept only if the source had one, but its value comes from
            // newFeatureName, e.g. "codes_New.txt" writes "F=codes_New".
            if (!String.IsNullOrEmpty(templateFileLookupModel.Feature))
                newLines.Add("F=" + Path.GetFileNameWithoutExtension(newFeatureName));
            if (!String.IsNullOrEmpty(templateFileLookupModel.Lsg))
                newLines.Add("LSG=" + Path.GetFileNameWithoutExtension(templateFileLookupModel.Lsg));
            if (!String.IsNullOrEmpty(templateFileLookupModel.Symbol))
                newLines.Add("S=" + Path.GetFileNameWithoutExtension(templateFileLookupModel.Symbol));
            if (!String.IsNullOrEmpty(templateFileLookupModel.Gis))
                newLines.Add("G=" + Path.GetFileNameWithoutExtension(templateFileLookupModel.Gis));
            if (!String.IsNullOrEmpty(templateFileLookupModel.GisDisplay))
                newLines.Add("GD=" + Path.GetFileNameWithoutExtension(templateFileLookupModel.GisDisplay));
            if (!String.IsNullOrEmpty(templateFileLookupModel.GisSearch))
                newLines.Add("GS=" + Path.GetFileNameWithoutExtension(templateFileLookupModel.GisSearch));
            if (!String.IsNullOrEmpty(templateFileLookupModel.Rules))
                newLines.Add("R=" + Path.GetFileNameWithoutExtension(templateFileLookupModel.Rules));

            if (!String.IsNullOrEmpty(templateFileLookupModel.Sof))
                newLines.Add("SOF=" + Path.GetFileNameWithoutExtension(templateFileLookupModel.Sof));

            // Only the copy made above is deleted; when the source was already in rootPath,
            // templateNameOut stays empty and the source is left alone.
            if (!String.IsNullOrEmpty(templateNameOut))
            {
                if (File.Exists(templateNameOut))
                {
                    File.Delete(templateNameOut);
                }
            }

            // Overwrites any file already at newTemplateName.
            File.WriteAllLines(newTemplateName, newLines);
        }

        /// <summary>
        /// Returns true when the destination already exists, without copying over it even though
        /// the copy itself passes overwrite. A missing source or a copy that throws returns false,
        /// with the exception sent to diagnostics; the final check reports whether the destination
        /// is now present.
        /// </summary>
        private bool CopyFile(string pathFrom, string pathTo)
        {
            if (File.Exists(pathTo))
                return true;

            if (!File.Exists(pathFrom))
                return false;

            try
            {
                File.Copy(pathFrom, pathTo, true);
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex);
                return false;
            }

            if (!File.Exists(pathTo))
                return false;

            return true;
        }

        /// <summary>
        /// Marks a global template in the config folder as Solvarix11 and appends extra lines. The
        /// file must exist: otherwise the lookup gives null and File.ReadAllLines throws.
        /// </summary>
        public void UpgradeGlobalTemplateLookupModel(string templateName, List<string> newEntries)
        {
            templateName = templateName.GetShortTemplateName();
            var templateFileFullPath = GetFileFullPath(_folderProvider.ConfigFilesDir, templateName, ".txt");

            var templateFileContent = File.ReadAllLines(templateFileFullPath).ToList();

            // The first line starting with 'v' in any case, not only "V=", is taken as the version
            // line. A Template10 file of L, S, G and C lines has none, so a V line with the
            // Solvarix11 number is inserted at the top; it then reads back as Solvarix11 and needs
            // an LSG entry to validate.
            var index = templateFileContent.FindIndex(t => t.StartsWith("v", StringComparison.InvariantCultureIgnoreCase));

            if (index < 0)
                templateFileContent.Insert(0, $"V={(int)TemplateVersion.Solvarix11}");
            else
                templateFileContent[index] = $"V={(int)TemplateVersion.Solvarix11}";

            // Entries are appended as given; since the reader takes the first matching line, an
            // appended key that already exists earlier in the file is ignored on reading.
            if (newEntries != null)
                templateFileContent.AddRange(newEntries);

            File.WriteAllLines(templateFileFullPath, templateFileContent);
        }
        
        /// <summary>
        /// Shared model read by the global writers and replaced by the local-write overloads; it
        /// starts as a freshly constructed model.
        /// </summary>
        public TemplateFileLookupModel TemplateFileLookupModel { get; set; } = new TemplateFileLookupModel();
    }
}
