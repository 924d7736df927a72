using System.Drawing;

namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    /// <summary>
    /// Specifies the style for text.
    /// </summary>
    /// <remarks>To specify colors through Zdm, please use the HTML coding, i.e. "#FF0000"</remarks>
    public class StyleTextModel : StyleModel
    {
        /// <summary>
        /// This is separate from the foreground and background colours inside TextSpecification.
        /// </summary>
        private Color textColor;

        /// <summary>
        /// Text color
        /// </summary>
        public Color TextColor { get => this.textColor; set => this.textColor = value; }

        /// <summary>
        /// Null until set; unlike the colour, it has no default instance.
        /// </summary>
        private TextSpecification textSpecification;

        /// <summary>
        /// TextSpecification
        /// </summary>
        public TextSpecification TextSpecification { get => this.textSpecification; set => this.textSpecification = value; }
    }
}
