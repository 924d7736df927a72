/*
 * Holds the fields shared by the graphic record types in this document: a type tag, bounding box,
 * layer, line and area style indexes, status modes, node index list and a Guid. Each derived class
 * here sets Id in its parameterless constructor, so the tag follows the concrete class unless a
 * caller overwrites it later. The properties store and return exactly what they are given, with no
 * validation.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public abstract class BaseGraphicModel
    {
        #region Fields

        /// <summary>
        /// Created up front, as is the node list, so a new record returns no null here unless a
        /// caller assigns null through the setter.
        /// </summary>
        private RectangleBoxModel fBoxRectangle = new RectangleBoxModel();
        private GraphicType fId;
        private int fLayerIndex;
        private int fStyleIndex;
        /// <summary>
        /// Starts at -1, while LayerIndex and StyleIndex start at 0, so a new record carries -1
        /// here until an area style index is assigned.
        /// </summary>
        private int fAreaStyleIndex = -1;
        private GraphicsStatusModes fGraphicsStatusModes;
        private List<int> fNodeIndices = new List<int>();
        private Guid fGuid;

        #endregion

        #region Properties

        public RectangleBoxModel BoxRectangle
        {
            get
            {
                return fBoxRectangle;
            }
            set
            {
                fBoxRectangle = value;
            }
        }

        public GraphicType Id
        {
            get
            {
                return fId;
            }
            set
            {
                fId = value;
            }
        }

        public int LayerIndex
        {
            get
            {
                return fLayerIndex;
            }
            set
            {
                fLayerIndex = value;
            }
        }

        public int StyleIndex
        {
            get
            {
                return fStyleIndex;
            }
            set
            {
                fStyleIndex = value;
            }
        }

        public int AreaStyleIndex
        {
            get
            {
                return fAreaStyleIndex;
            }
            set
            {
                fAreaStyleIndex = value;
            }
        }

        public GraphicsStatusModes GraphicsStatusModes
        {
            get
            {
                return fGraphicsStatusModes;
            }
            set
            {
                fGraphicsStatusModes = value;
            }
        }

        /// <summary>
        /// The getter returns the live list rather than a copy, so adding to it changes the record,
        /// and the setter swaps in the given list by reference.
        /// </summary>
        public List<Int32> NodeIndices
        {
            get
            {
                return fNodeIndices;
            }
            set
            {
                fNodeIndices = value;
            }
        }

        /// <summary>
        /// Unique id for the object.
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

        #region Ctor

        /// <summary>
        /// Protected and empty: the field initializers do all the setup, and the type tag is left
        /// for the derived constructor to set.
        /// </summary>
        protected BaseGraphicModel()
        {
        }

        #endregion
    }
}
