namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    /// <summary>
    /// graphical elements - description against figure:
    /// none  - none
    /// 1rect - indirect corners
    /// 2rect - oblique corners
    /// 3rect - near and far edges
    /// 1circ - indirect centre and 1 pt
    /// 2circ - 2 pts which define diameter
    /// 3circ - 3 pts on circumference
    /// arc   - 3pt arc with center
    /// text  - text element
    /// symbol- symbol element
    /// dim   - linear dimension
    /// poly	  - polyline line
    /// line	  - search line (store start and length in bearing and distance for 3D	
    /// </summary>
    public enum WrapperType
    {
        /// <summary>
        /// No information.
        /// </summary>
        none = 0,
        /// <summary>
        /// Rectangle defined by 2 points.
        /// </summary>
        Rect2 = 1,
        /// <summary>
        /// Rectangle defined by 3 points.
        /// </summary>
        Rect3 = 2,
        /// <summary>
        /// Circle defined by point and center.
        /// </summary>
        Circ1 = 3,
        /// <summary>
        /// Circle defined by two points.
        /// </summary>
        Circ2 = 4,
        /// <summary>
        /// Circle defined by three points.
        /// </summary>
        Circ3 = 5,
        /// <summary>
        /// An arc defined by three points and a center point.
        /// </summary>
        Arc = 6,
        /// <summary>
        /// A text element.
        /// </summary>
        Text = 7,
        /// <summary>
        /// A symbol element.
        /// </summary>
        Symbol = 8,
        /// <summary>
        /// A linear dimension.
        /// </summary>
        Dim = 9,
        /// <summary>
        /// A polyline.
        /// </summary>
        Poly = 10,
        /// <summary>
        /// A searchline.
        /// </summary>
        Line = 11
    }
}
