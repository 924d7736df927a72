using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Verify;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Color = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Empties the store: recording, node, graphic and construction lists, focus, spatial
        /// index and the open project's containers. The point system stays; it is replaced when
        /// the next project is read.
        /// </summary>
        public void Clear()
        {
            WRAP.Clear();
            WRAP.NODE_ClearAllLists();
            WRAP.GFX_ClearList();
            WRAP.CNST_ClearList();
            spatialNodeIndex.Clear();
            killfocus();
            M21Result.Clear();
            lastgfxrendered = -1;
            LastNodeRendered = -1;
            ProjectDataContainer = null;
            ProjectInfoModel = null;
            templateController = null;
        }

        /// <summary>
        /// Names the opened project and forgets what was drawn of the previous one, so the map
        /// draws every node and graphic of this project again.
        /// </summary>
        private void SetProjectNameAndResetExtents(string projectName)
        {
            iface.ProjectName = projectName;
            lastgfxrendered = -1;
            LastNodeRendered = -1;
        }

        /// <summary>
        /// Creates a new project from the named template as MySolvarixDir/projectName.pdt (project
        /// file, _INFO.xml and the project's copy of the template) with the coordinate system, area
        /// reduction and map source now chosen. The store itself is not changed; the project is
        /// opened with LoadSurvey.
        /// </summary>
        public async Task CreateEmptyProject(string projectName, string templateName, string comments, string tags)
        {
            PdtFileWorker pdtFileWorker = new PdtFileWorker(diagnostics, folderProvider, projectName, folderProvider.MySolvarixDir);
            await pdtFileWorker.CreateNew(templateName, comments, tags, WMSConfigSource,
                gnssSettingManager.Survey_SystemSelected, gnssSettingManager.Survey_ZoneSelected,
                gnssSettingManager.Survey_DatumSelected, gnssSettingManager.Survey_GeoidSelected,
                csMgr.areaReductionHeight, csMgr.areaHeightReductionType, csMgr.UseBrimetoGeodeticLibrary,
                gnssSettingManager.Survey_SystemCSIB, csMgr.projectionreductionType, null);
        }

        /// <summary>
        /// After the survey is read: resection nodes are linked to their fixed nodes and the
        /// spatial node index is built from the loaded nodes.
        /// </summary>
        private void Kernel_G10_SurveyEntity()
        {
            LinkResectionNodes();
            RebuildSpatialNodeIndex();
        }

        /// <summary>
        /// Last step of reading a survey: the graphics' bounds are worked out from their nodes.
        /// </summary>
        private void kernel_Z10_finished()
        {
            RecalculateRenderCoordinates();
        }

        /// <summary>
        /// Works every node from start on out again from the data it was measured with, in index
        /// order, so a node is recalculated after the nodes it was built from; then the bounds of
        /// the graphics follow the nodes.
        /// </summary>
        public void RecalculateSurvey(RecalculationMode mode, int start)
        {
            for (int nodeindex = Math.Max(start, 0); nodeindex < WRAP.NODE_FreenodeCount; nodeindex++)
            {
                RecalculateNode(nodeindex, true);
            }
            RecalculateRenderCoordinates();
        }

        /// <summary>
        /// Works each graphic's bounds out from its nodes again; graphics drawn before are drawn
        /// again when a bound changed.
        /// </summary>
        public void RecalculateRenderCoordinates()
        {
            if (GetGraphicsWithChangedBounds().Count > 0)
            {
                lastgfxrendered = -1;
            }
        }

        /// <summary>
        /// True when the node is a control point of a GNSS calibration.
        /// </summary>
        public bool IndexInCalibration(int index)
        {
            List<gpscalibrec> calibrations = WRAP.CAL_GetList;
            if (index < 0 || calibrations == null)
            {
                return false;
            }
            return calibrations.Any(cal => cal != null && cal.obs.Any(ob => ob != null && ob.planecoordindex == index));
        }

        /// <summary>
        /// The colour of a line style; an index that is not a line style gives the default line
        /// style's colour (see GetLineStyleModel).
        /// </summary>
        public Color GetStyleColor(int lineStyleIndex)
        {
            StylePolyLineModel line = GetLineStyleModel(lineStyleIndex);
            return line == null ? Color.Empty : line.LineColor;
        }

        /// <summary>
        /// The graphics within radius of the position, nearest first.
        /// </summary>
        public List<int> GetGraphics(coord worldmouse, double radius)
        {
            List<int> foundgraphiclist = new List<int>();
            GetNearestGraphicsForAnyNonGIS(worldmouse, ref foundgraphiclist, radius, new List<int>());
            return foundgraphiclist;
        }

        /// <summary>
        /// Like GetNearestLinearGraphicsForAnyNonGIS, for the point-like graphics (points, blobs and
        /// symbols) only. Indices are positions in GFX_GetList.
        /// </summary>
        public int GetNearestPointGraphicsForAnyNonGIS(coord worldmouse, ref List<int> foundgraphiclist, double radius, List<int> excludedgfxindices)
        {
            int returnnumber = 0;
            int index = -1;
            List<DistanceIndexClass> dllist = new List<DistanceIndexClass>();
            coord CMouse = new coord(worldmouse);
            foundgraphiclist.Clear();
            foreach (graphics g in this.WRAP.GFX_GetList)
            {
                index++;
                GraphicType tt = g.id;
                if ((tt != GraphicType.graphicsfield_MTYPE_FPOINT) &&
                    (tt != GraphicType.graphicsfield_MTYPE_POINT) &&
                    (tt != GraphicType.graphicsfield_MTYPE_BLOB) &&
                    (tt != GraphicType.graphicsfield_MTYPE_LSYMBOL) &&
                    (tt != GraphicType.graphicsfield_MTYPE_SYMBOL))
                    continue;
                if (excludedgfxindices != null && excludedgfxindices.Contains(index))
                    continue;
                double mindist = graphicsFactory.GetGraphicWrapper(g).getmindist(CMouse, this, false);
                if (mindist < radius)
                {
                    dllist.Add(new DistanceIndexClass(mindist, index));
                    returnnumber++;
                }
            }
            dllist.Sort(new IncreasingDistanceIndexClass());
            foreach (DistanceIndexClass di in dllist)
                foundgraphiclist.Add(di.index);
            return returnnumber;
        }

        /// <summary>
        /// Replaces a feature definition: in place when it stays in its group, otherwise it is
        /// taken out of the old group (an emptied group goes too) and added to the new one.
        /// Features are matched by name, as AddFeatureModel keeps names unique.
        /// </summary>
        public void UpdateFeatureModel(string originalGroupName, FeatureModel originalFeatureModel, string updatedGroupName, FeatureModel updatedFeatureModel)
        {
            if (originalFeatureModel == null || updatedFeatureModel == null)
            {
                return;
            }
            FeatureGroupModel originalGroup = FeatureGroupModelList.FirstOrDefault(a => a.Name.Equals(originalGroupName ?? string.Empty, StringComparison.OrdinalIgnoreCase));
            int position = originalGroup == null ? -1 : originalGroup.FeatureModelList.FindIndex(b => b.Name.Equals(originalFeatureModel.Name));
            if (position >= 0 && originalGroup.Name.Equals(updatedGroupName ?? string.Empty, StringComparison.OrdinalIgnoreCase))
            {
                originalGroup.FeatureModelList[position] = updatedFeatureModel;
                return;
            }
            if (position >= 0)
            {
                originalGroup.FeatureModelList.RemoveAt(position);
                if (!originalGroup.FeatureModelList.Any())
                {
                    FeatureGroupModelList.Remove(originalGroup);
                }
            }
            AddFeatureModel(updatedGroupName, updatedFeatureModel);
        }

        /// <summary>
        /// The graphics that use one of the nodes: with usefixedNodeCount those whose node count is
        /// fixed (they cannot lose a node and go with it), otherwise those that can lose nodes.
        /// </summary>
        private List<int> GraphicsUsingNodes(List<int> nodeindices, bool usefixedNodeCount)
        {
            List<int> ret = new List<int>();
            for (int index = 0; index < WRAP.GFX_ListCount; index++)
            {
                graphics graphic = WRAP.GFX_GetData(index);
                if (graphic == null || !graphic.valid || graphic.fixednodecount != usefixedNodeCount)
                {
                    continue;
                }
                if (graphic.nodes.Any(nodeindices.Contains))
                {
                    ret.Add(index);
                }
            }
            return ret;
        }

        /// <summary>
        /// Takes the deleted nodes out of the graphics that keep going without them.
        /// </summary>
        private void replacesortorder(List<int> graphicindices, List<int> nodeindices)
        {
            foreach (int graphicindex in graphicindices)
            {
                RemoveNodesFromGraphic(graphicindex, nodeindices);
            }
        }

        /// <summary>
        /// Adds to list the nodes built from any of the nodes (and, with recursive, the nodes built
        /// from those), each once.
        /// </summary>
        private void AddDependents(List<int> nodeindices, ref List<int> list, bool recursive)
        {
            foreach (int nodeindex in nodeindices)
            {
                ListAllDependencies(nodeindex, ref list, recursive);
            }
        }

        /// <summary>
        /// A node built from a deleted node loses what it was built from: it stays where it is as
        /// a free node.
        /// </summary>
        private void DeleteDependents(int nodeindex)
        {
            MoveNodeMakeFree(true, nodeindex, coordAtIndex(nodeindex), false);
        }

        /// <summary>
        /// Writes the GIS definitions of the project as filenamebase_SCHEMA.xml in MySolvarixDir,
        /// the file the project's template reading takes them back from. False when writing fails.
        /// </summary>
        private bool WriteGisSchema(string filenamebase)
        {
            string schemaFilePath = Path.Combine(folderProvider.MySolvarixDir, filenamebase + "_SCHEMA.xml");
            try
            {
                new TemplateGisFileWorker(diagnostics, schemaFilePath).WriteAll(GisDefinitionModelList ?? new List<GisDefinitionModel>());
                return File.Exists(schemaFilePath);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "Error writing gis schema");
                return false;
            }
        }

        /// <summary>
        /// Adds the graphic to the store's graphic list (recorded for undo by the wrapper) and
        /// returns its index, or -1 when it was not added. The project's graphic models, which the
        /// map and the GIS form read by graphic index, take its model under the same index.
        /// </summary>
        private int REA_storenewgraphic(graphics gr)
        {
            int count = WRAP.GFX_ListCount;
            WRAP.GFX_AddData(gr, this);
            if (WRAP.GFX_ListCount <= count)
                return -1;
            if (GraphicModelList != null && GraphicModelList.Count >= count)
            {
                if (GraphicModelList.Count > count)
                    GraphicModelList[count] = Parser.Parse(gr);
                else
                    GraphicModelList.Add(Parser.Parse(gr));
            }
            return count;
        }

        /// <summary>
        /// The first live free node at the position (in x and y only with checkOnlyXY), or -1.
        /// </summary>
        public int NodeExists(coord c, bool checkOnlyXY)
        {
            for (int index = 0; index < WRAP.NODE_FreenodeCount; index++)
            {
                if (WRAP.NODE_GetData(index, PointType.FreeNode) is freenode node && node.status >= 0 &&
                    (checkOnlyXY
                        ? SolvarixMath.coincidentxy(Parser.Parse(node.c), Parser.Parse(c))
                        : SolvarixMath.coincidentxyz(Parser.Parse(node.c), Parser.Parse(c))))
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// The verify objects of the project file as the store keeps them (sorted by set-out node).
        /// </summary>
        private StoreWrapper.verifycollection BuildVerifyObjectListAsync(List<VerifyObjectModel> verifyObjectModels)
        {
            StoreWrapper.verifycollection ret = new StoreWrapper.verifycollection();
            if (verifyObjectModels != null)
            {
                foreach (VerifyObjectModel verifyObjectModel in verifyObjectModels)
                {
                    if (verifyObjectModel != null)
                    {
                        ret.Add(Parser.Parse(verifyObjectModel));
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The GIS values of the graphic's GIS record (files such as photos among them).
        /// </summary>
        private List<GISdatainfo> GetGraphicFileInfo(int graphicIndex)
        {
            return iface.GisMain.GIS_GISforGraphicfromGisRecord(graphicIndex) ?? new List<GISdatainfo>();
        }

        /// <summary>
        /// The graphics that use the node.
        /// </summary>
        private List<int> GraphicsUsingNode(int nodeindex)
        {
            List<int> ret = new List<int>();
            for (int index = 0; index < WRAP.GFX_ListCount; index++)
            {
                graphics graphic = WRAP.GFX_GetData(index);
                if (graphic != null && graphic.nodes.Contains(nodeindex))
                {
                    ret.Add(index);
                }
            }
            return ret;
        }

        /// <summary>
        /// Takes down what the stake-out put into the focus beside the marked points, which
        /// killfocus leaves: the distance circle around the target goes back to its starting radius.
        /// </summary>
        public void ErasestakelineObjects()
        {
            fokus.circrad = new focus(0).circrad;
        }
    }
}
