/*
 * Specification of a poly object: a mode, an alignment, horizontal and vertical offsets for the
 * left and right sides, and four coordinate lists named reference, left, right and spine.
 * FlowLineGraphicModel.Specification holds this type. Every field is plain storage, and the side
 * lists are not computed here from the reference list and offsets, so they stay as they were
 * assigned.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class PolyRecModel
    {
        #region Fields

        private PolyMode fMode;
        /// <summary>
        /// The four offsets each start at zero and are independent of one another, and changing any
        /// of them leaves the stored side lists untouched.
        /// </summary>
        private double fLeftOffset;
        private double fRightOffset;
        private double fLeftVerticalOffset;
        private double fRightVerticalOffset;
        private PolyAlign fAlign;
        /// <summary>
        /// All four lists start null, and each setter stores the given list by reference, so two
        /// records share one list if the same instance is assigned to both.
        /// </summary>
        private List<CoordinateModel> fReferenceList;
        private List<CoordinateModel> fLeftList;
        private List<CoordinateModel> fRightList;
        private List<CoordinateModel> fSpineList;

        #endregion

        #region Properties

        public PolyMode Mode
        {
            get
            {
                return fMode;
            }
            set
            {
                fMode = value;
            }
        }

        public double LeftOffset
        {
            get
            {
                return fLeftOffset;
            }
            set
            {
                fLeftOffset = value;
            }
        }

        public double RightOffset
        {
            get
            {
                return fRightOffset;
            }
            set
            {
                fRightOffset = value;
            }
        }

        public double LeftVerticalOffset
        {
            get
            {
                return fLeftVerticalOffset;
            }
            set
            {
                fLeftVerticalOffset = value;
            }
        }

        public double RightVerticalOffset
        {
            get
            {
                return fRightVerticalOffset;
            }
            set
            {
                fRightVerticalOffset = value;
            }
        }

        public PolyAlign Align
        {
            get
            {
                return fAlign;
            }
            set
            {
                fAlign = value;
            }
        }

        /// <summary>
        /// The getter returns the stored list itself, so edits made through it change this record.
        /// </summary>
        public List<CoordinateModel> ReferenceList
        {
            get
            {
                return fReferenceList;
            }
            set
            {
                fReferenceList = value;
            }
        }

        public List<CoordinateModel> LeftList
        {
            get
            {
                return fLeftList;
            }
            set
            {
                fLeftList = value;
            }
        }

        public List<CoordinateModel> RightList
        {
            get
            {
                return fRightList;
            }
            set
            {
                fRightList = value;
            }
        }

        public List<CoordinateModel> SpineList
        {
            get
            {
                return fSpineList;
            }
            set
            {
                fSpineList = value;
            }
        }

        #endregion
    }
}
