#nullable disable
using System.Linq;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.SpatialIndex;
using Brimeto.Solvarix.SpatialIndex.Common;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base.Storage;

public partial class store : IStore
{
    private void RebuildSpatialNodeIndex()
    {
        // set up the new spatial node index (for fast loading of nodes)
        if (pointsdirty)
        {
            // The index is rebuilt from scratch, so keys must match current free-node positions.
            // Deleted nodes are left out.
            spatialNodeIndex.Clear();
            for (int i = 0; i < WRAP.NODE_FreenodeCount; i++)
            {
                freenode freenode = (freenode)WRAP.NODE_GetData(i, PointType.FreeNode);
                if (!PointsstatusHelper.IsDeleted(freenode.status))
                {
                    spatialNodeIndex.Add(new PointD(freenode.c.x, freenode.c.y), i);
                }
            }
        }
    }

    /// <summary>
    /// There is a need of a way to work with graphic design (probably only in the Modeer, as a model in Planner cannot be changed)
    /// functions that would make it easier to change just the information pertinent to the graphic and still work with the list/versioning system
    /// without having to create a new node
    /// </summary>
    /// <param name="OriginalNode"></param>
    /// <param name="NewNode"></param>
    /// <param name="GraphicsNode"></param>
    private void AddGraphicNodeReplaced(int OriginalNode, int NewNode, int GraphicsNode)
    {
        WRAP.AddGFXnodereplaced(OriginalNode, NewNode, GraphicsNode);
    }

    /// <summary>
    /// Delete a node in speedrafting
    /// Is related to speedrafting but also used by Penkeeper.
    /// </summary>
    /// <param name="index">Node index</param>
    /// <returns>Succes</returns>
    private bool DeleteSpeedraftNode(int index)
    {
        // Out-of-range indices are rejected before any lookup, so callers get false instead of an
        // exception.
        if (index < 0 || index >= WRAP.NODE_FreenodeCount)
        {
            return false;
        }

        freenode freenode2 = (freenode)WRAP.NODE_GetData(index, PointType.FreeNode);
        coord coordO = new coord(freenode2.c);
        // A copy of the node, marked deleted, is written back in its own slot. Through
        // NODE_ReplaceData this goes into the list/versioning system rather than removing the entry.
        freenode fb = new freenode(freenode2, this);
        fb.pnr_id = freenode2.pnr_id;
        fb.pnr_index = freenode2.pnr_index;
        fb.status = PointsstatusHelper.ToDeleted(fb.status);
        WRAP.NODE_ReplaceData(fb, index, fb, index, GetPointRecordFromFreenode(freenode2), PointType.FreeNode, coordO, this);
        RebuildSpatialNodeIndex();
        Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.modified = true;
        return true;
    }

    /// <summary>
    /// Change a node point number
    /// </summary>
    /// <param name="index">Node index</param>
    /// <param name="pn_index">New point pn_index</param>
    /// <returns></returns>
    public bool AlterPointIndexOfNode(int index, int pn_index)
    {
        if (index < 0 || index >= WRAP.NODE_FreenodeCount)
        {
            return false;
        }

        freenode freenode = (freenode)WRAP.NODE_GetData(index, PointType.FreeNode);
        coord coordm = new coord(freenode.c);
        // The node is rebuilt from its coordinate, so each field that must survive is copied
        // across explicitly. A field left out of this list takes the constructor's value.
        freenode freenode2 = new freenode(new coord(freenode.c.x, freenode.c.y, freenode.c.z, freenode.mytype), index, this);
        freenode2.flags = freenode.flags;
        // The status is taken from the fresh node, not the old one, before it is marked as
        // changed.
        freenode2.status = PointsstatusHelper.TryToChanged(freenode2.status);
        freenode2.pnr_id = freenode.pnr_id;
        freenode2.pnr_index = pn_index;
        freenode2.extra_index = freenode.extra_index;
        freenode2.Is2D = freenode.Is2D;
        freenode2.HasVerifyNode = freenode.HasVerifyNode;
        freenode2.recalcflag = freenode.recalcflag;
        WRAP.NODE_ReplaceData(freenode2, index, freenode2, index, GetPointRecordFromFreenode(freenode), PointType.FreeNode, coordm, this);
        return true;
    }

    /// <summary>
    /// Get gps+ node data, if there is no measurement return False
    /// </summary>
    /// <param name="index">pointnumber</param>
    /// <param name="newantht">precice antenna height</param>
    /// <returns>Succes</returns>
    public bool AlterGPSantennaHeight(int index, double newantht)
    {
        double heightRatio = default(double);
        double heightChange = default(double);
        pointdatarec pndr = default(pointdatarec);
        coord c = default(coord);
        coord c2 = default(coord);
        coord c3 = default(coord);
        freenode fn = GetAnyFreenode(index);
        if (fn == null)
        {
            return false;
        }
        coord owneroldcoord = new coord(fn.c);
        gpsnode gpsnode = (gpsnode)MoreDataAtPointNumberOK(fn);
        if (gpsnode == null)
        {
            return false;
        }
        int extraIndex = fn.extra_index;
        // Ratio of the new effective height to the old one (antht minus antvoff), used below to
        // scale the tilt precisions. Example: old 2.0 - 0.1 = 1.9, new 3.8 gives 2.0. An antht
        // equal to antvoff divides by zero.
        heightRatio = newantht / (gpsnode.grec.antht - gpsnode.grec.antvoff);
        // Height change as a difference: with the same old effective height of 1.9 and a new
        // height of 2.3, heightChange is 0.4.
        heightChange = newantht - (gpsnode.grec.antht - gpsnode.grec.antvoff);
        gpsnode.grec.antht += heightChange;

        // For any collection mode other than 10 the antenna sits plumb over the point, so the
        // whole height change is taken off the WGS84 altitude.
        if (gpsnode.grec.collectionmode != 10)
        {
            gpsnode.grec.wgs84.alt -= heightChange;
        }
        else
        {
            c = default(coord);
            c2 = default(coord);
            c3 = default(coord);
            // Mode 10 takes the tilt branch: the measured position and the phase-centre position
            // are converted to cartesian XYZ here.
            datum7pt.GetXYZFromLatLonAltWGS84(ref c, gpsnode.grec.wgs84);
            datum7pt.GetXYZFromLatLonAltWGS84(ref c2, gpsnode.grec.tilt.wgs84Phase);
            double offsetFactor = heightChange / SolvarixCogo.Distancexyz(Parser.Parse(c), Parser.Parse(c2));
            c3 = new coord(c.x + (c.x - c2.x) * offsetFactor, c.y + (c.y - c2.y) * offsetFactor, c.z + (c.z - c2.z) * offsetFactor, c.type);
            datum7pt.GetLatLonAltFromXYZWGS84(c3, ref gpsnode.grec.wgs84);
            // Only the part of each precision above the phase-centre precision is scaled by the
            // height ratio, so the phase precision itself stays fixed.
            gpsnode.grec.rms2D = (gpsnode.grec.rms2D - gpsnode.grec.tilt.hPrecisionPhase) * heightRatio + gpsnode.grec.tilt.hPrecisionPhase;
            gpsnode.grec.rms1D = (gpsnode.grec.rms1D - gpsnode.grec.tilt.vPrecisionPhase) * heightRatio + gpsnode.grec.tilt.vPrecisionPhase;
        }

        // Without a coordinate system no grid coordinate can be derived. The GPS record has
        // already been changed in memory at this point, but nothing is written back.
        if (iface.CoordinateSystem == null)
        {
            return false;
        }
        c = iface.CoordinateSystem.CalcCoord(ref gpsnode, gpsnode.grec.wgs84, true, true);
        fn.c = new coord(c.x, c.y, c.z, c.type);
        fn.status = PointsstatusHelper.TryToChanged(fn.status);
        pndr = GetPointRecordFromFreenode(fn);
        // Writes the GPS record at extra_index and the owning free node at index in one replace,
        // passing the old owner coordinate so the change can be tracked.
        WRAP.NODE_ReplaceData(gpsnode, extraIndex, fn, index, pndr, PointType.GNSS, owneroldcoord, this);
        Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.modified = true;
        return true;
    }

    /// <summary>
    /// Get gps+ node data, if there is no measurement return False
    /// </summary>
    /// <param name="index">pointnumber</param>
    /// <param name="newantht">precice antenna height</param>
    /// <returns>Succes</returns>
    public bool AlterVerifyGPSantennaHeight(int index, double newantht)
    {
        double heightChange = default(double);
        freenode fn = GetAnyFreenode(index);
        if (fn == null)
        {
            return false;
        }
        coord owneroldcoord = new coord(fn.c);
        verifygpsnode verifygpsnode = (verifygpsnode)MoreDataAtPointNumberOK(fn);
        if (verifygpsnode == null)
        {
            return false;
        }
        int extraIndex = fn.extra_index;
        // A verify node applies only the plain height difference to antht and altitude, with no
        // tilt handling.
        heightChange = newantht - (verifygpsnode.grec.antht - verifygpsnode.grec.antvoff);
        verifygpsnode.grec.antht += heightChange;
        verifygpsnode.grec.wgs84.alt -= heightChange;
        if (iface.CoordinateSystem == null)
        {
            return false;
        }
        // CalcCoord takes a gpsnode by ref, so the verify node is passed through a gpsnode
        // variable.
        gpsnode grecSpeedraft = verifygpsnode;
        coord
            c2 = iface.CoordinateSystem.CalcCoord(ref grecSpeedraft, verifygpsnode.grec.wgs84, true, true);
        fn.c = new coord(c2.x, c2.y, c2.z, c2.type);
        WRAP.NODE_ReplaceData(verifygpsnode, extraIndex, fn, index, GetPointRecordFromFreenode(fn), PointType.VerifyGPS, owneroldcoord, this);
        Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.modified = true;
        return true;
    }

    /// <summary>
    /// Alter 2Dflag (++ only)
    /// </summary>
    /// <param name="index">pointnumber</param>
    /// <param name="is2D">New value</param>
    /// <returns>succes</returns>
    public bool Alter2DflagOfNode(int index, bool is2D)
    {
        if (index < 0 || index >= WRAP.NODE_FreenodeCount)
        {
            return false;
        }

        freenode freenode = (freenode)WRAP.NODE_GetData(index, PointType.FreeNode);
        coord coordd = new coord(freenode.c);
        // Built the same way as in AlterPointIndexOfNode, but here the guid is also carried over
        // so the node keeps its identity.
        freenode freenode2 = new freenode(new coord(freenode.c.x, freenode.c.y, freenode.c.z, freenode.mytype), index, this);
        freenode2.flags = freenode.flags;
        freenode2.status = PointsstatusHelper.TryToChanged(freenode2.status);
        freenode2.pnr_id = freenode.pnr_id;
        freenode2.pnr_index = freenode.pnr_index;
        freenode2.extra_index = freenode.extra_index;
        freenode2.Is2D = is2D;
        freenode2.HasVerifyNode = freenode.HasVerifyNode;
        freenode2.recalcflag = freenode.recalcflag;
        ((basenode)freenode2).guid = ((basenode)freenode).guid;

        WRAP.NODE_ReplaceData(freenode2, index, freenode2, index, GetPointRecordFromFreenode(freenode), PointType.FreeNode, coordd, this);

        Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.modified = true;
        return true;
    }

    /// <summary>
    /// Change a node coordinate
    /// </summary>
    /// <param name="index">Node index</param>
    /// <param name="c">New coordinate</param>
    /// <returns>True</returns>
    public bool AlterCoordOfNode(int index, coord c)
    {
        if (index < 0 || index >= WRAP.NODE_FreenodeCount)
        {
            return false;
        }

        freenode freenode = (freenode)WRAP.NODE_GetData(index, PointType.FreeNode);
        coord coord = new coord(freenode.c);
        // The stored node itself is changed here, before the copy is made. GetPointRecordFromFreenode(freenode) below
        // therefore sees the new coordinate, while the saved coord keeps the old one.
        freenode.status = PointsstatusHelper.TryToChanged(freenode.status);
        freenode.c = c;
        freenode value = new freenode(freenode, this);
        value.status = PointsstatusHelper.TryToChanged(freenode.status);
        // This assumes the free-node models, in list order and whatever their status, line up with
        // the store's free-node indices. A shorter list throws here.
        ProjectDataContainer.NodeList.Where((BaseNodeModel node) => node is FreeNodeModel).Cast<FreeNodeModel>().ToList()[index].Coordinate = Parser.Parse(c);
        WRAP.NODE_ReplaceData(value, index, value, index, GetPointRecordFromFreenode(freenode), PointType.FreeNode, coord, this);
        Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.modified = true;
        return true;
    }
}
