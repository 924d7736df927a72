/*
 * Graphic record that adds a measured length, two Sd values and an offset to the base fields, and
 * is tagged GraphDimLine by its constructor. All four doubles start at zero, and the class checks
 * no range and enforces no relation between them.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class DimLenGraphicModel : BaseGraphicModel
    {
        #region Fields
        /// <summary>
        /// Stored rather than computed from the nodes or the box, so it is not updated when the
        /// geometry is edited and can drift from it.
        /// </summary>
        private double fMeasuredLength;
        private double fSdConst;
        private double fSdRate;
        private double fOffset;
        #endregion

        #region Properties

        public double MeasuredLength
        {
            get
            {
                return fMeasuredLength;
            }
            set
            {
                fMeasuredLength = value;
            }
        }

        public double SdConst
        {
            get
            {
                return fSdConst;
            }
            set
            {
                fSdConst = value;
            }
        }

        public double SdRate
        {
            get
            {
                return fSdRate;
            }
            set
            {
                fSdRate = value;
            }
        }

        public double Offset
        {
            get
            {
                return fOffset;
            }
            set
            {
                fOffset = value;
            }
        }

        #endregion

        #region Ctor

        public DimLenGraphicModel()
        {
            Id = GraphicType.GraphDimLine;
        }

        #endregion
    }
}
