/*
 * Holds the fill settings of an area style on top of what StyleModel carries: a fill color, a
 * LayerFillStyle choice, a bitmap leaf name and an integer transparency. Each property is a plain
 * get/set over its backing field, with no checks or side effects.
 */
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    public class StyleAreaModel : StyleModel
    {
        /// <summary>
        /// The struct default, Color.Empty, until a caller assigns a color.
        /// </summary>
        private System.Drawing.Color FillColorField;
        private LayerFillStyle LayerFillStyleField;
        /// <summary>
        /// Null on a new instance until a caller assigns it.
        /// </summary>
        private string FillBitmapLeafNameField;
        /// <summary>
        /// Any int is accepted; no range is enforced here.
        /// </summary>
        private int FillTransparencyField;

        public System.Drawing.Color FillColor
        {
            get
            {
                return this.FillColorField;
            }
            set
            {
                this.FillColorField = value;
            }
        }

        public LayerFillStyle LayerFillStyle
        {
            get
            {
                return this.LayerFillStyleField;
            }
            set
            {
                this.LayerFillStyleField = value;
            }
        }

        public string FillBitmapLeafName
        {
            get
            {
                return this.FillBitmapLeafNameField;
            }
            set
            {
                this.FillBitmapLeafNameField = value;
            }
        }

        public int FillTransparency
        {
            get
            {
                return this.FillTransparencyField;
            }
            set
            {
                this.FillTransparencyField = value;
            }
        }
    }
}
