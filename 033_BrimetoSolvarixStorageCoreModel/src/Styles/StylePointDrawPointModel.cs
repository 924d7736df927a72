namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    /// <summary>
    /// StylePointDrawPointModel
    /// </summary>
    public class StylePointDrawPointModel
    {
        /// <summary>
        /// Integer coordinates of one vertex of a drawn point-style shape.
        /// </summary>
        private int x;

        /// <summary>
        /// X
        /// </summary>
        public int X { get => this.x; set => this.x = value; }
        
        /// <summary>
        /// Same integer units as X.
        /// </summary>
        private int y;

        /// <summary>
        /// Y
        /// </summary>
        public int Y { get => this.y; set => this.y = value; }
    }
}
