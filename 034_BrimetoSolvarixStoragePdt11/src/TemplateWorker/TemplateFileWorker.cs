/*
 * Loads a project's template into the TemplateDataContainer inherited from TemplateWorkerBase, and
 * writes parts of it back. ReadAll finds the template lookup, local first and then global, and
 * turns a version-1 global template into an upgraded local copy. It then reads each part file the
 * lookup names into the container and records a FileReadStatusType for each part in the caller's
 * DeserializeDataResult. The lookup found by ReadAll is kept in _templateFileLookupModel, and
 * almost every other method reads it, returning NotFound, Failed, false or nothing when it is
 * still null. So ReadAll has to run before saving, restoring or mapping file names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.GisDisplay;
using Brimeto.Solvarix.Storage.Core.Model.GisSearch;
using Brimeto.Solvarix.Storage.Core.Model.Rules;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Storage.Pdt11.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "For better traceability only.")]
    public class TemplateFileWorker : TemplateWorkerBase
    {
        /// <summary>
        /// Source label that several methods pass to CommonDiagnostics; some messages use other
        /// labels.
        /// </summary>
        private const string Tag = "[TemplateFileWorker]";

        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly IFolderProvider.IFolderProvider _folderProvider;
        private readonly string _templateName;
        private readonly string _projectName;

        /// <summary>
        /// Stays null until ReadAll finds a lookup. It holds the path of each template part.
        /// SaveFeatureGroupModelList changes its Feature path in memory without rewriting the
        /// lookup file.
        /// </summary>
        private TemplateFileLookupModel _templateFileLookupModel;

        private string TemplateName { get { return _templateName; } }

        private string ProjectName { get { return _projectName; } }

        /// <summary>
        /// Null or empty projectName or templateName throws ArgumentException. diagnostics and
        /// folderProvider are stored before that check and are not checked for null.
        /// </summary>
        public TemplateFileWorker(IDiagnostics.IDiagnostics diagnostics,
            IFolderProvider.IFolderProvider folderProvider,
            string projectName,
            string templateName)
        {
            _diagnostics = diagnostics;
            _folderProvider = folderProvider;

            if (string.IsNullOrEmpty(templateName) ||
                string.IsNullOrEmpty(projectName))
            {
                throw new ArgumentException("templateName or projectName needs to be set");
            }

            _projectName = projectName;
            _templateName = templateName;
        }

        /// <summary>
        /// Fills the passed result and returns that same instance. Parts that are never reached
        /// keep whatever values the caller gave them.
        /// </summary>
        public override async Task<DeserializeDataResult> ReadAll(DeserializeDataResult deserializeDataResult)
        {
            var result = deserializeDataResult;

            await Task.Delay(0);

            // load templateLookup (search in ConfigFiles (Global) and MySolvarixDir (Local))
            var thisWorker = new TemplateLookupFileWorker(_diagnostics, _folderProvider);
            // The local lookup in MySolvarixDir takes precedence; the global lookup under
            // ConfigFilesDir is read only when no local one exists for this project.
            _templateFileLookupModel = thisWorker.ReadLocalTemplateFileLookupModel(_folderProvider.MySolvarixDir, ProjectName);
            if (_templateFileLookupModel == null)
            {
                _templateFileLookupModel = thisWorker.ReadGlobalTemplateFileLookupModel(_folderProvider.ConfigFilesDir, TemplateName);

                // Only a version-1 global lookup is copied into MySolvarixDir and upgraded. A
                // global lookup of any other version is used where it is, with no local copy.
                if (_templateFileLookupModel != null && _templateFileLookupModel.TemplateVersion == TemplateVersion.Version1)
                {
                    // WriteGlobalToLocal replaces the model with the local copy through its out
                    // parameter. UpgradeLocalTemplate then changes the part files and the model's
                    // fields in memory, and UpgradeLocalTemplateLookupModel stores the upgraded
                    // model. The re-read picks up that stored version, and if it returns null the
                    // status below becomes Partly.
                    thisWorker.WriteGlobalToLocal(ProjectName, TemplateName, _folderProvider.MySolvarixDir, out _templateFileLookupModel);
                    UpgradeLocalTemplate(ProjectName, _templateFileLookupModel);
                    thisWorker.UpgradeLocalTemplateLookupModel(ProjectName, TemplateName, _templateFileLookupModel);
                    _templateFileLookupModel = thisWorker.ReadLocalTemplateFileLookupModel(_folderProvider.MySolvarixDir, ProjectName);
                }
            }

            // A missing lookup counts as Partly, while a lookup whose Name file is absent counts
            // as NotFound, as does each part below whose file is absent.
            if (_templateFileLookupModel == null)
            {
                result.TemplateDefinition = FileReadStatusType.Partly;
            }
            else if (File.Exists(_templateFileLookupModel.Name))
            {
                result.TemplateDefinition = FileReadStatusType.Success;
            }
            else
            {
                result.TemplateDefinition = FileReadStatusType.NotFound;
            }

            // On this early return no part is read, so TemplateDefinition is the only field of the
            // result set here.
            if (_templateFileLookupModel == null)
            {
                _diagnostics.CommonDiagnostics("TemplateFileWorker.ReadAll:", "not able to find a valid template for project:" + ProjectName + ", template:" + TemplateName, DiagnosticsLevel.Normal);
                return result;
            }
            // Carries the lookup's version into the inherited TemplateVersion; Merge later copies
            // it between workers.
            TemplateVersion = _templateFileLookupModel.TemplateVersion;

            result.GisDisplayDefinition = ReadGisDisplayDefinition();
            result.GisDefinition = ReadGisDefinition();
            // One worker collects everything from the Layer, Point, Line and Lsg files below,
            // since any mix of them may be present. Its lists are copied into the container only
            // after all four reads.
            var thisTemplateLsgFileWorker = new TemplateLsgFileWorker(_diagnostics);
            result.GisSearch = ReadGisSearch();
            result.Rules = ReadRules();
            result.Symbols = ReadSymbols();
            // Has to come after ReadGisDefinition, because it works on the GisDefinitionModelList
            // that call has just filled.
            result.GisTreeDefinition = ReadGisTreeDefinition();

            // The layer reader is also given the Feature path, even though the features themselves
            // are read later by ReadFeature.
            if (!string.IsNullOrEmpty(_templateFileLookupModel.Layer))
            {
                thisTemplateLsgFileWorker.ReadAllLayerV1(_templateFileLookupModel.Layer, _templateFileLookupModel.Feature);
            }

            if (!string.IsNullOrEmpty(_templateFileLookupModel.Point))
            {
                thisTemplateLsgFileWorker.ReadAllPointStylesV1(_templateFileLookupModel.Point);
            }

            if (!string.IsNullOrEmpty(_templateFileLookupModel.Line))
            {
                thisTemplateLsgFileWorker.ReadAllLineStylesV1(_templateFileLookupModel.Line);
            }

            if (!string.IsNullOrEmpty(_templateFileLookupModel.Lsg))
            {
                thisTemplateLsgFileWorker.ReadAll(_templateFileLookupModel.Lsg);
            }

            if (thisTemplateLsgFileWorker.GroupModelList != null)
            {
                TemplateDataContainer.GroupModelList.AddRange(thisTemplateLsgFileWorker.GroupModelList);
            }

            if (thisTemplateLsgFileWorker.LayerModelList != null)
            {
                TemplateDataContainer.LayerModelList.AddRange(thisTemplateLsgFileWorker.LayerModelList);
            }

            if (thisTemplateLsgFileWorker.StyleModelList != null)
            {
                TemplateDataContainer.StyleModelList.AddRange(thisTemplateLsgFileWorker.StyleModelList);
            }

            // Judged on the container, so entries already there before this call count too. Groups
            // are not considered. For example, 3 layers and 0 styles gives Partly, and 3 layers
            // with 1 style gives Success.
            if (!TemplateDataContainer.LayerModelList.Any() || !TemplateDataContainer.StyleModelList.Any())
            {
                result.Lsg = FileReadStatusType.Partly;
            }
            else
            {
                result.Lsg = FileReadStatusType.Success;
            }

            // The point and line draw lists are copied after the Lsg status is set and have no
            // effect on it.
            if (thisTemplateLsgFileWorker.StylePointDrawModelList != null)
            {
                TemplateDataContainer.StylePointDrawModelList.AddRange(thisTemplateLsgFileWorker.StylePointDrawModelList);
            }

            if (thisTemplateLsgFileWorker.StyleLineDrawModelList != null)
            {
                TemplateDataContainer.StyleLineDrawModelList.AddRange(thisTemplateLsgFileWorker.StyleLineDrawModelList);
            }

            // Read last, after the styles are in TemplateDataContainer, which is handed to the
            // feature worker.
            result.Feature = ReadFeature();

            return result;
        }

        /// <summary>
        /// Drops the in-memory feature groups and reloads them from the lookup's Feature file. With
        /// no lookup or an empty Feature path, the list is left empty.
        /// </summary>
        public override void RestoreFeatureGroupModelList()
        {
            var list = TemplateDataContainer.FeatureGroupModelList;

            list.Clear(); //make sure it's empty

            var thisTemplateFeatureFileWorker = new TemplateFeatureFileWorker(_diagnostics, TemplateDataContainer);
            var templateFileLookupModel = _templateFileLookupModel;

            if (templateFileLookupModel != null && !string.IsNullOrEmpty(_templateFileLookupModel.Feature))
            {
                TemplateDataContainer.FeatureGroupModelList.AddRange(thisTemplateFeatureFileWorker.ReadFeatureGroupModelList(_templateFileLookupModel.Feature));
            }
        }

        #region private utility functions

        /// <summary>
        /// Every Read method below follows one status pattern. NotFound means no lookup, an empty
        /// path or a missing file, and nothing is added. Partly means the reader returned null, or
        /// threw and the exception was logged. Success means the data went into the container.
        /// </summary>
        private FileReadStatusType ReadSymbols()
        {
            var templateFileLookupModel = _templateFileLookupModel;

            if (templateFileLookupModel == null || string.IsNullOrEmpty(_templateFileLookupModel.Symbol) || !File.Exists(_templateFileLookupModel.Symbol))
            {
                return FileReadStatusType.NotFound;
            }

            try
            {
                // Symbol files are read with the project-file reader. The symbols are then taken
                // from that worker's own ProjectDataContainer, not from this template's container.
                var worker = new PdnFileWorker(_diagnostics, _folderProvider, _templateFileLookupModel.Symbol);

                worker.ReadAllSymbols();

                var symbols = worker.ProjectDataContainer.SymbolModelList;
                if (symbols == null)
                {
                    return FileReadStatusType.Partly;
                }
                TemplateDataContainer.SymbolModelList.AddRange(symbols);

                return FileReadStatusType.Success;
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e, "Error loading symbols", DiagnosticsLevel.Normal);
            }

            return FileReadStatusType.Partly;
        }

        /// <summary>
        /// Same status pattern as ReadSymbols; the schema models are appended to
        /// GisDefinitionModelList.
        /// </summary>
        private FileReadStatusType ReadGisDefinition()
        {
            var templateFileLookupModel = _templateFileLookupModel;

            if (templateFileLookupModel == null || string.IsNullOrEmpty(_templateFileLookupModel.Gis) || !File.Exists(_templateFileLookupModel.Gis))
            {
                return FileReadStatusType.NotFound;
            }

            try
            {
                var thisTemplateGisFileWorker = new TemplateGisFileWorker(_diagnostics, _templateFileLookupModel.Gis);
                var list = thisTemplateGisFileWorker.ReadAllGisModelList();
                if (list == null)
                {
                    return FileReadStatusType.Partly;
                }

                TemplateDataContainer.GisDefinitionModelList.AddRange(list);
                return FileReadStatusType.Success;
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e, "Error loading gisSchema", DiagnosticsLevel.Normal);
            }

            return FileReadStatusType.Partly;
        }

        /// <summary>
        /// Writes the container's GisDefinitionModelList to the lookup's Gis path and logs progress
        /// as preparing, running, finished or failed entries. With no lookup or no Gis path it
        /// returns false right after "preparing", with no failed entry. An exception is caught,
        /// logged with its text as "failed", and returned as false.
        /// </summary>
        public override bool WriteGisSchema()
        {
            _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string> { { "FileType", "_SCHEMA.xml" }, { "Action", "writing data" }, { "Status", "preparing" } });
            if (_templateFileLookupModel == null || string.IsNullOrEmpty(_templateFileLookupModel.Gis))
            {
                return false;
            }

            try
            {
                var gisWorker = new TemplateGisFileWorker(_diagnostics, _templateFileLookupModel.Gis);
                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string> { { "FileType", "_SCHEMA.xml" }, { "Action", "writing data" }, { "Status", "running" } });
                gisWorker.WriteAll(TemplateDataContainer.GisDefinitionModelList);

                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string> { { "FileType", "_SCHEMA.xml" }, { "Action", "writing data" }, { "Status", "finished" } });

                return true;
            }
            catch (Exception exception)
            {
                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string> { { "FileType", "_SCHEMA.xml" }, { "Action", "writing data" }, { "Status", "failed" }, { "Exception", exception.ToString() } });
                return false;
            }
        }

        /// <summary>
        /// Unlike the other readers it appends nothing itself. The worker gets the container's list
        /// by ref, and because the local is never assigned back, only changes made to that list
        /// object reach the container. Any exception gives Partly.
        /// </summary>
        private FileReadStatusType ReadGisTreeDefinition()
        {
            var templateFileLookupModel = _templateFileLookupModel;

            if (templateFileLookupModel == null || string.IsNullOrEmpty(_templateFileLookupModel.Xtt) || !File.Exists(_templateFileLookupModel.Xtt))
            {
                return FileReadStatusType.NotFound;
            }

            var gisModelList = TemplateDataContainer.GisDefinitionModelList;
            try
            {
                var thisTemplateXttFileWorker = new TemplateXttFileWorker(_diagnostics);
                thisTemplateXttFileWorker.ReadAll(_templateFileLookupModel.Xtt, ref gisModelList);
                return FileReadStatusType.Success;
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e, "Error reading gisTreeStore", DiagnosticsLevel.Normal);
                return FileReadStatusType.Partly;
            }
        }

        /// <summary>
        /// Same status pattern as ReadSymbols; this reader takes no diagnostics, so only this
        /// method logs its errors.
        /// </summary>
        private FileReadStatusType ReadGisDisplayDefinition()
        {
            var templateFileLookupModel = _templateFileLookupModel;

            if (templateFileLookupModel == null || string.IsNullOrEmpty(_templateFileLookupModel.GisDisplay) || !File.Exists(_templateFileLookupModel.GisDisplay))
            {
                return FileReadStatusType.NotFound;
            }
            try
            {
                var thisTemplateGisDisplayFileWorker = new TemplateGisDisplayFileWorker(_templateFileLookupModel.GisDisplay);
                var list = thisTemplateGisDisplayFileWorker.ReadAllGisDisplayModelList();
                if (list == null)
                {
                    return FileReadStatusType.Partly;
                }
                TemplateDataContainer.GisDisplayModelList.AddRange(list);
                return FileReadStatusType.Success;
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e, "Error reading gisDefinition", DiagnosticsLevel.Normal);
            }

            return FileReadStatusType.Partly;
        }

        /// <summary>
        /// Replaces RulesModel instead of appending to it. A model whose RuleDataModelList is null
        /// counts as Partly and leaves the previous RulesModel in place.
        /// </summary>
        private FileReadStatusType ReadRules()
        {
            var templateFileLookupModel = _templateFileLookupModel;

            if (templateFileLookupModel == null || string.IsNullOrEmpty(_templateFileLookupModel.Rules) || !File.Exists(_templateFileLookupModel.Rules))
            {
                return FileReadStatusType.NotFound;
            }
            try
            {
                var rules = new TemplateRulesFileWorker().ReadRuleModelList(_templateFileLookupModel.Rules);
                if (rules == null ||
                    rules.RuleDataModelList == null)
                {
                    return FileReadStatusType.Partly;
                }
                TemplateDataContainer.RulesModel = rules;
                return FileReadStatusType.Success;
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e, "Error reading rules", DiagnosticsLevel.Normal);
            }

            return FileReadStatusType.Partly;
        }

        /// <summary>
        /// Same status pattern as ReadSymbols; the definitions are appended to
        /// GisSearchDefinitionModelList.
        /// </summary>
        private FileReadStatusType ReadGisSearch()
        {
            var templateFileLookupModel = _templateFileLookupModel;

            if (templateFileLookupModel == null || string.IsNullOrEmpty(_templateFileLookupModel.GisSearch) || !File.Exists(_templateFileLookupModel.GisSearch))
            {
                return FileReadStatusType.NotFound;
            }
            try
            {
                var thisTemplateSearchFileWorker = new TemplateSearchFileWorker();
                var list = thisTemplateSearchFileWorker.ReadAll(_templateFileLookupModel.GisSearch);
                if (list == null)
                {
                    return FileReadStatusType.Partly;
                }
                TemplateDataContainer.GisSearchDefinitionModelList.AddRange(list);
                return FileReadStatusType.Success;
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e, "Error reading gis search", DiagnosticsLevel.Normal);
            }

            return FileReadStatusType.Partly;
        }

        /// <summary>
        /// Same status pattern as ReadSymbols. The feature worker gets the whole container, and the
        /// groups it returns are appended to FeatureGroupModelList.
        /// </summary>
        private FileReadStatusType ReadFeature()
        {
            var templateFileLookupModel = _templateFileLookupModel;

            if (templateFileLookupModel == null || string.IsNullOrEmpty(_templateFileLookupModel.Feature) || !File.Exists(_templateFileLookupModel.Feature))
            {
                return FileReadStatusType.NotFound;
            }
            try
            {
                var thisTemplateFeatureFileWorker = new TemplateFeatureFileWorker(_diagnostics, TemplateDataContainer);
                var groups = thisTemplateFeatureFileWorker.ReadFeatureGroupModelList(_templateFileLookupModel.Feature);
                if (groups == null)
                {
                    return FileReadStatusType.Partly;
                }
                TemplateDataContainer.FeatureGroupModelList.AddRange(groups);
                return FileReadStatusType.Success;
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e, "Error reading features", DiagnosticsLevel.Normal);
            }

            return FileReadStatusType.Partly;
        }


        /// <summary>
        /// With newName null or empty, the feature list is written to the current Feature path and
        /// the result is Successful, or Failed if there is no lookup or path. A non-empty newName
        /// moves the local file to ProjectName.cod. It then either returns SavedLocally, when a
        /// global lookup file of that name already exists, or also writes a global feature file and
        /// a new global template. A non-empty newName with no lookup falls through to Failed.
        /// </summary>
        public override ProcessFeatureSaveResult SaveFeatureGroupModelList(string newName = null)
        {
            var templateFileGlobalNameLong = string.Empty;
            var templateFileGlobalFeaturePathLong = string.Empty;
            var createNewFeatureFile = false;
            if (newName != null)
            {
                if (_templateFileLookupModel != null && !string.IsNullOrEmpty(newName))
                {
                    createNewFeatureFile = true;
                    var directoryName = Path.GetDirectoryName(_templateFileLookupModel.Feature);

                    if (string.IsNullOrEmpty(directoryName) || !Directory.Exists(directoryName))
                    {
                        _diagnostics.CommonDiagnostics(Tag, "Trying to save Feature file, but directory does not exist: " + directoryName, DiagnosticsLevel.Normal);
                        return ProcessFeatureSaveResult.Failed;
                    }

                    // Create the new feature file name in the directory of the current feature file.
                    var newFeatureFileName = Path.Combine(directoryName, ProjectName + ".cod");
                    // Removing an older file at this path first means none of its content
                    // survives, however the writer treats an existing file.
                    if (File.Exists(newFeatureFileName))
                    {
                        File.Delete(newFeatureFileName);
                    }
                    // From here on, later saves and RestoreFeatureGroupModelList on this instance
                    // use the new path. This holds even when SavedLocally is returned below.
                    _templateFileLookupModel.Feature = newFeatureFileName;

                    // Find file names for the template and feature file lookups in the config file directory based on the new name.
                    var configFilesDir = _folderProvider.ConfigFilesDir;
                    var newNameLong = newName.GetLongTemplateName();
                    templateFileGlobalNameLong = Path.Combine(configFilesDir, newNameLong + ".txt");
                    // For example, with newName "Road" and ProjectName "P1", a Feature of
                    // C:\t\x.cod becomes C:\t\P1.cod and the global feature file is
                    // ConfigFilesDir\features_Road.txt. The template lookup name comes from
                    // GetLongTemplateName.
                    templateFileGlobalFeaturePathLong = Path.Combine(configFilesDir, "features_" + newName + ".txt");

                    // if one of the two lookup files already exists, no new global template is created.
                    if (File.Exists(templateFileGlobalNameLong) || File.Exists(templateFileGlobalFeaturePathLong))
                    {
                        // SavedLocally is returned after the feature data is written to the new
                        // local file, without creating a global template.
                        new TemplateFeatureFileWorker(_diagnostics, TemplateDataContainer).WriteFeatureGroupModelList(_templateFileLookupModel.Feature, TemplateDataContainer.FeatureGroupModelList, false);
                        return ProcessFeatureSaveResult.SavedLocally;
                    }
                }
            }

            if (_templateFileLookupModel == null || string.IsNullOrEmpty(_templateFileLookupModel.Feature))
            {
                return ProcessFeatureSaveResult.Failed;
            }

            var thisTemplateFeatureFileWorker = new TemplateFeatureFileWorker(_diagnostics, TemplateDataContainer);
            thisTemplateFeatureFileWorker.WriteFeatureGroupModelList(_templateFileLookupModel.Feature, TemplateDataContainer.FeatureGroupModelList, false);
            if (createNewFeatureFile)
            {
                if (string.IsNullOrEmpty(templateFileGlobalNameLong) || string.IsNullOrEmpty(templateFileGlobalFeaturePathLong))
                {
                    return ProcessFeatureSaveResult.Failed;
                }
                // The same feature list is written a second time, to the global features file, so
                // the new global template starts with the local content.
                thisTemplateFeatureFileWorker.WriteFeatureGroupModelList(templateFileGlobalFeaturePathLong, TemplateDataContainer.FeatureGroupModelList, false);
                var configFilesDir = _folderProvider.ConfigFilesDir;

                var templateLookupFileWorker = new TemplateLookupFileWorker(_diagnostics, _folderProvider);
                // Builds the global template from the local lookup file at Name and points it at
                // the two new global paths.
                templateLookupFileWorker.WriteNewGlobalTemplateFromLocalFile(configFilesDir, _templateFileLookupModel.Name, templateFileGlobalNameLong, templateFileGlobalFeaturePathLong);
            }
            return ProcessFeatureSaveResult.Successful;
        }

        /// <summary>
        /// Creates the project's local template in MySolvarixDir from the project's own data, for
        /// a project whose template is missing: the symbols, groups, layers and styles of its .pdn
        /// become the .sdn and .lsg, its GIS schema (_SCHEMA.xml, when present) the .xsd, an empty
        /// feature list the .cod, and a version-11 .tem points to them. The files are named after
        /// the project, so the next Combine packs them with it.
        /// </summary>
        public async Task AutoCreateTemplate(string projectName)
        {
            var rootPath = _folderProvider.MySolvarixDir;

            var projectFileWorker = new PdnFileWorker(_diagnostics, _folderProvider, Path.Combine(rootPath, projectName + ProjectDataExtension.Pdn));
            // Loads the whole project first; the symbols, groups, layers, styles and schema below
            // all come from this container.
            await projectFileWorker.ReadAll(false, default);
            var projectDataContainer = projectFileWorker.ProjectDataContainer;

            var symbolFileName = Path.Combine(rootPath, projectName + TemplateDataExtension.Sdn);
            var symbolFileWorker = new PdnFileWorker(_diagnostics, _folderProvider, symbolFileName);
            // A fresh worker bound to the .sdn path receives only the project's symbols, so
            // WriteAllSymbols writes those and nothing else.
            symbolFileWorker.ProjectDataContainer.SymbolModelList.AddRange(projectDataContainer.SymbolModelList);
            symbolFileWorker.WriteAllSymbols();

            var lsgFileName = Path.Combine(rootPath, projectName + TemplateDataExtension.Lsg);
            var lsgFileWorker = new TemplateLsgFileWorker(_diagnostics);
            lsgFileWorker.GroupModelList.AddRange(projectDataContainer.GroupModelList);
            lsgFileWorker.LayerModelList.AddRange(projectDataContainer.LayerModelList);
            lsgFileWorker.StyleModelList.AddRange(projectDataContainer.StyleModelList);
            // The default point and line styles are added after the project's groups, layers and
            // styles and before the .lsg is written.
            lsgFileWorker.CreateDefaultPointAndLineStyles();
            lsgFileWorker.WriteAll(lsgFileName);

            // When there is no _SCHEMA.xml, this empty list is still written, so the .xsd file
            // exists either way.
            var gisDefinitionModelList = new List<GisDefinitionModel>();
            var schemaFileName = Path.Combine(rootPath, projectName + ProjectDataExtension.SchemaXml);
            if (File.Exists(schemaFileName))
            {
                gisDefinitionModelList = new TemplateGisFileWorker(_diagnostics, schemaFileName).ReadAllGisModelList();
            }
            var gisFileName = Path.Combine(rootPath, projectName + TemplateDataExtension.Xsd);
            new TemplateGisFileWorker(_diagnostics, gisFileName).WriteAll(gisDefinitionModelList);

            var featureFileName = Path.Combine(rootPath, projectName + TemplateDataExtension.Cod);
            // The .cod always starts with no feature groups, whatever the project contains.
            new TemplateFeatureFileWorker(_diagnostics, TemplateDataContainer).WriteFeatureGroupModelList(featureFileName, new List<FeatureGroupModel>());

            var templateLookupFileWorker = new TemplateLookupFileWorker(_diagnostics, _folderProvider);
            // The lookup is only written. This instance's _templateFileLookupModel stays as it
            // was, so a later ReadAll has to load the new template. GisDisplay, GisSearch, Rules
            // and Xtt are left unset, and ReadAll will report them NotFound.
            templateLookupFileWorker.UpgradeLocalTemplateLookupModel(projectName, TemplateName, new TemplateFileLookupModel
            {
                TemplateVersion = TemplateVersion.Solvarix11,
                Name = Path.Combine(rootPath, projectName + TemplateDataExtension.Tem),
                Gis = gisFileName,
                Feature = featureFileName,
                Symbol = symbolFileName,
                Lsg = lsgFileName
            });

            _diagnostics.CommonDiagnostics(Tag, "Template created from project " + projectName, DiagnosticsLevel.Normal);
        }

        /// <summary>
        /// Upgrades a local template from version 1 to version 2.
        /// </summary>
        public void UpgradeLocalTemplate(string projectName, TemplateFileLookupModel templateFileLookupModel)
        {
            // Has no effect unless the model is Version1. It changes the passed model in memory,
            // setting Feature, LanguageLocal and TemplateVersion. The caller has to store the
            // model, as ReadAll does with UpgradeLocalTemplateLookupModel.
            if (templateFileLookupModel.TemplateVersion == TemplateVersion.Version1)
            {
                _diagnostics.CommonDiagnostics(Tag, "Upgrading template from Version 1", DiagnosticsLevel.Normal);

                var lsgFileName = projectName + ".lsg";
                // The new lsg file always goes into MySolvarixDir under the project name, for
                // example P1.lsg, wherever the old part files are.
                var lsgFileFullName = Path.Combine(_folderProvider.MySolvarixDir, lsgFileName);

                var lsgFileWorker = new TemplateLsgFileWorker(_diagnostics);
                lsgFileWorker.UpgradeToLsgTemplate(templateFileLookupModel, lsgFileFullName);

                // string.Replace changes every case-sensitive "codes" in the whole path. For
                // example, C:\t\codes_T.txt becomes C:\t\features_T.txt, and a path without
                // "codes" keeps the same name for source and target.
                var featurePath = templateFileLookupModel.Feature.Replace("codes", "features");
                var templateDataContainer = new TemplateDataContainer();

                // The lsg upgrade has to run first, because its styles are handed to the feature
                // upgrade through this separate container. This instance's TemplateDataContainer
                // is not touched.
                templateDataContainer.StyleModelList.AddRange(lsgFileWorker.StyleModelList);

                var thisTemplateFeatureFileWorker = new TemplateFeatureFileWorker(_diagnostics, templateDataContainer);
                thisTemplateFeatureFileWorker.UpgradeToFeatureV3(templateFileLookupModel.Feature, featurePath);
                templateFileLookupModel.Feature = featurePath;

                // The GIS file is upgraded in place at the model's Gis path, and the language it
                // reports is copied into the model.
                var gisWorker = new TemplateGisFileWorker(_diagnostics, templateFileLookupModel.Gis);
                gisWorker.UpgradeGisTemplate();
                templateFileLookupModel.LanguageLocal = gisWorker.LanguageLocal;

                templateFileLookupModel.TemplateVersion = TemplateVersion.Version2;
            }
        }

        /// <summary>
        /// A null value is logged and ignored. Otherwise the other worker's TemplateVersion
        /// replaces this one before the containers are merged.
        /// </summary>
        public void Merge(TemplateFileWorker value)
        {
            if (value == null)
            {
                _diagnostics.CommonDiagnostics(Tag, "Merge not possible with null value!", DiagnosticsLevel.Normal);
                return;
            }

            TemplateVersion = value.TemplateVersion;
            TemplateDataContainer.Merge(value.TemplateDataContainer);
        }

        /// <summary>
        /// For each part path set in the lookup, sets the matching property to a fixed prefix, the
        /// short template name and an extension. Parts that are not set leave their property
        /// unchanged, and Xtt, Layer, Point and Line are never mapped. For example, if
        /// GetShortTemplateName returns "Roads", the results are features_Roads.txt and
        /// symbol_Roads.sdn.
        /// </summary>
        public void UpdateSurveyStaticProperties(SurveyStaticPropertyModel surveyStaticProperty)
        {
            var templateFileLookupModel = _templateFileLookupModel;
            if (templateFileLookupModel == null)
            {
                _diagnostics.CommonDiagnostics("UpdateSurveyStaticProperties", "Template is not assigned", DiagnosticsLevel.Normal);
                return;
            }

            var templateShortName = TemplateName.GetShortTemplateName();
            if (!string.IsNullOrEmpty(_templateFileLookupModel.Feature))
            {
                // Only bare file names are stored, with no directory, whatever path the lookup
                // holds.
                surveyStaticProperty.FileNameCodes = "features_" + templateShortName + ".txt";
            }
            if (!string.IsNullOrEmpty(_templateFileLookupModel.Lsg))
            {
                surveyStaticProperty.FilenameLsgpl = "lsgpl_" + templateShortName + ".txt";
            }
            if (!string.IsNullOrEmpty(_templateFileLookupModel.Symbol))
            {
                surveyStaticProperty.FileNameSymbol = "symbol_" + templateShortName + ".sdn";
            }
            if (!string.IsNullOrEmpty(_templateFileLookupModel.Gis))
            {
                surveyStaticProperty.FileNameSchema = "gis_" + templateShortName + ".xsd";
            }
            if (!string.IsNullOrEmpty(_templateFileLookupModel.GisDisplay))
            {
                surveyStaticProperty.FileNameGisDisplay = "gislist_" + templateShortName + ".txt";
            }
            if (!string.IsNullOrEmpty(_templateFileLookupModel.GisSearch))
            {
                surveyStaticProperty.FilenameGisSearch = "gisdef_" + templateShortName + ".txt";
            }
            if (!string.IsNullOrEmpty(_templateFileLookupModel.Rules))
            {
                surveyStaticProperty.FileNameValidTests = "rules_" + templateShortName + ".txt";
            }
            if (!string.IsNullOrEmpty(_templateFileLookupModel.Sof))
            {
                surveyStaticProperty.FileNameSofCodes = "sof_" + templateShortName + ".txt";
            }
        }

        /// <summary>
        /// Mirrors UpdateSurveyStaticProperties: the property file names become a Version2 lookup
        /// saved as the local lookup of ProjectName. Name and Xtt are not set, and
        /// _templateFileLookupModel is not updated.
        /// </summary>
        public void WriteLocalTemplateFileLookupModel(SurveyStaticPropertyModel surveyStaticProperty)
        {
            var worker = new TemplateLookupFileWorker(_diagnostics, _folderProvider);

            var templateFileLookupModel = new TemplateFileLookupModel
            {
                TemplateVersion = TemplateVersion.Version2,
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

            // The worker writes the model assigned to this property, so it has to be set before
            // the write call.
            worker.TemplateFileLookupModel = templateFileLookupModel;
            worker.WriteLocalTemplateFileLookupModel(ProjectName);
        }

        #endregion
    }
}
