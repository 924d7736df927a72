/*
 * Plain settings record for one poly element: an auto-radius flag, element size, radius, scale,
 * style, and two values named TheTa1 and TheTa2. It does not derive from BaseGraphicModel, so it
 * carries no type tag, layer or Guid. FlowLineGraphicModel holds it both as a single element and
 * as entries of a list.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class PolyElementRecModel
    {
        #region Fields

        /// <summary>
        /// Kept beside Radius with no logic linking the two, so setting either one leaves the other
        /// unchanged.
        /// </summary>
        private bool fAutoRadius;
        private double fElementSize;
        private double fRadius;
        private double fScale;
        private PolyelementStyle fPolyElementStyle;
        /// <summary>
        /// Both values start at zero and are stored as given, with no normalization and no order
        /// enforced between them.
        /// </summary>
        private double fTheTa1;
        private double fTheTa2;
        #endregion

        #region Properties

        public bool AutoRadius
        {
            get
            {
                return fAutoRadius;
            }
            set
            {
                fAutoRadius = value;
            }
        }

        public double ElementSize
        {
            get
            {
                return fElementSize;
            }
            set
            {
                fElementSize = value;
            }
        }

        public double Radius
        {
            get
            {
                return fRadius;
            }
            set
            {
                fRadius = value;
            }
        }

        public double Scale
        {
            get
            {
                return fScale;
            }
            set
            {
                fScale = value;
            }
        }

        public PolyelementStyle PolyElementStyle
        {
            get
            {
                return fPolyElementStyle;
            }
            set
            {
                fPolyElementStyle = value;
            }
        }

        public double TheTa1
        {
            get
            {
                return fTheTa1;
            }
            set
            {
                fTheTa1 = value;
            }
        }

        public double TheTa2
        {
            get
            {
                return fTheTa2;
            }
            set
            {
                fTheTa2 = value;
            }
        }

        #endregion
    }
}
