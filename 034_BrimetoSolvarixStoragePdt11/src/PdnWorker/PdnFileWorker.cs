/*
 * Reads and writes a Pdn project file as one sequential binary stream. Reading fills the shared
 * ProjectDataContainer inherited from ProjectDataWorkerBase, and writing takes its contents back
 * out. ReadAll checks the version header, then passes one PdnBinaryReader through a chain of
 * section workers in a fixed order, each continuing where the previous one stopped; WriteAll walks
 * the same order with a PdnBinaryWriter. Version problems are reported through
 * InvalidVersionEvent, and ReadWriteFileStatus advances at each stage so the stage reached stays
 * visible after a stop. ReadAllSymbols and WriteAllSymbols handle a shorter file of header and
 * symbol list only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    /// <summary>
    /// Apart from the version header, every section format lives in a separate PdnFileWorker* class
    /// created fresh for each call. The sequence of calls in the read and write methods is
    /// therefore what defines the order of sections on disk.
    /// </summary>
    public class PdnFileWorker : ProjectDataWorkerBase
    {
        /// <summary>
        /// Tag passed as the source of every diagnostics message this class writes.
        /// </summary>
        private const string ClassName = "[PdnFileWorker]";
        /// <summary>
        /// Lowest raw header value ReadAll accepts. Anything below it ends the read with
        /// InvalidVersionType.OldVersion before any section is touched.
        /// </summary>
        private const int MinimumPdnVersion = 3034;
        /// <summary>
        /// Both split point and upper bound for ReadAll. Versions below it need compatibility mode
        /// and use the older layer layout, and versions above it are rejected as NewVersion. Only
        /// exactly this version reads groups, layers and styles as stored sections.
        /// </summary>
        private const int CurrentPdnVersion = 4002;

        /// <summary>
        /// Used for this class's own messages and handed to the section workers whose constructors
        /// take it.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        /// <summary>
        /// Supplies the backup folder used by Backup and is also handed to the data-file worker in
        /// both directions.
        /// </summary>
        private readonly IFolderProvider.IFolderProvider _folderProvider;

        /// <summary>
        /// Set only by ReadAll and ReadAllSymbols from the file header; the write methods leave it
        /// as it was.
        /// </summary>
        public PdnVersion PdnVersion { get; private set; }

        /// <summary>
        /// Fixed at construction; every read and write method opens this same path afresh.
        /// </summary>
        public string PdnPath { get; }

        /// <summary>
        /// Only the path is validated, and the file is not opened until a read or write method
        /// runs. The diagnostics and folder provider are stored without a check, and ReadAll uses
        /// diagnostics at its first step.
        /// </summary>
        public PdnFileWorker(IDiagnostics.IDiagnostics diagnostics, IFolderProvider.IFolderProvider folderProvider, string pdnPath)
        {
            _diagnostics = diagnostics;
            _folderProvider = folderProvider;
            if (string.IsNullOrEmpty(pdnPath))
            {
                // Null and empty paths are both rejected here, so later Path calls always get a
                // non-empty string.
                throw new ArgumentException($"{nameof(pdnPath)} needs to be set");
            }

            PdnPath = pdnPath;
        }

        /// <summary>
        /// Raised at most once per ReadAll, carrying OldVersion, LoadFailure or NewVersion, just
        /// before ReadAll returns without reading any section.
        /// </summary>
        public event EventHandler<InvalidVersionType> InvalidVersionEvent;

        protected virtual void OnInvalidVersionEvent(InvalidVersionType invalidVersion)
        {
            // With no subscribers the null-conditional call does nothing, so raising is harmless
            // when nobody listens.
            InvalidVersionEvent?.Invoke(this, invalidVersion);
        }

        /// <summary>
        /// Raised only when ReadAll reaches the end of its last section. A version rejection, a
        /// cancellation or an exception means it is not raised, and neither WriteAll nor the symbol
        /// methods raise it.
        /// </summary>
        public event EventHandler ReadAllFinishedEvent;

        protected virtual void OnReadAllFinishedEvent()
        {
            ReadAllFinishedEvent?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Lists in the container are appended with AddRange while single-valued sections are
        /// replaced, so reading twice into the same container doubles the list contents. The body
        /// contains no await, so the whole read runs on the calling thread before the task is
        /// returned. The token is checked only between stages and inside the data-file section.
        /// </summary>
        public override async Task ReadAll(bool compatibilityMode = false
           , CancellationToken token = default(CancellationToken))
        {
            // The reader is disposed on every exit, including the early returns for version
            // rejection and cancellation.
            using (var binaryReader = new PdnBinaryReader(PdnPath))
            {
                // The version header sits at offset zero, so reading always starts there.
                binaryReader.Position = 0;

                ReadWriteFileStatus = ReadWriteFileStatusType.PdnVersion;
                _diagnostics.CommonDiagnostics(ClassName, "Reading PdnVersion start",
                    DiagnosticsLevel.FrameworkUnexpected);

                // The raw number is kept because the minimum check below compares it directly,
                // while the later checks use the reader's own PdnVersion.
                var pdnVersionValue = binaryReader.ReadPdnVersion();
                try
                {
                    // Any exception from the conversion is caught and PdnVersion becomes Unknown,
                    // so the header value alone does not stop the read here. The numeric checks
                    // below still decide whether to go on.
                    PdnVersion = (PdnVersion)Enum.ToObject(typeof(PdnVersion), pdnVersionValue);
                }
                catch (Exception)
                {
                    PdnVersion = PdnVersion.Unknown;
                }

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading PdnVersion finish, Version: {binaryReader.PdnVersion}",
                    DiagnosticsLevel.FrameworkUnexpected);

                // For example, a raw value of 3000 stops here with status InvalidVersion and
                // OldVersion, while 3034 passes on to the next checks.
                if (pdnVersionValue < MinimumPdnVersion)
                {
                    ReadWriteFileStatus = ReadWriteFileStatusType.InvalidVersion;
                    OnInvalidVersionEvent(InvalidVersionType.OldVersion);
                    return;
                }

                // Returning here leaves the container untouched and status at PdnVersion, and
                // raises no event.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // Example: a reader version of 3500 without compatibility mode ends with
                // IncompatibleVersion and LoadFailure. With compatibility mode the file is backed
                // up first, then read using the older layer layout further down.
                if ((int)binaryReader.PdnVersion < CurrentPdnVersion)
                {
                    if (!compatibilityMode)
                    {
                        ReadWriteFileStatus = ReadWriteFileStatusType.IncompatibleVersion;
                        OnInvalidVersionEvent(InvalidVersionType.LoadFailure);
                        return;
                    }

                    // The copy is made before anything past the header is read. Backup swallows
                    // its own failures, so a failed copy does not stop loading.
                    Backup(binaryReader);
                }

                if (token.IsCancellationRequested)
                {
                    return;
                }

                // Only reachable with a version of at least CurrentPdnVersion. A value such as
                // 4003 ends with NewVersion, since no later layout is handled here.
                if ((int)binaryReader.PdnVersion > CurrentPdnVersion)
                {
                    ReadWriteFileStatus = ReadWriteFileStatusType.InvalidVersion;
                    OnInvalidVersionEvent(InvalidVersionType.NewVersion);
                    return;
                }

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading projection properties; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                // From here each section worker reads from the position the previous one left.
                // This sequence must match WriteAll's exactly; reordering or skipping one step
                // misaligns every section after it.
                ReadWriteFileStatus = ReadWriteFileStatusType.ProjectionProperty;
                ProjectDataContainer.ProjectionProperty =
                    new PdnFileWorkerProjectionProperty().ReadProjectionProperty(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading projection properties; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading survey statistics; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                // The flag passed here is false. The matching write call takes the Wms model as an
                // extra argument, although Wms is read much later in this method.
                ProjectDataContainer.SurveyStaticProperty = new PdnFileWorkerSurveyStatics(_diagnostics)
                    .ReadSurveyStatics(binaryReader, false);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading survey statistics; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading observation extras; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                ProjectDataContainer.ObservationExtraPropertyModel = new PdnFileWorkerObservationExtra()
                    .ReadObsExtraProperty(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading observation extras; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading observation extra list; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                // Appends to whatever the container list already holds rather than replacing it.
                ProjectDataContainer.ObservationExtraPropertyModelList.AddRange(new PdnFileWorkerObservationExtra()
                    .ReadObservationExtraPropertyList(binaryReader));
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading observation extra list; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading symbol model list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                ReadWriteFileStatus = ReadWriteFileStatusType.SymbolModelList;

                ProjectDataContainer.SymbolModelList.AddRange(new PdnFileWorkerSymbols(_diagnostics)
                    .ReadSymbolModelList(binaryReader));

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading symbol model list; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                // Returning here leaves projection, statistics, observation extras and symbols
                // loaded but nothing after them, with status at SymbolModelList and no finished
                // event.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // One status value covers both branches below, whether the lists are read or
                // generated.
                ReadWriteFileStatus = ReadWriteFileStatusType.StyleLayerModelList;

                // Given the rejection above, this branch means the version equals
                // CurrentPdnVersion. Groups, layers and styles are then stored as three
                // consecutive sections in that order.
                if ((int)binaryReader.PdnVersion >= CurrentPdnVersion)
                {
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Reading group list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                    ProjectDataContainer.GroupModelList.AddRange(
                        new PdnFileWorkerGroup()
                            .ReadGroupList(binaryReader));
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Finished reading group list; Position: {binaryReader.Position}",
                        DiagnosticsLevel.FrameworkHigh);
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Reading layer list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                    ProjectDataContainer.LayerModelList.AddRange(new PdnFileWorkerLayer()
                        .ReadLayerModelList(binaryReader));
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Finished reading layer list; Position: {binaryReader.Position}",
                        DiagnosticsLevel.FrameworkHigh);
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Reading styles list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                    ProjectDataContainer.StyleModelList.AddRange(new PdnFileWorkerStyle(_diagnostics)
                        .ReadStyleModelList(binaryReader));
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Finished reading styles list; Position: {binaryReader.Position}",
                        DiagnosticsLevel.FrameworkHigh);
                }
                else
                {
                    // Older files store one combined layer list instead. It is read first because
                    // the layer and style lists below are generated from it, while groups are
                    // generated without any input. Only this call advances the reader; the
                    // generation steps take no reader at all.
                    ProjectDataContainer.LayerModel10List.AddRange(new PdnFileWorkerLayer()
                        .ReadLayerModel10List(binaryReader));
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Generating group list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                    ProjectDataContainer.GroupModelList.AddRange(
                        new PdnFileWorkerGroup()
                            .GenerateGroupModelList());
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Finished generating group list; Position: {binaryReader.Position}",
                        DiagnosticsLevel.FrameworkHigh);
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Generating layer list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                    // Generation works on the whole LayerModel10List, so entries left in the
                    // container from an earlier read are converted again together with the new
                    // ones.
                    ProjectDataContainer.LayerModelList.AddRange(new PdnFileWorkerLayer()
                        .GenerateLayerModelList(ProjectDataContainer.LayerModel10List));
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Finished generating layer list; Position: {binaryReader.Position}",
                        DiagnosticsLevel.FrameworkHigh);
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Generating styles list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                    ProjectDataContainer.StyleModelList.AddRange(new PdnFileWorkerStyle(_diagnostics)
                        .GenerateStyleModelList(ProjectDataContainer.LayerModel10List));
                    _diagnostics.CommonDiagnostics(ClassName,
                        $"Finished generating styles list; Position: {binaryReader.Position}",
                        DiagnosticsLevel.FrameworkHigh);
                }

                // A stop here leaves the style and layer lists filled but no nodes, with status at
                // StyleLayerModelList.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading node list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                // Nodes and verify objects share this status value; verify objects have none of
                // their own.
                ReadWriteFileStatus = ReadWriteFileStatusType.NodeList;

                ProjectDataContainer.NodeList.AddRange(new PdnFileWorkerNodes(_diagnostics)
                    .ReadNodeModelList(binaryReader));
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading node list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading verify object list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                ProjectDataContainer.VerifyObjectList.AddRange(new PdnFileWorkerVerifyObject()
                    .ReadVerifyObjectList(binaryReader));
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading verify object list; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                if (token.IsCancellationRequested)
                {
                    return;
                }

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading graphics list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                // Graphics, constructions, calibration, point data, globals and the later sections
                // all report this same status, so a failure anywhere after this point shows
                // GraphicsList.
                ReadWriteFileStatus = ReadWriteFileStatusType.GraphicsList;

                ProjectDataContainer.GraphicModelList.AddRange(new PdnFileWorkerGraphics()
                    .ReadGraphicModelList(binaryReader));
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading graphics list; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading construction list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                ProjectDataContainer.BaseConstructionModelList.AddRange(new PdnFileWorkerConstructions(_diagnostics)
                    .ReadConstructionsModelList(binaryReader));
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading construction list; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading calibration list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                // Calibration and point data are single values, so they replace what the container
                // held instead of being appended.
                ProjectDataContainer.GnssCalibrationModel = new PdnFileWorkerCalibration()
                    .ReadGnssCalibrationModel(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading calibration list; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading point data; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                ProjectDataContainer.PointData = new PdnFileWorkerPointData().ReadPointData(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading point data; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading globals list; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                // Appended like the other lists.
                ProjectDataContainer.GlobalList.AddRange(new PdnFileWorkerGlobal().ReadGlobalList(binaryReader));
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading globals list; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName, $"Reading files; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                // The only section worker given the token and the folder provider. Whatever it
                // does on cancellation, the check just after it returns before any later section
                // is read.
                ProjectDataContainer.MediaFileList.AddRange(new PdnFileWorkerDataFiles(_diagnostics, _folderProvider)
                    .ReadDataFiles(binaryReader, token));
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading files; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);

                if (token.IsCancellationRequested)
                {
                    return;
                }

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading MapBackgroundDir; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                // Single value, replaced; reading continues from wherever the map background
                // section leaves the reader.
                ProjectDataContainer.MapBackground = new PdnFileWorkerMapBackground()
                    .ReadMapBackground(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading MapBackgroundDir; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading Blocks; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                ProjectDataContainer.BlockModelList.AddRange(new PdnFileWorkerBlock()
                    .ReadBlockModelList(binaryReader));
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading Blocks; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName, $"Reading Wms; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                // The Wms model read here is the same one WriteAll also passes to the survey
                // statistics writer near the start of the file.
                ProjectDataContainer.Wms = new PdnFileWorkerWms().ReadWmsModel(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading Wms; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading Rtx settings; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                ProjectDataContainer.RtxSettings = new PdnFileWorkerRtxSettings()
                    .ReadRtxSettings(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading Rtx settings; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading survey identification; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                ProjectDataContainer.SurveyIdentification = new PdnFileWorkerSurveyIdentification()
                    .ReadSurveyIdentification(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading survey identification; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading rtcm online transformation; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                ProjectDataContainer.RtcmOnlineTransformation = new PdnFileWorkerRtcmOnlineTransformation()
                    .ReadRtcmOnlineTransformation(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading rtcm online transformation; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading hexml file name; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                ProjectDataContainer.HeXmlFileName = new PdnFileWorkerHeXmlFileName()
                    .ReadHeXmlFileName(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading hexml file name; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading ResidualDistributionType; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                // Single value, replaced, like the other one-value sections in this run.
                ProjectDataContainer.ResidualDistributionType = new PdnFileWorkerResidualDistributionType()
                    .ReadResidualDistributionType(binaryReader);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading ResidualDistributionType; Position: {binaryReader.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Reading dimensions; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);
                // Dimensions are the last section read; nothing after them is read from the file.
                ProjectDataContainer.DimensionModelList.AddRange(new PdnFileWorkerDimension()
                    .ReadDimensionModelList(binaryReader));
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished reading dimensions; Position: {binaryReader.Position}", DiagnosticsLevel.FrameworkHigh);

                // Finish is set only on the full path, just before the event, so a handler sees
                // the container complete.
                ReadWriteFileStatus = ReadWriteFileStatusType.Finish;
                OnReadAllFinishedEvent();
            }
        }

        /// <summary>
        /// Writes every section in the order ReadAll reads them, always as separate group, layer
        /// and style sections. LayerModel10List is never written, so a file loaded in compatibility
        /// mode is saved from the lists generated during loading. There is no token and no event;
        /// an exception leaves status at the stage reached.
        /// </summary>
        public void WriteAll()
        {
            using (var binaryWriter = new PdnBinaryWriter(PdnPath))
            {
                // Writing starts at offset zero, where ReadAll expects the header.
                binaryWriter.Position = 0;
                ReadWriteFileStatus = ReadWriteFileStatusType.PdnVersion;
                _diagnostics.CommonDiagnostics(ClassName, "Write PdnVersion start",
                    DiagnosticsLevel.FrameworkUnexpected);
                // The header value comes from the writer itself; this class's PdnVersion property
                // is not passed in.
                binaryWriter.WritePdnVersion();
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing PdnVersion finish, Version: {binaryWriter.PdnVersion}",
                    DiagnosticsLevel.FrameworkUnexpected);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing projection properties; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                ReadWriteFileStatus = ReadWriteFileStatusType.ProjectionProperty;
                new PdnFileWorkerProjectionProperty().WriteProjectionProperty(binaryWriter,
                    ProjectDataContainer.ProjectionProperty);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing projection properties; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing survey statistics; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                // Takes the Wms model as well, which is also written as its own section further
                // down.
                new PdnFileWorkerSurveyStatics(_diagnostics).WriteSurveyStatics(binaryWriter,
                    ProjectDataContainer.SurveyStaticProperty, ProjectDataContainer.Wms);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing survey statistics; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing observation extras; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerObservationExtra().WriteObsExtraProperty(binaryWriter,
                    ProjectDataContainer.ObservationExtraPropertyModel);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing observation extras; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing observation extra list; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerObservationExtra().WriteObservationExtraPropertyList(binaryWriter,
                    ProjectDataContainer.ObservationExtraPropertyModelList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing observation extra list; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing symbol model list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                // Symbols get their own status, as in ReadAll.
                ReadWriteFileStatus = ReadWriteFileStatusType.SymbolModelList;
                new PdnFileWorkerSymbols(_diagnostics).WriteSymbolModelList(binaryWriter,
                    ProjectDataContainer.SymbolModelList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing symbol model list; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                // Unlike ReadAll there is no version branch: groups, layers and styles are always
                // written as three sections, in the same order ReadAll reads them.
                ReadWriteFileStatus = ReadWriteFileStatusType.StyleLayerModelList;
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing group list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerGroup().WriteGroupList(binaryWriter, ProjectDataContainer.GroupModelList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing group list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing layer list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerLayer().WriteLayerModelList(binaryWriter, ProjectDataContainer.LayerModelList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing layer list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing styles list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerStyle(_diagnostics).WriteStyleModelList(binaryWriter,
                    ProjectDataContainer.StyleModelList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing styles list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing node list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                ReadWriteFileStatus = ReadWriteFileStatusType.NodeList;

                // Nodes and verify objects share one status value, matching the read side.
                new PdnFileWorkerNodes(_diagnostics)
                    .WriteNodeModelList(binaryWriter, ProjectDataContainer.NodeList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing node list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing verify object list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerVerifyObject().WriteVerifyObjectList(binaryWriter,
                    ProjectDataContainer.VerifyObjectList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing verify object list; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing graphics list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                // Status stays at GraphicsList for every later section, as in ReadAll.
                ReadWriteFileStatus = ReadWriteFileStatusType.GraphicsList;
                new PdnFileWorkerGraphics().WriteGraphicModelList(binaryWriter, ProjectDataContainer.GraphicModelList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing graphics list; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing construction list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerConstructions(_diagnostics)
                    .WriteConstructionModelList(binaryWriter, ProjectDataContainer.BaseConstructionModelList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing construction list; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing calibration list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerCalibration().WriteGnssCalibrationModel(binaryWriter,
                    ProjectDataContainer.GnssCalibrationModel);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing calibration list; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing point data; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerPointData().WritePointData(binaryWriter, ProjectDataContainer.PointData);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing point data; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing globals list; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerGlobal().WriteGlobalList(binaryWriter, ProjectDataContainer.GlobalList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing globals list; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing files; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                // Gets the folder provider as on the read side, but no cancellation token.
                new PdnFileWorkerDataFiles(_diagnostics, _folderProvider).WriteDataFiles(binaryWriter,
                    ProjectDataContainer.MediaFileList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing files; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing MapBackgroundDir; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerMapBackground().WriteMapBackground(binaryWriter, ProjectDataContainer.MapBackground);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing MapBackgroundDir; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName, $"Writing Blocks; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                // Blocks must stay between map background and Wms to match the read order.
                new PdnFileWorkerBlock().WriteBlockModelList(binaryWriter, ProjectDataContainer.BlockModelList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing Blocks; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName, $"Writing Wms; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerWms().WriteWmsModel(binaryWriter, ProjectDataContainer.Wms);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing Wms; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing Rtx settings; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerRtxSettings().WriteRtxSettings(binaryWriter, ProjectDataContainer.RtxSettings);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing Rtx settings; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing survey identification; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerSurveyIdentification().WriteSurveyIdentification(binaryWriter,
                    ProjectDataContainer.SurveyIdentification);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing survey identification; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing rtcm online transformation; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerRtcmOnlineTransformation().WriteRtcmOnlineTransformation(binaryWriter,
                    ProjectDataContainer.RtcmOnlineTransformation);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing rtcm online transformation; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing hexml file name; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                new PdnFileWorkerHeXmlFileName().WriteHeXmlFileName(binaryWriter, ProjectDataContainer.HeXmlFileName);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing hexml file name; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing ResidualDistributionType; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                // Written just before dimensions, matching the read order.
                new PdnFileWorkerResidualDistributionType().WriteResidualDistributionType(binaryWriter, ProjectDataContainer.ResidualDistributionType);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing ResidualDistributionType; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                _diagnostics.CommonDiagnostics(ClassName,
                    $"Writing dimensions; Position: {binaryWriter.Position}", DiagnosticsLevel.FrameworkHigh);
                // Last section written; ReadAll likewise stops after dimensions.
                new PdnFileWorkerDimension().WriteDimensionModelList(binaryWriter,
                    ProjectDataContainer.DimensionModelList);
                _diagnostics.CommonDiagnostics(ClassName,
                    $"Finished writing dimensions; Position: {binaryWriter.Position}",
                    DiagnosticsLevel.FrameworkHigh);

                // Set after the last section; unlike ReadAll, no completion event follows.
                ReadWriteFileStatus = ReadWriteFileStatusType.Finish;
            }
        }

        /// <summary>
        /// Reads a symbol file: the version header, the projection section of files from Pdn500
        /// on, then the symbol list into ProjectDataContainer.
        /// </summary>
        public void ReadAllSymbols()
        {
            using (var binaryReader = new PdnBinaryReader(PdnPath))
            {
                binaryReader.Position = 0;
                ReadWriteFileStatus = ReadWriteFileStatusType.PdnVersion;
                // The raw value is cast directly, with no minimum, maximum or compatibility check,
                // and no InvalidVersionEvent is raised.
                PdnVersion = (PdnVersion)binaryReader.ReadPdnVersion();

                // The result is not kept; the call runs so that the symbol list is read from the
                // position after this section.
                new PdnFileWorkerProjectionProperty().ReadSdnProjectionProperty(binaryReader);

                ReadWriteFileStatus = ReadWriteFileStatusType.SymbolModelList;
                // Appends to the container's symbol list, so repeated reads add duplicates.
                ProjectDataContainer.SymbolModelList.AddRange(new PdnFileWorkerSymbols(_diagnostics)
                    .ReadSymbolModelList(binaryReader));

                ReadWriteFileStatus = ReadWriteFileStatusType.Finish;
            }
        }

        /// <summary>
        /// Writes the symbol list of ProjectDataContainer as a symbol file of the current version,
        /// which comes before Pdn500 and so holds no projection section.
        /// </summary>
        public void WriteAllSymbols()
        {
            using (var binaryWriter = new PdnBinaryWriter(PdnPath))
            {
                binaryWriter.Position = 0;
                ReadWriteFileStatus = ReadWriteFileStatusType.PdnVersion;
                // Only the header and the symbol list are written; everything else in the
                // container is ignored.
                binaryWriter.WritePdnVersion();

                ReadWriteFileStatus = ReadWriteFileStatusType.SymbolModelList;
                // Uses the same symbol worker as WriteAll, so the symbol section has one format in
                // both file kinds.
                new PdnFileWorkerSymbols(_diagnostics).WriteSymbolModelList(binaryWriter,
                    ProjectDataContainer.SymbolModelList);

                ReadWriteFileStatus = ReadWriteFileStatusType.Finish;
            }
        }

        /// <summary>
        /// Copies the file to the BackupOldFormat folder under its own name with the numeric
        /// version appended, overwriting an earlier copy of that name. For example, site.pdn at
        /// version 3500 becomes site.pdn.3500. Any failure, including a path without a file name,
        /// is logged and swallowed, so ReadAll continues either way.
        /// </summary>
        private void Backup(PdnBinaryReader it)
        {
            try
            {
                var fileName = Path.GetFileName(it.PdnPath);

                if (string.IsNullOrEmpty(fileName))
                {
                    // Thrown only to reach the catch below, which logs it like any other failure.
                    throw new InvalidDataException();
                }

                // The suffix uses the reader's version as an integer, so backups of different
                // versions of one file sit side by side.
                var bakPath = Path.Combine(_folderProvider.BackupOldFormat, $"{fileName}.{(int) it.PdnVersion}");
                File.Copy(it.PdnPath, bakPath, true);
            }
            catch (Exception e)
            {
                // Two entries are written: a fixed message naming the failure, then the exception
                // itself with an empty text.
                _diagnostics.CommonDiagnostics(ClassName, "Backup failed", DiagnosticsLevel.FrameworkUnexpected);
                _diagnostics.CommonDiagnostics(e, string.Empty, DiagnosticsLevel.FrameworkUnexpected);
            }
        }
    }
}
