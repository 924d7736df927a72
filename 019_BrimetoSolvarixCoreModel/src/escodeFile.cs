/*
 * Holds the data types behind escode editing. Record packs describe feature adds, removals and
 * replacements, and EscodeExtend carries graphic and node details for an extension. escodepoint
 * pairs a node index with a graphic type. escodeURrecord takes a snapshot of the tail of a point
 * list and later writes it back into an escode. The snapshot length comes from
 * escodeconstants.maxhistory, and escodeGlobals.lastgroup is one static string shared by every
 * caller.
 */
using Brimeto.Solvarix.Storage.Core.Types;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;


namespace Brimeto.Solvarix.Core.Model
{
    public static class escodeGlobals
    { 
		public static string lastgroup = "";               
	}

	public class escoderecordpack
	{
		public escoderecordtype rectype;
		public string uid_old = string.Empty;  // initialise
		public string uid_new = string.Empty;
		public int index = -1;

		// Add, Cut, Replace
		public escoderecordpack(escoderecordtype rtype, string ID_old, string ID_new, int curridx)
		{
			rectype = rtype;

			// Which ids are kept depends on the type. AddFeature keeps ID_old and curridx,
			// RemoveFeature keeps only ID_new, and ReplaceFeature keeps both ids. MODIFY and any
			// other type leave uid_old and uid_new empty and index at -1.
			switch (rtype)
			{
				case escoderecordtype.AddFeature:
					{
						uid_old = ID_old;
						index = curridx;
						break;
					}
				case escoderecordtype.RemoveFeature:
					{
						uid_new = ID_new;
						break;
					}
				case escoderecordtype.ReplaceFeature:
					{
						uid_old = ID_old;
						uid_new = ID_new;
						break;
					}

				case escoderecordtype.MODIFY:
					{
						break;
					}

				default:
					return;
			}
		}



		public escoderecordpack(escoderecordtype rtype, string ID, int curridx)
		{
			rectype = rtype;

			// This form handles only AddFeature, which empties uid_old and keeps curridx, and
			// RemoveFeature, which stores ID in uid_new. Any other type sets only rectype.
			switch (rtype)
			{
				case escoderecordtype.AddFeature:
					{
						uid_old = "";
						index = curridx;
						break;
					}

				case escoderecordtype.RemoveFeature:
					{
						uid_new = ID;
						break;
					}

				default:
					return;
			}
		}
    }

    public static class escodeconstants
    {
		/// <summary>
		/// The snapshot keeps 2 + maxhistory trailing points, which is 18 with this value.
		/// </summary>
		public static int maxhistory = (2 * 8);   // arbitrary start
	}

	public class EscodeExtend
	{
		public int graphicIndex = -1;
		public int nodeIndex = -1;
		/// <summary>
		/// The parameterless constructor leaves indices at -1 and endnode true.
		/// </summary>
		public bool endnode = true;

		public EscodeExtend()
		{
			; // extending - do nothing
		}
		public EscodeExtend(int graphicIndex, int nodeIndex, bool isendnode)
		{
			this.graphicIndex = graphicIndex;
			this.nodeIndex = nodeIndex;
			endnode = isendnode;
		}
    }


    public class escodepoint
    {
        private int nindex = -1;   // the index of a Node which is at this point on a Polyline or the start point of a Polygon
        private EscodeType pgfxtype;
		/// <summary>
		/// initialises an Escode point
		/// </summary>
		/// <param name="n_index">Node index</param>
		/// <param name="gfx">Graphic type</param>
		public escodepoint(int n_index, EscodeType gfx)
        {
            nindex = n_index;
            pgfxtype = gfx;
        }
        public int NodeIndex
        {
            get
            {
                return nindex;
            }
            set
            {
                nindex = value;
            }
        }
        public EscodeType Graphic
        {
            get
            {
                return pgfxtype;
            }
            set
            {
                pgfxtype = value;
            }
        }
    }

    public class escodeURrecord
    {
        private List<escodepoint> snapshotlist = new List<escodepoint>();
        /// <summary>
        /// Position in the source list of the first snapshotted point. 0 means the snapshot starts
        /// at the list's beginning.
        /// </summary>
        private int startpoint;
        private int remainingpoints = -1;
        private EscodeType egfx;
        public EscodeExtend extendinfo;

        public escodeURrecord(List<escodepoint> list, int remain, EscodeType currgfx, int ext_gfx, int ext_node, bool ext_isend)
        {
            extendinfo = new EscodeExtend(ext_gfx,ext_node, ext_isend);

            // For example, a 25-point list gives j = 7, so points 7 to 24 (18 of them) are copied
            // and startpoint is 7. A list of 10 is copied whole with startpoint 0.
            int j = list.Count - (2 + escodeconstants.maxhistory);
            if (list.Count >= 2 + escodeconstants.maxhistory)
            {
                // keep reduced e/t/w UR list  
				for (int i = list.Count - (2 + escodeconstants.maxhistory); i < list.Count; i++)
				{
					snapshotlist.Add(list[i]);
				}
				startpoint = j;
            }
            else
            {
                foreach (escodepoint ep in list)
                {
                    snapshotlist.Add(ep);
                }
                startpoint = 0;  // means the whole list was snapshotted
            }
            remainingpoints = remain;
            egfx = currgfx;
        }

        public int Remaining
        {
            get { return remainingpoints; }
        }

        public EscodeType GraphicType
        {
            get { return egfx; }
        }

        public int ReinstateList(escode esc)
        {
            // A startpoint of 0 clears all of esc's node indices before re-adding. Otherwise only
            // the indices from startpoint up to PointsPlaced are cleared, e.g. 30 placed with
            // startpoint 7 clears 23 from position 7. The earlier points stay and the snapshot is
            // appended after them.
            int idx = startpoint;
            if (idx == 0)
            {
                esc.ClearNodeIndices();
            }
            else
            {
                if ((esc.PointsPlaced - startpoint) > 0)
                {
                    esc.ClearRangeOfNodeIndices(startpoint, esc.PointsPlaced - startpoint);
                }
            }
            foreach (escodepoint ep in snapshotlist)
            {
                esc.AddNodeIndex(ep);
            }
            // The result is esc's placed-point count after the snapshot points are added back.
            return esc.PointsPlaced;
        }

        public List<escodepoint> TheSnapshotList
        {
            set { snapshotlist = value; }
            get { return snapshotlist; }
        }
    }
}
