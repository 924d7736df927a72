/*
 * Turns project models that have been read back from disk into the store's live state:
 * constructions, blocks, GNSS calibration records, survey identity, tectonic plate and projection
 * settings, plus GIS data from an external file. The helpers write into state shared across the
 * partial store, mainly csMgr, gnssSettingManager, WRAP, the GPN_ selection fields and
 * GisDataModelList. ValidateBrimetoGeodata reads UseSolvarixProjection and Survey_ZoneSelected,
 * which ParseProjection sets, so its answer depends on that parse having run. Unrecognised model
 * kinds are logged at Debug level and then skipped, or make the method return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Tools.ConstructRec;
using Brimeto.Solvarix.Storage.Core.Model.Block;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Projection;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Construction;
using Brimeto.Solvarix.Storage.Core.Model.Calibration;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.DataXmlWorker;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.ModelTransistion;

#pragma warning disable CS0169, CS0414, CS0649, StyleCop.SA1121, StyleCop.SA1201, StyleCop.SA1204, StyleCop.SA1206, StyleCop.SA1310, StyleCop.SA1204

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        #region methods for construction

        /* local methods of store used to parse PDN file */

        /// <summary>
        /// Constructions read back from the project are worked out again from their stored node
        /// indices; the parallel and oblique ones carry that as their method flag.
        /// </summary>
        private bool IsParallelOrOblique(BaseConstructionModel baseConstructionModel)
        {
            return baseConstructionModel is ParallelConstructionModel || baseConstructionModel is ObliqueConstructionModel;
        }

        /// <summary>
        /// Maps each stored construction model to its matching ConstructRec and passes this store
        /// as the first argument. The first matching case wins. Any other model kind falls through
        /// to the Debug log and returns null, so callers must handle a null result.
        /// </summary>
        private ConstructRec ParseConstructRec(BaseConstructionModel baseConstructionModel)
        {
            // geonometh is passed only to the parallel and oblique constructors, and for exactly
            // those two cases it evaluates to true.
            var geonometh = IsParallelOrOblique(baseConstructionModel);
            switch (baseConstructionModel)
            {
                case ParallelConstructionModel x:
                    return new ConstructParallel(this, baseConstructionModel.NodeIndex1, x.NodeIndex2, x.NodeIndex3, x.Offset, x.SenseCount, geonometh);
                case ObliqueConstructionModel x:
                    return new ConstructOblique(this, x.NodeIndex1, x.NodeIndex2, x.NodeIndex3, x.Offset, x.SenseCount, x.MidPoint, x.Angle, geonometh);
                case NormalConstructionModel x:
                    return new ConstructNormal(this, x.NodeIndex1, x.NodeIndex2, x.NodeIndex3, x.Offset, x.SenseCount, x.MidPoint);
                case BearingConstructionModel x:
                    // A bearing uses the first and third stored nodes; NodeIndex2 is not passed.
                    return new ConstructBearing(this, x.NodeIndex1, x.NodeIndex3, x.Angle);
                case Circle3ConstructionModel x:
                    return new ConstructCircle3(this, x.NodeIndex1, x.NodeIndex2, x.NodeIndex3);
                case Circle2ConstructionModel x:
                    // Unlike the one-radius-and-two-nodes Circle1 case below, Circle2 also carries
                    // SenseCount.
                    return new ConstructCircle2(this, x.NodeIndex1, x.NodeIndex2, x.Radius, x.SenseCount);
                case Circle1ConstructionModel x:
                    return new ConstructCircle1(this, x.NodeIndex1, x.NodeIndex2, x.Radius);
                case PointConstructionModel x:
                    return new ConstructPoint(this, x.NodeIndex1);
            }

            this.diagnostics.CommonDiagnostics(nameof(store), $"ParseConstructRec: baseConstructionModel is unknown {baseConstructionModel}", DiagnosticsLevel.Debug);
            return null;
        }

        #endregion local methods of store used to parse PDN file

        #region Parse Block partial module

        /// <summary>
        /// Stores the calibration session on the GNSS settings as a side effect, then converts
        /// every record in order. An empty record list yields an empty list.
        /// </summary>
        private List<gpscalibrec> ParseGnssCalibrationModel(GnssCalibrationModel item)
        {
            this.gnssSettingManager.gpscalibsession = item.GnssCalibrationSession;
            return item.GnssCalibrationRecordModels.Select(Parser.Parse).ToList();
        }

        /// <summary>
        /// Blocks are applied in list order, so a later block of the same kind overwrites the
        /// settings from an earlier one.
        /// </summary>
        private void ParseBlocks(List<BaseBlockModel> blockModels)
        {
            foreach (var blockModel in blockModels)
            {
                switch (blockModel)
                {
                    // Section-view and new-DTM blocks are recognised so they do not reach the
                    // Debug log, but they change no state here.
                    case SectionViewListBlockModel x:
                        break;

                    case NewDtmSetBlockModel x:
                        break;
                    case TransformationBlockModel x:
                        WRAP.TransformationEnabled = x.TransformationEnabled;
                        WRAP.Transformation = Parser.Parse(x.Transformation);
                        break;
                    case GisFieldSelectionMk1BlockModel x:
                        ParseGisFieldSelectionMk1BlockModel(x);
                        break;

                    default:
                        this.diagnostics.CommonDiagnostics(nameof(store), $"ReadBlocks: blockModel is unknown {blockModel}", DiagnosticsLevel.Debug);
                        break;
                }
            }
        }

        private void ParseGisFieldSelectionMk1BlockModel(GisFieldSelectionMk1BlockModel x)
        {

            this.GPN_ColumnName = x.ColumnName;

            // Clearing first means the selection holds only this block's names, each added as
            // chosen (true), rather than merging with earlier entries.
            this.GPN_TableSelectionStore.Clear();
            foreach (var item in x.Selected)
                this.GPN_TableSelectionStore.Add(new chooseitem(item, true));
        }

        #endregion Parse Block partial module

        #region Parse of Tectonic & survey partial module

        private void ParseTectonicPlateIndex(short tectonicPlateIndex)
        {
            this.TectonicPlate = tectonicPlateIndex;
        }

        private void ParseSurveyModel(SurveyIdentificationModel item)
        {
            this.SurveyId = item.SurveyId;
            this.EpsgName = item.EpsgName;

            this.IsAndroidProject = item.IsAndroidProject;
        }

        #endregion Parse of Tectonic & survey partial module

        #region Parse Projection partial module

        /// <summary>
        /// Projection settings exist only from PDN version 1018 on; the enum's numeric value is
        /// compared, so a 1017 file returns at once and leaves csMgr untouched.
        /// </summary>
        private void ParseProjection(ProjectionPropertyModel projectionPropertyModel, PdnVersion version)
        {
            if ((int)version < 1018)
                return;

            this.csMgr.projectionreductionType = projectionPropertyModel.ProjectionReductionType;
            // Any nonzero reduction type switches reduction on. For example, type 0 gives false
            // and type 2 gives true.
            this.csMgr.projectionreduction = this.csMgr.projectionreductionType != 0;

            switch (projectionPropertyModel)
            {
                case SolvarixProjectionPropertyModel x:
                    this.csMgr.UseSolvarixProjection = true;
                    // Selecting the Solvarix projection clears any GNSS preset selection.
                    this.gnssSettingManager.gpspresetselected = "";
                    break;
                case TglProjectionPropertyModel x:
                    this.csMgr.UseSolvarixProjection = false;
                    this.csMgr.UseBrimetoGeodeticLibrary = true;
                    this.gnssSettingManager.Survey_SystemSelected = x.SystemSelected;
                    this.gnssSettingManager.Survey_ZoneSelected = x.ZoneSelected;
                    this.gnssSettingManager.Survey_DatumSelected = x.DatumSelected;
                    this.gnssSettingManager.Survey_GeoidSelected = x.GeoidSelected;
                    // When BrimetoSettings is null, the previous CSIB value and the coordinate
                    // system's Brimeto settings are left as they were.
                    if (x.BrimetoSettings != null)
                    {
                        this.gnssSettingManager.Survey_SystemCSIB = x.BrimetoSettings;
                        this.iface.CoordinateSystem.WriteBrimetoCoordinateSystemSettings(x.BrimetoSettings);
                    }
                    break;
                default:
                    this.diagnostics.CommonDiagnostics(nameof(store), $"ReadProjection: projectionPropertyModel is unknown {projectionPropertyModel}", DiagnosticsLevel.Debug);
                    // This return skips EnforceProjChange and the unit copy below. The reduction
                    // fields set above stay changed.
                    return;
            }

            // The projection change is enforced before the horizontal and vertical units are
            // copied from the survey's static properties.
            this.iface.EnforceProjChange(true);
            this.csMgr.crsHorizontalUnit = this.ProjectDataContainer.SurveyStaticProperty.HorizontalUnits;
            this.csMgr.crsVerticallUnit = this.ProjectDataContainer.SurveyStaticProperty.VerticalUnits;
        }

        private bool ValidateBrimetoGeodata()
        {
            // The Solvarix projection needs no JXL file, so it always passes.
            if (this.csMgr.UseSolvarixProjection)
                return true;

            // For the Brimeto library, the selected zone determines which JXL file must be
            // present.
            string jxlfilename = TGLUtils.GetJXLFileName(this.gnssSettingManager.Survey_ZoneSelected);
            // A zone without a JXL file name has nothing to check, so validation passes.
            if (string.IsNullOrEmpty(jxlfilename))
                return true;

            return File.Exists(jxlfilename);
        }

        /// <summary>
        /// Every grid file the coordinate system requires must exist under GeodataDir. The first
        /// missing file returns false, and an empty list passes.
        /// </summary>
        private bool ValidateGeodataFiles()
        {
            var gridFilenames = this.csMgr.coordinateSystem.RequiredGridFiles;
            foreach (var coordinateSystemGridFilename in gridFilenames)
            {
                if (!File.Exists(Path.Combine(this.folderProvider.GeodataDir, coordinateSystemGridFilename)))
                    return false;
            }

            return true;
        }

        #endregion Parse Projection partial module

        #region Load GIS

        private FileReadStatusType LoadGis(List<string> gisSelectedList)
        {
            // Takes the first path in list order that is non-empty and exists on disk. An empty
            // list, or one with no existing file, gives null.
            var selectedFile = gisSelectedList.FirstOrDefault(x => !string.IsNullOrEmpty(x) && File.Exists(x));
            if (string.IsNullOrEmpty(selectedFile) || !File.Exists(selectedFile))
                return FileReadStatusType.Denied;

            // The worker reads the file against the store's current GIS definitions.
            var dataXmlFileWorker = new DataXmlFileWorker(this.diagnostics, selectedFile, this.GisDefinitionModelList);
            try
            {
                var gisDataModelList = dataXmlFileWorker.ReadGisDataModelList();
                // A null result is reported as Error, which is distinct from Denied, returned
                // above when no file was found.
                if (gisDataModelList == null)
                    return FileReadStatusType.Error;// gis file is corrupt

                // Results are appended, not replaced, so calling this twice without clearing
                // GisDataModelList keeps both sets of records.
                this.GisDataModelList.AddRange(gisDataModelList);
                return FileReadStatusType.Success;
            }
            catch (Exception exception)
            {
                // Any exception during the read is logged at Debug level and reported as Error, so
                // it never propagates to the caller.
                this.diagnostics.CommonDiagnostics(exception, "Error reading gis record data", DiagnosticsLevel.Debug);
                return FileReadStatusType.Error;
            }
        }

        #endregion Load GIS
    }
}
