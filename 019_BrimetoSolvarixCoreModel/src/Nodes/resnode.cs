/*
 * Represents a resection node: a header record plus an ordered list of observations that each
 * point at a target node by index. The class classifies the resection from the header's
 * calculation type and the first observation, reports which other nodes it depends on, and looks
 * up extra observation properties in a store after checking bounds.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Nodes
{
    public partial class resnode : basenode
    {
        public resecheaderrec resheader;

        public List<resobstype> resobs = new List<resobstype>();

        public override PointType CurrentPointType => PointType.Resection;

        /// <summary>
        /// Returns the target_number of the first observation that is marked invalid, has zero
        /// distance and horizontal angle and has neither frozen flag set; returns -1 when no
        /// observation matches or the list is empty.
        /// </summary>
        public int GetOriginalFixedNodeIndex()
        {
            foreach (resobstype ro in resobs)
            {
                if (!ro.valid && ro.Dist.Equals(0.0) && ro.Hz_Ang.Equals(0.0) && ro.Level_Frozen == false && ro.Hz_Frozen == false && ro.Dist.Equals(0.0))
                {
                    return ro.target_number;
                }
            }
            return -1;
        }

        public bool GetExtra(IStore store, ref ObservationExtraPropertyModel observationExtraPropertyModel, int index)
        {
            int lower = index;
            if (lower < 0)
            {
                return false;
            }
            // A negative index was rejected above, so only an index at or past the list count
            // remains to be caught before delegating to the store.
            int upper = store.ObservationExtraPropertyModelList.Count;
            if (lower < upper)
            {
                return store.GetExtra(ref observationExtraPropertyModel, index);
            }
            return false;
        }

        public resnode()
        {
            // The parameterless constructor fills the header through setdef instead of leaving it
            // unset.
            resheader.setdef();
        }

        public resnode(resecheaderrec rhead)
        {
            resheader = rhead;
        }

        public ResectionType TypeOfResection
        {
            get
            {
                switch (resheader.calctype)
                {
                    case StationCalcs.resa:
                        return ResectionType.resaminimal;

                    default:
                        {
                            // With no observations there is no first entry to inspect, so the
                            // resection is reported as full.
                            if (resobs.Count == 0)
                            {
                                return ResectionType.resbfull;
                            }

                            var firstObservation = resobs[0];
                            // This is the same placeholder test used by GetOriginalFixedNodeIndex,
                            // without the frozen flags; a leading invalid entry with zero distance
                            // and angle marks a FastTrans.
                            if (!firstObservation.valid && firstObservation.Dist.Equals(0.0) && firstObservation.Hz_Ang.Equals(0.0) && firstObservation.Dist.Equals(0.0))
                            {
                                return ResectionType.FastTrans;
                            }

                            return ResectionType.resbfull;
                        }
                }
            }
        }

        public void Add(resobstype ro)
        {
            resobs.Add(ro);
        }

        public override basenode CopyNode()
        {
            // The new node reuses this header and gets its own list, but each observation is added
            // as-is by Add.
            resnode newresnode = new resnode(resheader);
            foreach (resobstype ro in resobs)
            {
                newresnode.Add(ro);
            }
            return newresnode;
        }

        public override List<int> RequiredNodes
        {
            get
            {
                List<int> targetnumbers = new List<int>(0);
                if (resobs.Count <= 0)
                {
                    return targetnumbers;
                }
                foreach (resobstype ro in resobs)
                {
                    // Negative target numbers are skipped and duplicates are kept; for targets 3,
                    // -1, 3 the result is [3, 3].
                    if (ro.target_number >= 0)
                    {
                        targetnumbers.Add(ro.target_number);
                    }
                }
                return targetnumbers;
            }
        }
    }
}
