/*
 * Extends a symbol element with text placement data: a center coordinate, a color, a
 * MacroRectangleModel and a TransformRecord. None of these is created at construction. The three
 * reference-typed properties are null and Color is Color.Empty until a caller assigns them.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Symbol
{
    public class SymbolTextElementModel : SymbolElementModel
    {
        private CoordinateModel CenterCoordinateField;
        private System.Drawing.Color ColorField;
        private MacroRectangleModel RectangleModelField;
        /// <summary>
        /// Holds a reference to a TransformRecord. If elements share one instance, a change made
        /// through one element is visible through every element that holds it.
        /// </summary>
        private TransformRecord TransRectangleField;

        public CoordinateModel CenterCoordinate
        {
            get
            {
                return this.CenterCoordinateField;
            }
            set
            {
                this.CenterCoordinateField = value;
            }
        }

        public System.Drawing.Color Color
        {
            get
            {
                return this.ColorField;
            }
            set
            {
                this.ColorField = value;
            }
        }

        public MacroRectangleModel RectangleModel
        {
            get
            {
                return this.RectangleModelField;
            }
            set
            {
                this.RectangleModelField = value;
            }
        }

        public TransformRecord TransRectangle
        {
            get
            {
                return this.TransRectangleField;
            }
            set
            {
                this.TransRectangleField = value;
            }
        }
    }
}
