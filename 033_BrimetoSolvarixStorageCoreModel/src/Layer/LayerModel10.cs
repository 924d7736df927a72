/*
 * Layer settings record: a name, four colors, contour and line-style strings, frozen and invalid
 * flags, pen length, thickness and width, an optional text specification with its use flag, and a
 * fill style, color, transparency and bitmap name. The field initializers give a new layer the
 * name "default", black pen, brush, line and text colors, and a pale green fill. The properties
 * store and return values with no validation.
 */
using System.Drawing;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Layer
{
    public class LayerModel10
    {
        #region Fields

        private string fMyName = "default";
        /// <summary>
        /// Color values are structs copied on get and set, so a value held from the getter never
        /// affects the layer, and a new Color must be assigned to change it.
        /// </summary>
        private Color fMyColorPen = Color.Black;
        private Color fMyColorBrush = Color.Black;
        private Color fMyColorLine = Color.Black;
        private Color fMyColorText = Color.Black;
        /// <summary>
        /// The default contour string, which the class neither parses nor checks.
        /// </summary>
        private string fMyContour = "*****";
        private bool fMyFrozen;
        private bool fMyInvalid;
        /// <summary>
        /// The line style is held only by name, defaulting to "&lt;Solid Line&gt;", and the class
        /// keeps no link to a style object, so renaming a style does not update this string.
        /// </summary>
        private string fMyLineStyle = "<Solid Line>";
        /// <summary>
        /// Pen length and width default to 1 and thickness to 0.001, and none of the three is
        /// checked for zero or negative values.
        /// </summary>
        private double fMyPenLength = 1;
        private double fMyPenThickness = 0.001;
        private double fMyPenWidth = 1;
        /// <summary>
        /// Starts null while UseTextSpecification starts false, and the flag is not cleared when
        /// this is set to null, so readers should check both.
        /// </summary>
        private TextSpecification fMyTextSpecification;
        private bool fMyUseTextSpecification;
        /// <summary>
        /// Having no initializer, this starts at default(LayerFillStyle), whereas the fill color
        /// starts pale green.
        /// </summary>
        private LayerFillStyle fMyLayerFillStyle;
        private Color fMyFillColor = Color.PaleGreen;
        /// <summary>
        /// A plain int starting at 0 with no clamp, so values below 0 or above 100 are stored as
        /// given.
        /// </summary>
        private int fMyFillTransparencyPercent;
        /// <summary>
        /// Starts empty, and the class does not load or check any bitmap by this name.
        /// </summary>
        private string fMyFillBitmapName = string.Empty;

        #endregion

        #region Properties

        // Name of the layer.
        public string Name
        {
            get
            {
                return fMyName;
            }
            set
            {
                fMyName = value;
            }
        }

        // Pen color for this layer.
        public Color ColorPen
        {
            get
            {
                return fMyColorPen;
            }
            set
            {
                fMyColorPen = value;
            }
        }

        // Brush color for this layer.
        public Color ColorBrush
        {
            get
            {
                return fMyColorBrush;
            }
            set
            {
                fMyColorBrush = value;
            }
        }

        // Line color for this layer.
        public Color ColorLine
        {
            get
            {
                return fMyColorLine;
            }
            set
            {
                fMyColorLine = value;
            }
        }

        // Text color for this layer.
        public Color ColorText
        {
            get
            {
                return fMyColorText;
            }
            set
            {
                fMyColorText = value;
            }
        }

        // Contour associated with this layer.
        public string Contour
        {
            get
            {
                return fMyContour;
            }
            set
            {
                fMyContour = value;
            }
        }

        // Flag to indicate whether the layer is frozen.
        public bool Frozen
        {
            get
            {
                return fMyFrozen;
            }
            set
            {
                fMyFrozen = value;
            }
        }

        // Flag to indicate whether the layer is invalid.
        public bool Invalid
        {
            get
            {
                return fMyInvalid;
            }
            set
            {
                fMyInvalid = value;
            }
        }

        // Name of the line style assigned to this layer.
        public string LineStyle
        {
            get
            {
                return fMyLineStyle;
            }
            set
            {
                fMyLineStyle = value;
            }
        }

        public double PenLength
        {
            get
            {
                return fMyPenLength;
            }
            set
            {
                fMyPenLength = value;
            }
        }

        public double PenThickness
        {
            get
            {
                return fMyPenThickness;
            }
            set
            {
                fMyPenThickness = value;
            }
        }

        public double PenWidth
        {
            get
            {
                return fMyPenWidth;
            }
            set
            {
                fMyPenWidth = value;
            }
        }

        public TextSpecification TextSpecification
        {
            get
            {
                return fMyTextSpecification;
            }
            set
            {
                fMyTextSpecification = value;
            }
        }

        /// <summary>
        /// Only a flag: setting it true does not create a TextSpecification, so that property may
        /// still be null.
        /// </summary>
        public bool UseTextSpecification
        {
            get
            {
                return fMyUseTextSpecification;
            }
            set
            {
                fMyUseTextSpecification = value;
            }
        }

        public LayerFillStyle LayerFillStyle
        {
            get
            {
                return fMyLayerFillStyle;
            }
            set
            {
                fMyLayerFillStyle = value;
            }
        }

        public Color FillColor
        {
            get
            {
                return fMyFillColor;
            }
            set
            {
                fMyFillColor = value;
            }
        }

        public int FillTransparencyPercent
        {
            get
            {
                return fMyFillTransparencyPercent;
            }
            set
            {
                fMyFillTransparencyPercent = value;
            }
        }

        public string FillBitmapName
        {
            get
            {
                return fMyFillBitmapName;
            }
            set
            {
                fMyFillBitmapName = value;
            }
        }

        #endregion
    }
}
