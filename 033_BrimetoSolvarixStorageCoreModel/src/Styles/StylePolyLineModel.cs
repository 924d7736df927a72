using System.Drawing;

namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    /// <summary>
    /// Specifies the style for a polyline in Zdf.
    /// </summary>
    /// <remarks>To specify colors through Zdm, please use the HTML coding, i.e. "#FF0000"</remarks>
    public class StylePolyLineModel : StyleModel
    {
        /// <summary>
        /// Defaults to Color.Empty when never assigned.
        /// </summary>
        private Color lineColor;

        /// <summary>
        /// Line color
        /// </summary>
        public Color LineColor { get => this.lineColor; set => this.lineColor = value; }

        /// <summary>
        /// A style held as a free string, so it is not checked against any set of names here.
        /// </summary>
        private string lineStyle;

        /// <summary>
        /// Line style
        /// </summary>
        public string LineStyle { get => this.lineStyle; set => this.lineStyle = value; }

        /// <summary>
        /// Length, width and thickness are independent doubles that default to zero. Nothing here
        /// checks them against each other.
        /// </summary>
        private double penLength;

        /// <summary>
        /// Pen length
        /// </summary>
        public double PenLength { get => this.penLength; set => this.penLength = value; }

        private double penWidth;

        /// <summary>
        /// PenWidth
        /// </summary>
        public double PenWidth { get => this.penWidth; set => this.penWidth = value; }

        private double penThickness;

        /// <summary>
        /// PenThickness
        /// </summary>
        public double PenThickness { get => this.penThickness; set => this.penThickness = value; }

    }
}
