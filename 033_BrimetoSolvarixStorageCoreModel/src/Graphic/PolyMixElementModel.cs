/*
 * One segment of a poly-mix graphic: its PolymixType, a node count, the list of node indexes it
 * uses, and its own Guid. The class does not derive from BaseGraphicModel and performs no checks.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class PolyMixElementModel
    {
        #region Fields
        private PolymixType fPmePolyMixType;
        /// <summary>
        /// Stored separately from NodeIndexList, so the count does not change when that list
        /// changes, and callers must keep the two in step.
        /// </summary>
        private int fPmeNodeCount;
        /// <summary>
        /// Starts null, unlike the base graphic node list, which its field initializer creates up
        /// front.
        /// </summary>
        private List<int> fNodeIndexList;
        private Guid fGuid;
        #endregion

        #region Properties
        public PolymixType PmePolyMixType
        {
            get
            {
                return fPmePolyMixType;
            }
            set
            {
                fPmePolyMixType = value;
            }
        }

        public int PmeNodeCount
        {
            get
            {
                return fPmeNodeCount;
            }
            set
            {
                fPmeNodeCount = value;
            }
        }

        public List<int> NodeIndexList
        {
            get
            {
                return fNodeIndexList;
            }
            set
            {
                fNodeIndexList = value;
            }
        }

        /// <summary>
        /// Unique id for the polymix graphic.
        /// </summary>
        public Guid Guid
        {
            get
            {
                return fGuid;
            }
            set
            {
                fGuid = value;
            }
        }
        #endregion
    }
}
