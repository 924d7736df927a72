using Brimeto.Solvarix.Storage.Core.Types;
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    /// <summary>
    /// Specifies a drawing element of a point style.
    /// </summary>
    public class StylePointDrawElementModel
    {
        /// <summary>
        /// Selects which of the other members of this element apply.
        /// </summary>
        private PointStyleDrawType pointStyleDrawType;
        
        /// <summary>
        /// PointStyleDrawType
        /// </summary>
        public PointStyleDrawType PointStyleDrawType { get => this.pointStyleDrawType; set => this.pointStyleDrawType = value; }

        /// <summary>
        /// No initializer, so this stays null for element types that do not set it. Per the
        /// summary, it holds polygon vertices.
        /// </summary>
        private List<StylePointDrawPointModel> stylePointDrawPointModelList;

        /// <summary>
        /// StylePointDrawPointModelList If PointStyleDrawType is point, then this list specifies the polygon points.
        /// </summary>
        public List<StylePointDrawPointModel> StylePointDrawPointModelList { get => this.stylePointDrawPointModelList; set => this.stylePointDrawPointModelList = value; }

        /// <summary>
        /// Null unless set; holds a path to the bitmap rather than image data.
        /// </summary>
        private string bitmapSource;

        /// <summary>
        /// BitmapSource Specifies the path to the bitmap.
        /// </summary>
        public string BitmapSource { get => this.bitmapSource; set => this.bitmapSource = value; }

        /// <summary>
        /// Null unless set.
        /// </summary>
        private string text;

        /// <summary>
        /// Text Specifies the text.
        /// </summary>
        public string Text { get => this.text; set => this.text = value; }

        /// <summary>
        /// Defaults to zero until set.
        /// </summary>
        private double height;

        /// <summary>
        /// Height
        /// </summary>
        public double Height { get => this.height; set => this.height = value; }

        /// <summary>
        /// Kept as a raw int, unlike TextSpecification, which uses a StringAlignment enum.
        /// </summary>
        private int alignment;

        /// <summary>
        /// Alignment
        /// </summary>
        public int Alignment { get => this.alignment; set => this.alignment = value; }
    }
}
