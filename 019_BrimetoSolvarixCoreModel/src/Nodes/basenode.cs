/*
 * Gives each survey node an identity (store index, GUID and UTC tick timestamp) and static helpers
 * that move coordinates between world and local frames using the store's active calibration
 * record. Transformation applies the planar step then the height step, and InverseTransformation
 * undoes both through LocalToWorld. Derived node types override the virtual members to resolve
 * their own coordinates and dependencies. AllRequiredNodes walks the store's dependency lists
 * until no new node indices appear.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using System;
using System.Collections.Generic;
using Brimeto.GeodeticXWrapper;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Model.Nodes
{

    /// <summary>
    /// Base node type. It holds three independent identity keys, and each IsIdentical overload
    /// compares exactly one of them.
    /// </summary>
    public class basenode
    {
        public int common_index = -1;  // This refers back to the coord array
		/// <summary>
		/// Each new instance gets a fresh GUID, so only primenode or CopyNode make two nodes share
		/// one.
		/// </summary>
		public System.Guid guid = System.Guid.NewGuid();
		/// <summary>
		/// Holds UTC ticks from construction; RtxEpoch turns this into a fractional year.
		/// </summary>
		public long TimeStamp;

        earthcoord renderWGS84;
        public basenode()
        {
            TimeStamp = DateTime.UtcNow.Ticks;
        }
        /// <summary>
        /// A node whose index was never assigned keeps -1, so IsIdentical(-1) is true for it.
        /// </summary>
        public bool IsIdentical(int nodeindex)
        {
            return nodeindex == common_index;
        }
        public bool IsIdentical(System.Guid aGuid)
        {
            return guid == aGuid;
        }
        public bool IsIdentical(long timeStamp)
        {
            return TimeStamp == timeStamp;
        }
        /// <summary>
        /// Overwrites all three identity keys with those of b, so afterwards this node compares
        /// identical to b by index, GUID and timestamp.
        /// </summary>
        public virtual void primenode(basenode b)
		{
			this.common_index = b.common_index;
			this.guid = b.guid;
			this.TimeStamp = b.TimeStamp;
		}
        /// <summary>
        /// Returns a plain basenode even when called on a derived type unless overridden. The
        /// render coordinate is not carried over.
        /// </summary>
        public virtual basenode CopyNode()
        {
            return new basenode
            {
                common_index = common_index,
                guid = guid,
                TimeStamp = TimeStamp
            };
        }

        /// <summary>
        /// The setter copies value into the existing field through copyfrom rather than replacing
        /// the reference.
        /// </summary>
        public earthcoord RendercoordWGS84
        {
            get
            { return renderWGS84; }
            set
            { renderWGS84.copyfrom(value); }
        }

        /// <summary>
        /// Base behaviour returns the stored coordinate at this node's index. Derived nodes can
        /// compute theirs instead.
        /// </summary>
        public virtual coord recalculate(IStore st)
        {
            return st.coordAtIndex(common_index);
        }

        public virtual geoErrorCode CalculateRenderCoordinate()
        {
            return geoErrorCode.NoError;
        }

        /// <summary>
        /// Returns the input unchanged when transformation is disabled, and coord.Invalid when it
        /// is enabled but the store has no calibration. Both helpers read c_in, not ret, so the
        /// height does not depend on the planar result.
        /// </summary>
        public static coord Transformation(coord c_in, IStore st)
        {
            if (st.TransformationEnabled == false)
                return (c_in);
            gpscalibrec c = st.GetTransformation();
            if (c == null)
                return coord.Invalid;
            coord ret = new coord();
            WorldToLocal2d(ref ret, c_in, c.gcal);
            WorldToLocal1d(ref ret, c_in, c.gcal);
            return ret;
        }
        public static coord InverseTransformation(coord c_in, IStore st)
        {
            if (st.TransformationEnabled == false)
                return (c_in);
            gpscalibrec c = st.GetTransformation();
            if (c == null)
                return coord.Invalid;
            coord ret = new coord();
            LocalToWorld(c_in, ref ret, c.gcal);
            return ret;
        }
        /// <summary>
        /// Starts from a copy of the world x,y, so None, invalid parameters or an unlisted type
        /// leave them untouched. The plain types apply a similarity transform where pars[4] and
        /// pars[5] carry scale times cosine and sine. For example, pars[0]=10, pars[1]=20,
        /// pars[4]=1, pars[5]=0 maps world (3,4) to local (13,24).
        /// </summary>
        public static bool WorldToLocal2d(ref coord local, coord world, gpscalculationrec gcal)
        {
            local.x = world.x;
            local.y = world.y;
            if (gcal.validparams == true && gcal.ctype != CalibrationType.None)
            {
                if (gcal.ctype == CalibrationType.Localized || gcal.ctype == CalibrationType.Geographic || gcal.ctype == CalibrationType.Plot)
                {
                    local.x = gcal.pars[0] + gcal.pars[4] * world.x - gcal.pars[5] * world.y;
                    local.y = gcal.pars[1] + gcal.pars[4] * world.y + gcal.pars[5] * world.x;
                    return (true);
                }
                // Shifts by pars[0..1] first, then rotates and scales about the calibration
                // centroid.
                if (gcal.ctype == CalibrationType.Localized_centroid || gcal.ctype == CalibrationType.Geographic_centroid || gcal.ctype == CalibrationType.Plot_centroid)
                {
                    world.x -= gcal.pars[0];
                    world.y -= gcal.pars[1];
                    local.x = gcal.centroid.x + gcal.pars[4] * world.x - gcal.pars[5] * world.y;
                    local.y = gcal.centroid.y + gcal.pars[4] * world.y + gcal.pars[5] * world.x;
                    return (true);
                }
                // Here pars[2] is an angle in radians and pars[3] a scale. Points rotate about the
                // centroid, and pars[0..1] are added afterwards.
                if (gcal.ctype == CalibrationType.Localized_north)
                {
                    double costh = System.Math.Cos(gcal.pars[2]);
                    double sinth = System.Math.Sin(gcal.pars[2]);
                    world.E -= gcal.centroid.E;
                    world.N -= gcal.centroid.N;
                    local.E = gcal.pars[0] + gcal.centroid.E + gcal.pars[3] * (world.E * costh - world.N * sinth);
                    local.N = gcal.pars[1] + gcal.centroid.N + gcal.pars[3] * (world.E * sinth + world.N * costh);
                }
            }
            return (true);
        }// end World to ThisLocal2d
        /// <summary>
        /// Adds a tilted correction plane to the world height: pars[6] is the offset, and pars[7],
        /// pars[8] are slopes over the distance from the centroid (baselocal for Localized_north).
        /// With pars[6]=0.5, pars[7]=0.001 and a point 100 below centroid.x, height rises by 0.6.
        /// </summary>
        public static bool WorldToLocal1d(ref coord local, coord world, gpscalculationrec gcal)
        {
            local.z = world.z;
            if (gcal.calcht == true)
            {
                if (gcal.ctype == CalibrationType.Localized || gcal.ctype == CalibrationType.Plot || gcal.ctype == CalibrationType.Localized_centroid
                    || gcal.ctype == CalibrationType.Geographic_centroid || gcal.ctype == CalibrationType.Plot_centroid || gcal.ctype == CalibrationType.Geographic)
                {
                    local.z = gcal.pars[6] + gcal.pars[7] * (gcal.centroid.x - world.x) + gcal.pars[8] * (gcal.centroid.y - world.y) + world.z;
                }
            }
            if (gcal.calcht == true)
            {
                if (gcal.ctype == CalibrationType.Localized_north)
                {
                    local.z = gcal.pars[6] + gcal.pars[7] * (gcal.baselocal.E - world.E) + gcal.pars[8] * (gcal.baselocal.N - world.N) + world.z;
                }
            }
            return true;
        }
        /// <summary>
        /// Starts with local copied into world, so every early exit leaves world equal to local.
        /// </summary>
        static bool LocalToWorld(coord local, ref coord world, gpscalculationrec gcal)
        {
            world.x = local.x;
            world.y = local.y;
            world.z = local.z;

            if ((gcal.validparams == true) && gcal.ctype != CalibrationType.None)
            {
                if (gcal.ctype == CalibrationType.Localized || gcal.ctype == CalibrationType.Geographic || gcal.ctype == CalibrationType.Plot)
                {
                    // a²+b² is the squared scale. Near zero the similarity cannot be inverted, so
                    // false is returned.
                    double dscal = gcal.pars[4] * gcal.pars[4] + gcal.pars[5] * gcal.pars[5];
                    if (dscal < 1e-20)
                        return false;
                    // Solves the forward equations for x. With the earlier example, local (13,24)
                    // gives (3·1+4·0)/1 = 3.
                    world.x = ((local.x - gcal.pars[0]) * gcal.pars[4] + (local.y - gcal.pars[1]) * gcal.pars[5]) / dscal;
                    // This y is only kept when pars[5] is about zero; otherwise y is re-derived
                    // from the x equation using the solved x.
                    world.y = (local.y - gcal.pars[1]) / gcal.pars[4];
                    if (System.Math.Abs(gcal.pars[5]) < 1e-10)
                    { }
                    else
                    {
                        world.y = (gcal.pars[0] + gcal.pars[4] * world.x - local.x) / gcal.pars[5];
                    }
                    if (gcal.calcht == true)
                    {
                        // The forward height is measured from the centroid, so the plane is
                        // subtracted relative to the centroid as well.
                        world.z = local.z - (gcal.pars[6] + gcal.pars[7] * (gcal.centroid.x - world.x) + gcal.pars[8] * (gcal.centroid.y - world.y));
                    }
                    return true;
                }
            }
            if ((gcal.validparams == true) && gcal.ctype != CalibrationType.None)
            {
                if ((gcal.ctype == CalibrationType.Localized_centroid || gcal.ctype == CalibrationType.Geographic_centroid || gcal.ctype == CalibrationType.Plot_centroid))
                {
                    // This branch reads pars[2] in degrees and turns it into radians. It rotates
                    // by its negative and divides by pars[3].
                    double angle = gcal.pars[2] * Math.PI / 180;

                    double angleInverse = (-1 * angle);
                    double costh = Math.Cos(angleInverse);
                    double sinth = Math.Sin(angleInverse);

                    local.E = local.E - gcal.centroid.E;
                    local.N = local.N - gcal.centroid.N;

                    // do a proper inverse rotation
                    world.E = (1 / gcal.pars[3] * (local.E * costh - local.N * sinth));
                    world.N = (1 / gcal.pars[3] * (local.E * sinth + local.N * costh));

                    // end of coordinate inverse rotation

                    world.E = world.E + gcal.pars[0];
                    world.N = world.N + gcal.pars[1];
                    if (gcal.calcht == true)
                        world.z = local.z - (gcal.pars[6] + gcal.pars[7] * (gcal.centroid.x - world.x) + gcal.pars[8] * (gcal.centroid.y - world.y));
                    return true;
                }
            }
            // Unlike the branches above, this one has no validparams check, and heights stay as
            // copied from local.
            if (gcal.ctype == CalibrationType.Localized_north)
            {
                double angle = -1 * gcal.pars[2];

                double sinth = System.Math.Sin(angle);
                double costh = System.Math.Cos(angle);

                local.E = local.E - (gcal.pars[0] + gcal.centroid.E);
                local.N = local.N - (gcal.pars[1] + gcal.centroid.N);
                // do a proper inverse rotation
                world.E = (1 / gcal.pars[3] * (local.E * costh - local.N * sinth));
                world.N = (1 / gcal.pars[3] * (local.E * sinth + local.N * costh));

                // end of coordinate inverse rotation (now globally invert)
                world.N = world.N + gcal.centroid.N;
                world.E = world.E + gcal.centroid.E;
            }
            return true;
        }

        /// <summary>
        /// Direct dependencies only; the base node has none and returns a new empty list on each
        /// read.
        /// </summary>
        public virtual List<int> RequiredNodes
        {
            get
            {
                return new List<int>();
            }
        }
        public virtual bool childof(int index)
        {
            return false;
        }
        /// <summary>
        /// Starts from the store's dependency list for this node and appends each indirect
        /// dependency once; Contains keeps duplicates out. The inner loop also visits entries
        /// appended during the same pass. The next pass starts where the previous one began
        /// appending and ends the loop when it finds nothing new.
        /// </summary>
        public List<int> AllRequiredNodes(IStore st)
        {
            List<int> rq = st.NodesRQ(common_index);
            int istart = 0;
            // The loop ends once a pass adds no new entries.
            while (rq.Count > istart)
            {
                int iend = rq.Count;
                for (int i = istart; i < rq.Count; i++)
                {
                    basenode a = st.NODE_GetData(rq[i], PointType.all_node);
                    foreach (int rqlevel2 in st.NodesRQ(a.common_index))
                    {
                        if (!rq.Contains(rqlevel2))
                            rq.Add(rqlevel2);
                    }
                }
                istart = iend;
            }
            return rq;
        }

        /// <summary>
        /// Gives -1 when the store has no free node for this index.
        /// </summary>
        public int resec_index(IStore st)
        {
            freenode a = st.GetAnyFreenode(common_index);
            if(a!=null)
                return a.resection_index;
            return -1;
        }

        public virtual PointType CurrentPointType
        {
            get
            {
                return PointType.noPointType;
            }
        }

        /// <summary>
        /// Whole year plus (day-of-year − 1)/365.25. Day 1 gives fraction 0, and day 183 of year Y
        /// gives about Y + 0.4983.
        /// </summary>
        public double RtxEpoch
        {
            get
            {

                DateTime dt = new DateTime(TimeStamp);

                double year = dt.Year;
                int dayOfYear = dt.DayOfYear;
                double year_frac = (dayOfYear - 1) / 365.25;

                return (year + year_frac);
            }
        }
    }
}
