/*
 * Part of the store class: it sorts a graphic's type into point, line or area lists, exposes
 * survey settings that forward to backing members, WRAP or model objects, and loads a survey from
 * ProjectDataContainer into WRAP lists and store state. Loading checks the file version and backs
 * up older files. It then fills nodes, verify objects, graphics, constructions, calibration, point
 * system, blocks and survey settings, with cancellation checks between the early steps. It
 * finishes by running EnsureDataIntegrity, Kernel_G10_SurveyEntity and kernel_Z10_finished in that
 * order.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Base.Workflows;
using System.IO;
using PdnWorker = Brimeto.Solvarix.Storage.Pdt11.PdnWorker;

namespace Brimeto.Solvarix.Core.Base.Storage
{
   public partial class store : IStore

   {
      #region Store members and properties

      /// <summary>
      /// Sets at most one of the three flags from the type of the graphic at gfxindex; callers must
      /// read all three, since chainage, alignment, construction and other listed types, and any
      /// type not named in the switch, leave every flag false.
      /// </summary>
      public void FindListTypeOfCurrentGraphic(int gfxindex, out bool list_point, out bool list_line, out bool list_area)
      {
         // Out parameters must be assigned before the early return, so a missing graphic reports
         // all three flags false.
         list_point = false; list_line = false; list_area = false;

         Brimeto.Solvarix.Core.Model.Storage.graphics gc = GFX_GetData(gfxindex);
         if (gc == null) { return; }

         GraphicType ac = gc.id;
         switch (ac)
         {
            case GraphicType.GraphPoint:
            case GraphicType.ReferencePoint:
            case GraphicType.PointSymbols:
            case GraphicType.PointOffset:
            case GraphicType.PointSlopePosition:
            case GraphicType.GraphSymbol:
            case GraphicType.LatticePoint:
            case GraphicType.GnssCalibration:
            case GraphicType.BlockPoint:
               list_point = true;
               break;
            case GraphicType.area:
            case GraphicType.Perimeter:
            case GraphicType.ContourArea:
            case GraphicType.GridArea:
            case GraphicType.BndryAreaRectangle:
            case GraphicType.BndryAreaCircle:
            case GraphicType.BlockArea:
            case GraphicType.BlockAreaPerimeter:
               list_area = true;
               break;
            case GraphicType.GraphLine:
            case GraphicType.Arc:
            case GraphicType.BBNLine:
            case GraphicType.Slope:
            case GraphicType.ContourBreakline:
            case GraphicType.Tracking:
            case GraphicType.DirectedLine:
            case GraphicType.TickMark:
            case GraphicType.RadialPlot:
            case GraphicType.BlockLine:
            case GraphicType.BlockJunction:
            case GraphicType.BlockJunctionCenter:
               {
                  list_line = true;
                  break;
            }
            case GraphicType.Chainage:
            case GraphicType.ChainageNEAt00:
            case GraphicType.Alignment:
            case GraphicType.Section:
            case GraphicType.Strip:
            case GraphicType.VerticalGrid:
            case GraphicType.GraticulePins:
            case GraphicType.Annotation:
            case GraphicType.DeadPointedLine:
            case GraphicType.Scatterpoints:
            case GraphicType.ConstructionBorder:
            case GraphicType.ConstructionDigitalTerrainModel:
            case GraphicType.ConstructionVolume:
            case GraphicType.ConstructionPadBorder:
            case GraphicType.ConstructionPadDigitalTerrainModel:
            case GraphicType.ConstructionPadContourBreakLine:
            case GraphicType.ConstructionBlock:
               break;
         }
      }

      /// <summary>
      /// number of graphical entities available from storages
      /// </summary>
      /// <summary>
      /// Files before V4000 kept filled polylines open: each one whose nodes do not end where they
      /// start is closed with its first node.
      /// </summary>
      private void CloseSegmentCrosses(ProjectDataContainer container)
      {
         // Only filled polylines with more than two node indices and differing first and last
         // indices are changed; for example [4, 7, 9] becomes [4, 7, 9, 4], while a two-node or
         // null list is skipped.
         foreach (BaseGraphicModel graphicModel in container.GraphicModelList)
         {
            if (graphicModel is PolyLineGraphicModel polyLine && polyLine.FillMe
                && polyLine.NodeIndices != null && polyLine.NodeIndices.Count > 2
                && polyLine.NodeIndices[0] != polyLine.NodeIndices[polyLine.NodeIndices.Count - 1])
            {
               // After appending, the last index equals the first, so running this again on the
               // same container adds nothing more.
               polyLine.NodeIndices.Add(polyLine.NodeIndices[0]);
            }
         }
      }

      /// <summary>
      /// Read from WRAP on every access; nothing is cached in the store.
      /// </summary>
      public int GFX_ListCount { get { return WRAP.GFX_ListCount; } }
      /// <summary>
      /// number of free nodes
      /// </summary>
      public int NODE_FreenodeCount { get { return WRAP.NODE_FreenodeCount; } }

      /// <summary>
      /// tectonic plate drift correction
      /// </summary>
      public short TectonicPlate
      {
         // The plate value lives in CalculateExistGSofTypeMask and is stored as given, with no
         // range check.
         get { return CalculateExistGSofTypeMask; }
         set { CalculateExistGSofTypeMask = value; }
      }

		public bool UseRTCMOnlineTrafo { get => useRTCMOnlineTrafo; set => useRTCMOnlineTrafo = value; }

      /// <summary>
      /// survey Guid  
      /// </summary>
      public Guid SurveyId
      {
         get { return surveyId; }
         // Only code inside store can change the survey id.
         private set { surveyId = value; }
      }
      /// <summary>
      /// id number assigned to the EPSG coordinate system
      /// </summary>
      public string EpsgName
      {
         // Kept in lastWmsCrs exactly as set, with no parsing or check of the string.
         get { return lastWmsCrs; }
         set { lastWmsCrs = value; }
      }
      
      /// <summary>
      /// list of dtm and contour settings for each dtm level
      /// </summary>
      public dtmset DtmSet
      {
         get { return dtmSet; }
         set { dtmSet = value; }
      }
      
      /// <summary>
      /// Represents a collector of code bank data
      /// </summary>
      public EscodeDefinitionBank CodeBank
      {
         // Each read builds a new bank from FeatureGroupModelList, so a caller that reads it
         // repeatedly constructs a new object each time.
         get { return new EscodeDefinitionBank(FeatureGroupModelList); }
      }

      /// <summary>
      /// staff height used
      /// </summary>
      public double Staffht
      {
         // Read-only here; the value comes from SurveyStaticPropertyModel on each access.
         get { return SurveyStaticPropertyModel.Staffht; }
      }

      #endregion

      #region methods

      /// <summary>
      /// read survey information from storage and transfer it to the correct structures ready for use
      /// </summary>
      /// <param name="path">path of the survey file</param>
      /// <param name="version">version of the stored survey</param>
      /// <param name="cancellationToken">token to cancel the read</param>
      /// <returns>result of the read</returns>
      private LoadingError ReadSurveyFromStorage(
          string path,
          PdnWorker.PdnVersion version,
          CancellationToken cancellationToken)
      {
         // The diagnostic trace runs only when Constants.REAdiag2 is set; the justsymbols entry
         // always logs false.
         if (Constants.REAdiag2)
         {
            diagnostics.tpdiagwriteClocked("ReadSurvey Start " + path);
            diagnostics.tpdiagwriteClocked(" n  justsymbols=" + false.ToString());
         }

         try
         {
            diagnostics.LaunchpadDiagnostics("read    PDT Version: " + (int)version);// FileVersion
            diagnostics.LaunchpadDiagnostics("current PDT Version: " + PdnWorker.PdnVersion.V4002);

            // The backup is skipped for V4002 and V3007 files. A version newer than V4002 is still
            // copied here, because the Mismatch check comes after this block.
            if ((int)version != (int)PdnWorker.PdnVersion.V4002)
            {
               if ((int)version != (int)PdnWorker.PdnVersion.V3007)
               {
                  try
                  {
                     // The directory for copying the old .PDT file for migration in case of unlikely failure
                     string cTempDirPath = System.IO.Path.Combine(folderProvider.MySolvarixDir, "VersionBackup");
                     if (!System.IO.Directory.Exists(cTempDirPath))
                     {
                        System.IO.Directory.CreateDirectory(cTempDirPath);
                     }
                     // The backup always targets the .pdt next to path, whatever extension path
                     // has, and nothing is copied when that file does not exist.
                     string cSourceFile = System.IO.Path.ChangeExtension(path, ".pdt");
                     string pdtFileName = System.IO.Path.GetFileName(cSourceFile);
                     if (System.IO.File.Exists(cSourceFile) && pdtFileName != null)
                     {
                        // The numeric version is appended to the name, so a file named survey.pdt
                        // read as version N is saved as survey.pdt.N; the true argument overwrites
                        // an earlier backup of the same version.
                        string destinationFile = System.IO.Path.Combine(cTempDirPath, pdtFileName + "." + (int)version);
                        System.IO.File.Copy(cSourceFile, destinationFile, true);
                     }
                  }
                  catch (Exception cEx)
                  {
                     // A failed backup is logged at Info level only and does not stop the read.
                     diagnostics.CommonDiagnostics(cEx, "", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Info);
                  }
               }
            }

            // A cancel returns from inside the try, so it does not reach EnsureDataIntegrity or
            // the kernel calls that run after an error or a finished read.
            if (cancellationToken.IsCancellationRequested)
            {
               return LoadingError.Cancelled;
            }

            // Files newer than the current format are refused after a warning, before any node or
            // graphic data is touched.
            if ((int)version > (int)PdnWorker.PdnVersion.V4002)
            {
               iface.Messx_Simple(Brimeto.Solvarix.Tools.Language.LanguageManager.GetTrText("_messBx108"),
                   Brimeto.Solvarix.Tools.Language.LanguageManager.GetTrText("_Warning"));
               if (Constants.REAdiag2) { diagnostics.tpdiagwriteClocked("ReadSurvey Exit2"); }
               return LoadingError.Mismatch;
            }

            if (cancellationToken.IsCancellationRequested)
            {
               return LoadingError.Cancelled;
            }

            // Nodes load before graphics and constructions are parsed from the same container.
            readallnodes(ProjectDataContainer.NodeList);

            if (cancellationToken.IsCancellationRequested)
            {
               return LoadingError.Cancelled;
            }

            WRAP.VERI_ListForReadPDN = BuildVerifyObjectListAsync(ProjectDataContainer.VerifyObjectList);

            // Pre-V4000 polylines are closed before the parse below, so the parsed graphics
            // already see the closing node.
            if ((int)version < (int)PdnWorker.PdnVersion.V4000)
            {
               CloseSegmentCrosses(ProjectDataContainer);
            }

            // Each stored graphic model is converted one by one; an exception from Parse ends the
            // read through the catch below.
            WRAP.GFX_ListForReadPDN = ProjectDataContainer.GraphicModelList
                .Select(g => Brimeto.Solvarix.ModelTransistion.Parser.Parse(g)).ToList();

            #region aftermath of store~fxc
            iface.SendLoadingTextUpdate("_messx241");
            WRAP.CNST_ListForReadPDN = GetConstructRecs(ProjectDataContainer.BaseConstructionModelList);
            WRAP.CAL_ListForReadPDN = ParseGnssCalibrationModel(ProjectDataContainer.GnssCalibrationModel);
            // Pointsystem must be assigned before WRAP.POINTSYSTEM_New, which takes its current
            // format.
            Pointsystem = new pointdata(iface, ProjectDataContainer.PointData);
            WRAP.POINTSYSTEM_New(Pointsystem.Currentformat);

            ParseBlocks(ProjectDataContainer.BlockModelList);

            ParseTectonicPlateIndex(ProjectDataContainer.RtxSettings);
            ParseSurveyModel(ProjectDataContainer.SurveyIdentification);
            FileNameRTCMOnlineTransformation = ProjectDataContainer.RtcmOnlineTransformation.FileName;
            // A name whose first character is NUL is cleared to an empty string; any other
            // non-empty name is kept as read.
            if (FileNameRTCMOnlineTransformation.Length > 0)
            {
               char[] cFileName = FileNameRTCMOnlineTransformation.ToCharArray();
               if (cFileName[0] == '\0')
               {
                  FileNameRTCMOnlineTransformation = string.Empty;
               }
            }

            #endregion aftermath of store~fxc

            this.FileName_HeXML = ProjectDataContainer.HeXmlFileName;
            Core.Model.Model.Instance.StoreManager.distributionOfResiduals = ProjectDataContainer.ResidualDistributionType;
         }
         catch (Exception ex)
         {
            string error = "An exception: " + ex.Message + " has been raised during a survey read from storage volume... reading aborted";
            diagnostics.LaunchpadDiagnostics(ex, "LoadingProject: " + error);
            iface.Messx_Simple(error, Brimeto.Solvarix.Tools.Language.LanguageManager.GetTrText("ApplicationName"));
            EnsureDataIntegrity();
            Kernel_G10_SurveyEntity();
            if (Constants.REAdiag2)
            {
               diagnostics.tpdiagwriteClocked("ReadSurvey Exit4");
            }
            return LoadingError.Mismatch;
         }

         // Runs only after the try block finishes without returning; the cancelled and
         // newer-version paths never get here.
         EnsureDataIntegrity();
         Kernel_G10_SurveyEntity();

         try
         {
            // An exception from kernel_Z10_finished is logged and rethrown, so the caller gets the
            // exception rather than a LoadingError value.
            this.kernel_Z10_finished();
         }
         catch (Exception ex)
         {
             diagnostics.CommonDiagnostics(ex, "store", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Info);
             throw;
         }


         if (Constants.REAdiag2)
         {
            diagnostics.tpdiagwriteClocked("ReadSurvey End " + path);
         }
         // NoError is returned only when every step above has run.
         return LoadingError.NoError;
      }
      #endregion
   }
}
