using System.Drawing;

namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    /// <summary>
    /// Specifies the style for a point.
    /// </summary>
    /// <remarks>To specify colors through Zdm, please use the HTML coding, i.e. "#FF0000"</remarks>
    public class StylePointModel : StyleModel
    {
        /// <summary>
        /// A struct, so it defaults to Color.Empty rather than null when never assigned.
        /// </summary>
        private Color pointColor;
        
        /// <summary>
        /// PointColor
        /// </summary>
        public Color PointColor { get => this.pointColor; set => this.pointColor = value; }

        /// <summary>
        /// A style held as a string, not an enum, so any value is accepted here.
        /// </summary>
        private string pointStyle;

        /// <summary>
        /// PointStyle
        /// </summary>
        public string PointStyle { get => this.pointStyle; set => this.pointStyle = value; }

        /// <summary>
        /// Separate from PointColor, so the symbol and the point marker can be coloured
        /// independently.
        /// </summary>
        private Color symbolColor;

        /// <summary>
        /// SymbolColor
        /// </summary>
        public Color SymbolColor { get => this.symbolColor; set => this.symbolColor = value; }

        /// <summary>
        /// Names a bitmap, not a file path.
        /// </summary>
        private string symbolName;

        /// <summary>
        /// SymbolName - Specify the bitmap name.
        /// </summary>
        public string SymbolName { get => this.symbolName; set => this.symbolName = value; }

        /// <summary>
        /// Width, height and rotation all default to zero until set.
        /// </summary>
        private double symbolWidth;

        /// <summary>
        /// SymbolWidth
        /// </summary>
        public double SymbolWidth { get => symbolWidth; set => symbolWidth = value; }

        private double symbolHeight;

        /// <summary>
        /// SymbolHeight
        /// </summary>
        public double SymbolHeight { get => symbolHeight; set => symbolHeight = value; }

        /// <summary>
        /// The unit of this rotation is not fixed by this model.
        /// </summary>
        private double symbolRotation;

        /// <summary>
        /// SymbolRotation
        /// </summary>
        public double SymbolRotation { get => symbolRotation; set => symbolRotation = value; }
    }
}
