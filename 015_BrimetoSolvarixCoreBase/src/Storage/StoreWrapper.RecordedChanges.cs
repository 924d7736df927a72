using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools.ConstructRec;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class StoreWrapper
    {
        /// <summary>
        /// Records the coordinate system now chosen (system, zone, datum, geoid and the geodetic
        /// library switch), the way SaveProjectReductionTypes records the reduction type.
        /// </summary>
        public void SaveCoordinateSystemChanges()
        {
            var pkg = new configurationUpdatePackage();
            pkg.CoordSys_Include = true;
            pkg.CoordSys_UseSolvarixProjection = coordinateSystemManager.UseSolvarixProjection;
            pkg.CoordSys_UseBrimetoGeodeticLibrary = coordinateSystemManager.UseBrimetoGeodeticLibrary;
            pkg.CoordSys_gpspresetselected = gnssSettingManager.gpspresetselected;
            pkg.CoordSys_SystemSelected = gnssSettingManager.Survey_SystemSelected;
            pkg.CoordSys_ZoneSelected = gnssSettingManager.Survey_ZoneSelected;
            pkg.CoordSys_DatumSelected = gnssSettingManager.Survey_DatumSelected;
            pkg.CoordSys_GeoidSelected = gnssSettingManager.Survey_GeoidSelected;
            pkg.CoordSys_brimetobin = gnssSettingManager.Survey_SystemCSIB;
            Recorder.Add(recorderitemtype.configpack_update, pkg, -1);
        }

        /// <summary>
        /// Records that the graphic uses newNode where it used originalNode.
        /// </summary>
        public void AddGFXnodereplaced(int originalNode, int newNode, int graphicIndex)
        {
            Recorder.AddGfxNodeReplaced(graphicIndex, originalNode, newNode, Store);
        }

        /// <summary>
        /// Records that the nodes from startnodeindex on and the bounds of their graphics were
        /// worked out again.
        /// </summary>
        public void AddRecalculatedNodesandBounds(int startnodeindex)
        {
            Recorder.AddRecalculatedNodesandBounds(startnodeindex, Store);
        }

        /// <summary>
        /// The frame of the line from (x1,y1) to (x2,y2) for CONS_rotateforgetrot and
        /// CONS_rotateforset2: origin (x1,y1), hypot the length, sinang/cosang its direction. A
        /// line of no length gets the direction of the x axis.
        /// </summary>
        void CONS_createhypot(double x1, double y1, double x2, double y2, out rotaterec rot)
        {
            rot = new rotaterec();
            rot.orgx = x1;
            rot.orgy = y1;
            rot.hypot = CONS_sqrt(CONS_sqr(x2 - x1) + CONS_sqr(y2 - y1));
            if (rot.hypot > 0)
            {
                rot.sinang = (y2 - y1) / rot.hypot;
                rot.cosang = (x2 - x1) / rot.hypot;
            }
            else
            {
                rot.sinang = 0;
                rot.cosang = 1;
            }
        }

        /// <summary>
        /// Records that the bounds of the graphics at the node were worked out again (the graphic
        /// index is one of them; the replay recalculates all graphics at the node).
        /// </summary>
        public void AddRecalculatedBoundsforNode(int nodeindex, int gfxindex)
        {
            Recorder.AddRecalculatedNodesandBounds(nodeindex, Store);
        }

        /// <summary>
        /// The points where the construction at index1 meets each of the other constructions, as
        /// the construction nodes to store there (ConstructionType: the point and both
        /// constructions); as in pass_cons_parcel, a point that already holds a construction node
        /// is left out. The crossings are those the construction nodes recalculate to
        /// (ConstructRec.Intersections).
        /// </summary>
        public List<object> GetIntersectionsWithCurrent(int index1)
        {
            List<object> ret = new List<object>();
            ConstructRec con1 = CNST_GetData(index1);
            if (con1 == null)
            {
                return ret;
            }
            for (int index = 0; index < CNST_ListCount; index++)
            {
                ConstructRec con2 = CNST_GetData(index);
                if (index == index1 || con2 == null)
                {
                    continue;
                }
                foreach (coord pt in con1.Intersections(con2))
                {
                    if (!validnode(pt, 21))
                    {
                        ret.Add(new ConstructionType(pt, con1.AsConsdata(), con2.AsConsdata(), false));
                    }
                }
            }
            return ret;
        }

        public partial class verifycollection
        {
            /// <summary>
            /// Like AddNode, with the accept mode of the new check: the set-out node's object is
            /// reused (or made and inserted in sorted order) and the check is attached to it.
            /// </summary>
            public int AddNodeNew(int setoutnode, int verifynode, VerifyAcceptMode acceptmode, VerifyType flagtype)
            {
                verifyobject key = new verifyobject(setoutnode, true);
                verifyobject vo;
                int index = BinarySearch(0, Count, key, null);
                if (index >= 0)
                {
                    vo = (verifyobject)this[index];
                }
                else
                {
                    vo = new verifyobject(setoutnode, true);
                    index = Add(vo);
                }
                vo.addverifynodeNew(verifynode, acceptmode, flagtype);
                return index;
            }
        }
    }
}
