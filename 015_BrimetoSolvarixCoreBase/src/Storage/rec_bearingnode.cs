/*
 * Captures a bearing node for a survey record and rebuilds it on replay. One constructor copies a
 * live bearingnode and its base coordinate from the store. The other reads the same fields from a
 * surveyreader after the common node data. ReplayCreate resolves the base node, adds the bearing
 * and restores its point data.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class rec_bearingnode:rec_node
    {
        public int base1 = -1;

        public compact_coord c1;
        public double dist1;
        public float azimuth1;
        public float vang1 = 90;

        public float instrHt;

        public rec_bearingnode(int cindex, coord cc, uint statusflags, pointdatarec pd, bearingnode bn, store st) : base(cindex, cc, statusflags, pd)
        {
            base1 = bn.base1;
            // Keeping the base coordinate lets replay find the base again when the recorded index
            // no longer points at it.
            c1 = new compact_coord(st.coordAtIndex(bn.base1));

            dist1 = bn.dist1;
            // The vertical angle, instrument height and azimuth are narrowed from double to float
            // here, while dist1 stays a double.
            vang1 = (float)bn.vang1;

            instrHt = (float)bn.instrHt;

            azimuth1 = (float)bn.azimuth1;
        }

        public rec_bearingnode(surveyreader sr) : base(sr)
        {
            base1 = sr.ReadInteger();
            c1 = sr.ReadCompactCoord();

            dist1 = sr.ReadDouble();
            azimuth1 = sr.ReadFloat();

            vang1 = sr.ReadFloat();

            instrHt = sr.ReadFloat();
        }

        // Type of point - used to discriminate on record replay
        public override PointType MyType
        {
            get { return PointType.Bearing; }
        }

        public override bool ReplayCreate(store st)
        {
            var basenode = EnsureBaseNode(base1, c1.AsCoord, st);

            var newnodeindex = st.Addbearing(
                c.AsCoord,
                basenode,
                dist1,
                azimuth1,
                vang1,
                instrHt,
                true);

            RecreatePointData(newnodeindex, st);

            return true;
        }
    }
}
