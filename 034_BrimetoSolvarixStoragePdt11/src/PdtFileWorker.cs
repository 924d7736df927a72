/*
 * Loads, saves and creates a project packed as a single .pdt archive in the Destination folder,
 * named after PdtName. ReadAll unpacks the archive into its member files and reads each one in
 * turn: the project file into ProjectDataContainer, then info, thumbnail, template, GIS schema and
 * GIS data, which are attached to that container. WriteAll goes the other way: it writes each part
 * to Destination, adds the project's local template files from the folder provider, and packs all
 * files that exist into the archive. CreateNew builds a fresh project from a global template and
 * packs it the same way. Every path is built from PdtName and Destination, so both must be set
 * before any of these calls.
 */
using System.Threading.Tasks;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Interface;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Core.Model.PointData;
using Brimeto.Solvarix.Storage.Core.Model.Projection;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Wms;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Brimeto.Solvarix.Storage.Pdt11.Types;
using Brimeto.Solvarix.Storage.Pdt11.DataXmlWorker;
using System.IO;
using System.Linq;
using System.Threading;
using Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker;
using System.Collections.Generic;
using System;

namespace Brimeto.Solvarix.Storage.Pdt11
{
    public partial class PdtFileWorker : IProjectWorker
    {
        /// <summary>
        /// Tag used to prefix warnings sent to diagnostics by AddDefaultProjectionStaticProperties.
        /// </summary>
        const string ConstLogTag = "[PdtFileWorker]";
        /// <summary>
        /// Inclusive upper bound of project file versions ReadAll accepts; a file reporting 4003 is
        /// refused as TooNewVersion.
        /// </summary>
        const int MaxSupportedPdnVersion = 4002;
        /// <summary>
        /// Inclusive lower bound of accepted project file versions; a file reporting 3033 is
        /// refused as TooOldVersion, while 3034 passes.
        /// </summary>
        const int MinSupportedPdnVersion = 3034;
        /// <summary>
        /// Diagnostics sink passed on to every sub-worker this class creates, so their messages go
        /// to the same place.
        /// </summary>
        readonly IDiagnostics.IDiagnostics _diagnostics;
        /// <summary>
        /// Supplies MySolvarixDir, where the local template files live that WriteAll packs and
        /// CreateNew writes.
        /// </summary>
        readonly IFolderProvider.IFolderProvider _folderProvider;

        /// <summary>
        /// Name of the PDT.
        /// </summary>
        string _pdtName;
        /// <summary>
        /// Path to folder containing the PDT
        /// </summary>
        string _destination;

        /// <summary>
        /// Project data read by ReadAll or supplied by the caller before WriteAll; WriteAll fills
        /// in missing static properties and point data on this object in place.
        /// </summary>
        public ProjectDataContainer ProjectDataContainer { get; set; }
        /// <summary>
        /// Template data obtained from TemplateFileWorker during ReadAll; ReadAll may replace its
        /// GIS definition list with the one from the archive's schema file.
        /// </summary>
        public TemplateDataContainer TemplateDataContainer { get; set; }
        /// <summary>
        /// Set only by ReadAll, which creates it after the project file has been read, because it
        /// needs the template file name stored in the project.
        /// </summary>
        public TemplateFileWorker TemplateFileWorker { get; private set; }

        /// <summary>
        /// These three flags are constant true for this worker.
        /// </summary>
        public bool RequiresRead => true;
        public bool RequiresWrite => true;
        public bool RequiresRecorder => true;

        /// <summary>
        /// Getter is private, so outside code can set the name but not read it back; ReadAll uses
        /// the field and WriteAll the property, both holding the same value.
        /// </summary>
        public string PdtName { private get => _pdtName; set => _pdtName = value; }
        public string Destination { private get => _destination; set => _destination = value; }

        /// <summary>
        /// Leaves PdtName and Destination unset; they must be assigned through their properties
        /// before ReadAll, WriteAll or CreateNew, since Path.Combine throws ArgumentNullException
        /// on a null Destination.
        /// </summary>
        public PdtFileWorker(IDiagnostics.IDiagnostics diagnostics, IFolderProvider.IFolderProvider folderProvider)
        {
            _diagnostics = diagnostics;
            _folderProvider = folderProvider;
        }

        /// <summary>
        /// Constructor used for serializing a PDT.
        /// </summary>
        /// <param name="diagnostics">Diagnostics service</param>
        /// <param name="folderProvider">Folder provider service</param>
        /// <param name="pdtName">PDT name</param>
        /// <param name="destination">Directory where the PDT is located</param>
        public PdtFileWorker(IDiagnostics.IDiagnostics diagnostics, IFolderProvider.IFolderProvider folderProvider, string pdtName, string destination)
        {
            _diagnostics = diagnostics;
            PdtName = pdtName;
            Destination = destination;
            _folderProvider = folderProvider;
        }

        /// <summary>
        /// Returns NoError only after every step succeeds; otherwise it returns the LoadingError of
        /// the first check that fails, leaving ProjectDataContainer possibly assigned but
        /// incomplete.
        /// </summary>
        public async Task<LoadingError> ReadAll(CancellationToken cancellationToken)
        {
            var workerInstance = this;

            List<string> newFiles;
            string projectFilePath;
            PdnFileWorker projectFileWorker;

            {
                OneFile oneFile = new OneFile(workerInstance._diagnostics);
                // With PdtName "Site" and Destination "proj" this is proj/Site.pdt; a missing
                // archive falls to the else branch and gives PdtZipInvalidFile.
                projectFilePath = Path.Combine(Destination, $"{_pdtName}.pdt");
                if (File.Exists(projectFilePath))
                {
                    // Unpacks the archive into Destination and returns the paths of the extracted
                    // files; it runs with CancellationToken.None, so the caller's token is first
                    // checked only after the project file has been read.
                    newFiles = oneFile.One2Many(projectFilePath,
                        SolvarixConversion.SurveyFileExtensionList(true), Destination, null, CancellationToken.None);
                    if (newFiles == null || !newFiles.Any())
                    {
                        return LoadingError.PdtZipInvalidFile;
                    }

                    // Project file
                    string filepath = newFiles.FirstOrDefault(x => x.EndsWith(".pdn"));
                    // The member ending in .pdn is the project file; it is read first because
                    // every later step depends on ProjectDataContainer.
                    projectFileWorker = new PdnFileWorker(workerInstance._diagnostics, _folderProvider, filepath);

                    {
                        // Deserialize project data
                        try
                        {
                            // Any exception while reading the project file is logged and reported
                            // as BadFormat rather than thrown to the caller.
                            await projectFileWorker.ReadAll(false, cancellationToken);
                        }
                        catch (Exception ex)
                        {
                            workerInstance._diagnostics.CommonDiagnostics(ex, ex.Message, DiagnosticsLevel.Error);
                            return LoadingError.BadFormat;
                        }

                        {
                            // Test if correct version etc
                            var version = projectFileWorker.PdnVersion;
                            // The version checks come before the status checks, so an out-of-range
                            // version is reported as TooNewVersion or TooOldVersion even when the
                            // status also signals a problem.
                            if ((int)version > MaxSupportedPdnVersion)
                            {
                                return LoadingError.TooNewVersion;
                            }

                            if ((int)version < MinSupportedPdnVersion)
                            {
                                return LoadingError.TooOldVersion;
                            }

                            // A project whose projection is a SolvarixProjectionPropertyModel is
                            // refused even when its version is in range. Only projections of
                            // another type continue to load.
                            if (projectFileWorker.ProjectDataContainer.ProjectionProperty is SolvarixProjectionPropertyModel)
                            {
                                return LoadingError.NotSupportedProjection;
                            }

                            // A file that read without throwing can still be flagged by the reader
                            // as corrupted or too new; these flags map to BadFormat and
                            // NotSupportedVersion.
                            if (projectFileWorker.ReadWriteFileStatus == ReadWriteFileStatusType.CurruptedFile)
                            {
                                return LoadingError.BadFormat;
                            }

                            if (projectFileWorker.ReadWriteFileStatus == ReadWriteFileStatusType.VersionTooHigh)
                            {
                                return LoadingError.NotSupportedVersion;
                            }

                            if (cancellationToken.IsCancellationRequested)
                            {
                                return LoadingError.ParsingAborted;
                            }
                        }

                        // Assigned only after all checks pass, so on a rejected file
                        // ProjectDataContainer keeps whatever value it had before.
                        workerInstance.ProjectDataContainer = projectFileWorker.ProjectDataContainer;
                    }


                    // Info file
                    {
                        // The info model replaces whatever the project file left in
                        // ProjectInfoModel.
                        string fileName = newFiles.FirstOrDefault(x => x.EndsWith("_INFO.xml"));
                        InfoXmlFileWorker infoXmlFileWorker = new InfoXmlFileWorker(workerInstance._diagnostics, fileName);
                        workerInstance.ProjectDataContainer.ProjectInfoModel = infoXmlFileWorker.ReadProjectInfoModel();
                    }


                    // Image file
                    {
                        // A png should exist
                        string png = newFiles.FirstOrDefault(x => x.EndsWith(".png"));

                        // The thumbnail is optional: when no .png was extracted, or reading it
                        // fails, loading goes on without image data, and a read failure is only
                        // logged.
                        if (File.Exists(png))
                        {
                            try
                            {
                                workerInstance.ProjectDataContainer.ProjectImageData = File.ReadAllBytes(png);
                            }
                            catch (Exception ex)
                            {
                                workerInstance._diagnostics.CommonDiagnostics(ex, "Error reading thumbnail", DiagnosticsLevel.Error);
                            }
                        }
                    }

                    // Template handling
                    TemplateFileWorker = new TemplateFileWorker(workerInstance._diagnostics,
                        _folderProvider, Path.GetFileNameWithoutExtension(projectFilePath),
                        workerInstance.ProjectDataContainer.SurveyStaticProperty.FileNameTemplate);

                    {
                        // Read template data from files
                        try
                        {
                            // Reads the template, copies its container to TemplateDataContainer,
                            // then feeds template values back into the survey static properties
                            // and writes the local lookup model; any exception in these four steps
                            // gives BadTemplateFormat.
                            await TemplateFileWorker.ReadAll(new DeserializeDataResult());
                            workerInstance.TemplateDataContainer = TemplateFileWorker.TemplateDataContainer;
                            TemplateFileWorker.UpdateSurveyStaticProperties(workerInstance.ProjectDataContainer.SurveyStaticProperty);
                            TemplateFileWorker.WriteLocalTemplateFileLookupModel(workerInstance.ProjectDataContainer.SurveyStaticProperty);
                        }
                        catch (Exception ex)
                        {
                            workerInstance._diagnostics.CommonDiagnostics(ex, ex.Message, DiagnosticsLevel.Error);
                            return LoadingError.BadTemplateFormat;
                        }

                        // Correct template?
                        if (TemplateFileWorker.TemplateVersion == TemplateVersion.UnknownVersion)
                        {
                            return LoadingError.BadTemplateFormat;
                        }

                        if (cancellationToken.IsCancellationRequested)
                        {
                            return LoadingError.ParsingAborted;
                        }

                        // Get stuff from template
                        {
                            // Get gis data
                            {
                                // Read gis file
                                string gisFile = newFiles.FirstOrDefault(x =>
                                    x.EndsWith("_SCHEMA.xml"));
                                // The schema file is optional; when present and holding at least
                                // one definition, its definitions replace the template's
                                // definitions, while an empty result keeps the template's own
                                // list.
                                if (!string.IsNullOrEmpty(gisFile))
                                {
                                    List<GisDefinitionModel> gisList =
                                        new TemplateGisFileWorker(workerInstance._diagnostics, gisFile)
                                            .ReadAllGisModelList();

                                    // Gis definitions
                                    if (gisList.Any())
                                    {
                                        workerInstance.TemplateDataContainer.GisDefinitionModelList.Clear();
                                        workerInstance.TemplateDataContainer.GisDefinitionModelList.AddRange(gisList);
                                    }
                                }
                            }

                            // Gis data
                            {
                                // GIS data is read after the schema step so that the definitions
                                // used for parsing already reflect the archive's schema file.
                                string dataXMLFilepath = newFiles.FirstOrDefault(x =>
                                    x.EndsWith("_DATA.xml"));

                                // The definitions come from TemplateFileWorker's container, the
                                // same container handed to TemplateDataContainer above.
                                var list = new DataXmlFileWorker(workerInstance._diagnostics,
                                    dataXMLFilepath,
                                    workerInstance.TemplateFileWorker.TemplateDataContainer
                                        .GisDefinitionModelList
                                ).ReadGisDataModelList();

                                // Records are appended to the project's list, not replacing it; a
                                // null result adds nothing.
                                if (list != null)
                                {
                                    workerInstance.ProjectDataContainer.GisDataModelList.AddRange(list);
                                }
                            }
                        }

                        // Template data is attached last, after the GIS definitions and data have
                        // been settled.
                        workerInstance.ProjectDataContainer.AddTemplateData(TemplateFileWorker.TemplateDataContainer);
                    }

                }
                else
                {
                    return LoadingError.PdtZipInvalidFile;
                }
            }
            return LoadingError.NoError;
        }

        /// <summary>
        /// Packs without deleting the member files it wrote.
        /// </summary>
        public bool WriteAll()
        {
            return WriteAll(false);
        }

        /// <summary>
        /// Writes the project of ProjectDataContainer to its files (project file, info, thumbnail,
        /// GIS data) and packs them with the project's local template files into
        /// Destination/PdtName.pdt. deleteOriginals is handed to the packer.
        /// </summary>
        public bool WriteAll(bool deleteOriginals)
        {
            // Paired with SaveProjectDiagnosticsFinish at the end, which reports the final packing
            // result.
            _diagnostics.SaveProjectDiagnosticsStart(PdtName, "PdtFileWorker.WriteAll()");

            // Ensures SurveyStaticProperty and PointData exist before the project file is written,
            // so a partly filled container can still be saved.
            AddDefaultProjectionStaticProperties(ProjectDataContainer);

            List<string> newFiles = new List<string>();

            // The project file is always written and always listed; for PdtName "Site" it is
            // Destination/Site.pdn.
            string projectFilePath = Path.Combine(Destination, $"{PdtName}.pdn");
            new PdnFileWorker(_diagnostics, _folderProvider, projectFilePath)
            {
                ProjectDataContainer = ProjectDataContainer
            }.WriteAll();
            newFiles.Add(projectFilePath);

            // Info and thumbnail files are written only when their data is present, so a missing
            // part simply leaves that file out of the archive.
            if (ProjectDataContainer.ProjectInfoModel != null)
            {
                string infoFilePath = Path.Combine(Destination, $"{PdtName}_INFO.xml");
                new InfoXmlFileWorker(_diagnostics, infoFilePath).WriteProjectInfoModel(ProjectDataContainer.ProjectInfoModel);
                newFiles.Add(infoFilePath);
            }

            if (ProjectDataContainer.ProjectImageData != null)
            {
                string pngFilePath = Path.Combine(Destination, $"{PdtName}.png");
                File.WriteAllBytes(pngFilePath, ProjectDataContainer.ProjectImageData);
                newFiles.Add(pngFilePath);
            }

            // The GIS data file is listed only when there are records and WriteGisRecordModelList
            // reports success; a failed write leaves it out of the archive instead of stopping the
            // save.
            if (ProjectDataContainer.GisDataModelList != null && ProjectDataContainer.GisDataModelList.Any()
                && WriteGisRecordModelList(ProjectDataContainer.GisDataModelList))
            {
                newFiles.Add(Path.Combine(Destination, $"{PdtName}_DATA.xml"));
            }

            // The local template files are named after the project (see TemplateLookupFileWorker).
            newFiles.AddRange(TemplateDataExtension.LocalTemplateFileExtension.Select(extension => Path.Combine(_folderProvider.MySolvarixDir, PdtName + extension)));

            // Drops empty paths and files that do not exist, such as template extensions the
            // project has no file for, so only real files are packed.
            newFiles = newFiles.Where(x => !string.IsNullOrEmpty(x) && File.Exists(x)).ToList();
            OneFile oneFile = new OneFile(_diagnostics);
            Many2OneResult many2OneResult = oneFile.Many2One(Path.Combine(Destination, PdtName + ".pdt"), newFiles, deleteOriginals);
            // A null packing result counts as a failed save.
            bool savedOk = many2OneResult != null && many2OneResult.SavedOk;

            _diagnostics.SaveProjectDiagnosticsFinish(savedOk, "PdtFileWorker.WriteAll()");
            return savedOk;
        }

        /// <summary>
        /// Creates the local template files, the info file and the project file, then packs them
        /// into Destination/PdtName.pdt; the packing result goes only to diagnostics, because the
        /// method returns no value.
        /// </summary>
        public async Task CreateNew(string templateName, string comments, string tags, string mapSource, string system,
            string zone, string datum, string geoid, double areaReductionHeight,
            AreaHeightReductionType areaHeightReductionType, bool useBrimetoGeodeticLibrary,
            byte[] brimetoGeodeticLibrarySettings, ProjectionReductionType projectionReductionType, string pointNumberId)
        {
            List<string> newFiles;
            string projectFilePath;
            PdnFileWorker projectFileWorker;

            _diagnostics.SaveProjectDiagnosticsStart(PdtName, "PdtFileWorker.CreateNew()");

            newFiles = new List<string>();

            TemplateLookupFileWorker templateLookupFileWorker =
                new TemplateLookupFileWorker(_diagnostics, _folderProvider);

            TemplateFileWorker localTemplateFileWorker =
                new TemplateFileWorker(_diagnostics, _folderProvider, PdtName, templateName);

            // Copies the named global template into local files for this project and returns their
            // paths, which become archive members; the out model describes the copied files.
            newFiles.AddRange(templateLookupFileWorker.WriteGlobalToLocal(PdtName, templateName,
                _folderProvider.MySolvarixDir, out TemplateFileLookupModel templateFileLookupModel));

            // For a Version11 template the local template is upgraded and its Lsg file is added to
            // the members; every other version only has its lookup model upgraded.
            if (templateFileLookupModel.TemplateVersion == TemplateVersion.Version11)
            {
                localTemplateFileWorker.UpgradeLocalTemplate(PdtName, templateFileLookupModel);
                templateLookupFileWorker.UpgradeLocalTemplateLookupModel(PdtName, templateName, templateFileLookupModel);
                newFiles.Add(templateFileLookupModel.Lsg);
            }
            else
            {
                templateLookupFileWorker.UpgradeLocalTemplateLookupModel(PdtName, templateName, templateFileLookupModel);
            }

            string newInfoFile = Path.Combine(Destination, $"{PdtName}_INFO.xml");

            // Write project info
            InfoXmlFileWorker infoXmlFileWorker =
                new InfoXmlFileWorker(_diagnostics, newInfoFile);

            // A new project gets the same current time as both creation and modification date.
            infoXmlFileWorker.WriteProjectInfoModel(
                new ProjectInfoModel
                {
                    CreationDate = DateTimeOffset.Now, LastModified = DateTimeOffset.Now,
                    Description = comments, Tags = tags
                });

            newFiles.Add(newInfoFile);

            projectFilePath = Path.Combine(Destination, $"{PdtName}.pdn");

            // The survey static properties come from the lookup worker's TemplateFileLookupModel
            // property, not from the out variable above.
            projectFileWorker = new PdnFileWorker(_diagnostics, _folderProvider, projectFilePath)
            {
                ProjectDataContainer = CreateProjectDataForNew(
                        GetSurveystaticPropertyModel(templateLookupFileWorker.TemplateFileLookupModel,
                            areaReductionHeight, areaHeightReductionType), mapSource, system, zone, datum, geoid,
                        brimetoGeodeticLibrarySettings, projectionReductionType, pointNumberId)
            };

            TemplateFileWorker templateFileWorker =
                new TemplateFileWorker(_diagnostics, _folderProvider, PdtName, templateName);

            // Read template
            await templateFileWorker.ReadAll(new DeserializeDataResult());

            projectFileWorker.ProjectDataContainer.AddTemplateData(templateFileWorker.TemplateDataContainer);

            projectFileWorker.WriteAll();
            newFiles.Add(projectFilePath);

            // Packs the collected files without deleting them.
            bool sanityCheck = CheckForExistingSolutionFiles(newFiles);
            _diagnostics.SaveProjectDiagnosticsFinish(sanityCheck, "PdtFileWorker.CreateNew()");
        }

        /// <summary>
        /// Always requests a projection from the geodetic library, so the result carries a
        /// TglProjectionPropertyModel; the WMS box starts with default minimum and maximum
        /// coordinates.
        /// </summary>
        public ProjectDataContainer CreateProjectDataForNew(
            SurveyStaticPropertyModel surveyStaticPropertyModel, string mapSource,
            string system, string zone, string datum, string geoid, byte[] brimetoGeodeticLibrarySettings,
            ProjectionReductionType projectionReductionType, string pointNumberId)
        {
            ProjectionPropertyModel projProp = GetDefaultProjectionProperty(system, zone, datum, geoid, true,
                brimetoGeodeticLibrarySettings, projectionReductionType);

            return new ProjectDataContainer
            {
                SurveyStaticProperty = surveyStaticPropertyModel,
                ProjectionProperty = projProp,
                PointData = CreatePointDataModel(pointNumberId),
                MapBackground = new MapBackgroundModel(),
                Wms = new WmsModel { Box = new RectangleBoxModel { MaximumCoordinateModel = new CoordinateModel(), MinimumCoordinateModel = new CoordinateModel() }, Source = mapSource },
                SurveyIdentification = new SurveyIdentificationModel(),
                RtcmOnlineTransformation = new RtcmOnlineTransformationModel()
            };
        }

        /// <summary>
        /// Fills only the parts that are null and logs a warning for each; existing values are left
        /// untouched.
        /// </summary>
        private void AddDefaultProjectionStaticProperties(ProjectDataContainer projectDataContainer)
        {
            if (projectDataContainer.SurveyStaticProperty == null)
            {
                _diagnostics.CommonDiagnostics(ConstLogTag,
                    "ProjectDataContainer.SurveyStaticProperty not assigned.", DiagnosticsLevel.Warning);
                // Default file names are derived from the project name; for "Site" the template
                // becomes Site.tem and the codes file Site.cod.
                projectDataContainer.SurveyStaticProperty = new SurveyStaticPropertyModel
                {
                    FileNameCodes = _pdtName + ".cod",
                    FilenameLsgpl = _pdtName + ".lsg",
                    FileNameSymbol = _pdtName + ".sdn",
                    FileNameTemplate = _pdtName + ".tem"
                };
            }

            if (projectDataContainer.PointData == null)
            {
                _diagnostics.CommonDiagnostics(ConstLogTag, "ProjectDataContainer.PointData not assigned.",
                    DiagnosticsLevel.Warning);
                // Default point data gets a null point number id.
                projectDataContainer.PointData = CreatePointDataModel(null);
            }
        }

        /// <summary>
        /// Creates the static property model from the template lookup data.
        /// </summary>
        /// <param name="templateLookupFileModel">Model of lookup data</param>
        /// <param name="averageHeight">Average projection height</param>
        /// <param name="reductionType">Area height reduction type</param>
        /// <returns>Static property model</returns>
        private SurveyStaticPropertyModel GetSurveystaticPropertyModel(TemplateFileLookupModel templateLookupFileModel,
            double averageHeight, AreaHeightReductionType reductionType)
        {
            // Without lookup data only the height and the reduction type are set, and every file
            // name stays unset.
            if (templateLookupFileModel == null)
            {
                return new SurveyStaticPropertyModel
                {
                    AvgProjectionHeight = averageHeight,
                    AreaHeightReductionType = reductionType,
                };
            }

            // Path.GetFileName keeps only the file name, so a lookup path of dir/Site.tem is
            // stored as Site.tem; the language value is copied unchanged.
            return new SurveyStaticPropertyModel
            {
                FileNameTemplate = Path.GetFileName(templateLookupFileModel.Name),
                FileNameCodes = Path.GetFileName(templateLookupFileModel.Feature),
                FileNameSchema = Path.GetFileName(templateLookupFileModel.Gis),
                FileNameSofCodes = Path.GetFileName(templateLookupFileModel.Sof),
                FileNameValidTests = Path.GetFileName(templateLookupFileModel.Rules),
                LocalLanguage = templateLookupFileModel.LanguageLocal,
                FileNameSymbol = Path.GetFileName(templateLookupFileModel.Symbol),
                FileNameGisDisplay = Path.GetFileName(templateLookupFileModel.GisDisplay),
                FilenameGisSearch = Path.GetFileName(templateLookupFileModel.GisSearch),
                FileNameLayer = Path.GetFileName(templateLookupFileModel.Layer),
                FileNamePointStyles = Path.GetFileName(templateLookupFileModel.Point),
                FileNameLineStyles = Path.GetFileName(templateLookupFileModel.Line),
                FilenameLsgpl = Path.GetFileName(templateLookupFileModel.Lsg),
                AvgProjectionHeight = averageHeight,
                AreaHeightReductionType = reductionType
            };
        }

        /// <summary>
        /// Returns a new model on each call, with an empty record list and its own annotation
        /// buffer, so two projects never share these lists.
        /// </summary>
        public static PointDataModel CreatePointDataModel(string pointNumberId)
        {
            PointDataModel retval = new PointDataModel
            {
                Version = 0,
                PointDataFormat = new PointDataFormatModel
                {
                    Format = PtnoFormat.Max22Precision0,
                    PointDataRecordModelList = new List<PointDataRecordModel>()
                },
                TextHeight = 1.0,
                TextWidth = 1.0,
                TextRotation = 0.0,
                AnnotationData = new byte[256]
            };
            // Takes a new text specification from GetDefaultTextSpecification, so the model's text
            // settings are not shared with other models.
            retval.TextSpecification = GetDefaultTextSpecification();
            retval.Hide = false;
            retval.Explode = false;
            retval.Spacer = false;
            retval.WinHide = false;
            retval.Id = 0;
            retval.IdString = pointNumberId;
            retval.ObsoleteData = new List<Tuple<long, long, string, string>>();
            return retval;
        }

        /// <summary>
        /// Builds a new object on every call, so a caller changing its returned value does not
        /// affect later defaults.
        /// </summary>
        private static TextSpecification GetDefaultTextSpecification()
        {
            return new TextSpecification { FontName = "Areal", Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Far, Angle = 0.0, DataVersion = 1, Height = 1.0, Mode = TextMode.TriBoxFixedGroup };
        }

        private ProjectionPropertyModel GetDefaultProjectionProperty(string system, string zone, string datum,
            string geoid, bool useBrimetoGeodeticLibrary, byte[] brimetoSettings, ProjectionReductionType projectionReductionType)
        {
            // When the flag is false no projection is created and null is returned;
            // CreateProjectDataForNew always passes true.
            if (useBrimetoGeodeticLibrary)
            {
                ProjectionPropertyModel result = new TglProjectionPropertyModel
                {
                    BaseDistanceUnitType = DistUnitType.METRES,
                    TglDistanceUnitType = DistUnitType.METRES,
                    SystemSelected = system,
                    ZoneSelected = zone,
                    DatumSelected = datum,
                    GeoidSelected = geoid,
                    BrimetoSettings = brimetoSettings
                };
                // Set after the initializer on the base-typed variable, so it applies to whichever
                // projection model was built.
                result.ProjectionReductionType = projectionReductionType;
                return result;
            }

            return null;
        }

        /// <summary>
        /// Same member filtering as WriteAll, followed by packing into Destination/PdtName.pdt with
        /// the member files kept; the packer's SavedOk is returned.
        /// </summary>
        private bool CheckForExistingSolutionFiles(List<string> newFiles)
        {
            newFiles = newFiles.Where(x => !string.IsNullOrEmpty(x) && File.Exists(x)).ToList();
            string pdtFilePath = Path.Combine(Destination, PdtName + ".pdt");
            OneFile oneFile = new OneFile(_diagnostics);
            return oneFile.Many2One(pdtFilePath, newFiles, false).SavedOk;
        }

        /// <summary>
        /// Returns true when the data file was written and false when any exception occurred; the
        /// exception is recorded in diagnostics and not rethrown, which lets WriteAll decide
        /// whether to pack the file.
        /// </summary>
        public bool WriteGisRecordModelList(List<GisRecordModel> gisRecordModelList)
        {
            bool retVal;

            // Progress goes to diagnostics in the stages preparing, running, then finished or
            // failed, each tagged with the file type and action.
            _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string> {
                { "FileType", "_DATA.xml" },
                { "Action", "writing data" },
                { "Status", "preparing" }
            });

            try
            {
                string newFilePath = Path.Combine(Destination, $"{PdtName}_DATA.xml");

                // No GIS definitions are passed, since this worker is used only for writing.
                DataXmlFileWorker dataXmlFileWorker =
                    new DataXmlFileWorker(_diagnostics, newFilePath, null);

                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string> {
                    { "FileType", "_DATA.xml" },
                    { "Action", "writing data" },
                    { "Status", "running" }
                });

                dataXmlFileWorker.WriteGisDataModelList(gisRecordModelList);

                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string> {
                    { "FileType", "_DATA.xml" },
                    { "Action", "writing data" },
                    { "Status", "finished" }
                });

                retVal = true;
            }
            catch (Exception e)
            {
                // The failure entry adds the full exception text under the key Exception.
                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string> {
                    { "FileType", "_DATA.xml" },
                    { "Action", "writing data" },
                    { "Status", "failed" },
                    { "Exception", e.ToString() }
                });
                retVal = false;
            }

            return retVal;
        }

    }
}
