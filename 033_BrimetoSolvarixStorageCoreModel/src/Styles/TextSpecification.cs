using System.Drawing;
using Brimeto.Solvarix.Storage.Core.Types;
using StringAlignment = Brimeto.Solvarix.Storage.Core.Types.StringAlignment;

namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    /// <summary>
    /// Specifies the style for a text..
    /// </summary>
    /// <remarks>To specify colors through Zdm, please use the HTML coding, i.e. "#FF0000"</remarks>
    public class TextSpecification
    {
        /// <summary>
        /// Falls back to Arial when a caller never sets a font.
        /// </summary>
        private string fontName = "Arial";

        /// <summary>
        /// FontName
        /// </summary>
        public string FontName { get => this.fontName; set => this.fontName = value; }

        private string text;

        /// <summary>
        /// Text
        /// </summary>
        public string Text { get => this.text; set => this.text = value; }

        /// <summary>
        /// Defaults to zero, so text is unrotated unless set.
        /// </summary>
        private double angle = 0;

        /// <summary>
        /// Angle
        /// </summary>
        public double Angle { get => this.angle; set => this.angle = value; }

        /// <summary>
        /// Defaults to zero; this model does not read it.
        /// </summary>
        private int dataVersion;

        /// <summary>
        /// DataVersion
        /// </summary>
        public int DataVersion { get => this.dataVersion; set => this.dataVersion = value; }

        /// <summary>
        /// Defaults to 1 so that new text has a nonzero size.
        /// </summary>
        private double height = 1;

        /// <summary>
        /// Height
        /// </summary>
        public double Height { get => this.height; set => this.height = value; }

        /// <summary>
        /// This uses the project's StringAlignment type, aliased over the System.Drawing type of
        /// the same name. Its default is the first enum member.
        /// </summary>
        private StringAlignment alignment;

        /// <summary>
        /// Alignment
        /// </summary>
        public StringAlignment Alignment { get => this.alignment; set => this.alignment = value; }

        /// <summary>
        /// Defaults to Far, unlike Alignment, which takes the enum's default.
        /// </summary>
        private StringAlignment lineAlignment = StringAlignment.Far;

        /// <summary>
        /// LineAlignment
        /// </summary>
        public StringAlignment LineAlignment { get => this.lineAlignment; set => this.lineAlignment = value; }

        private bool bold;

        /// <summary>
        /// Bold
        /// </summary>
        public bool Bold { get => this.bold; set => this.bold = value; }

        private bool italic;

        /// <summary>
        /// Italic
        /// </summary>
        public bool Italic { get => this.italic; set => this.italic = value; }

        private bool underline;

        /// <summary>
        /// Underline
        /// </summary>
        public bool Underline { get => this.underline; set => this.underline = value; }

        /// <summary>
        /// Defaults to the enum's default member.
        /// </summary>
        private TextMode mode;

        /// <summary>
        /// TextMode
        /// </summary>
        public TextMode Mode { get => this.mode; set => this.mode = value; }

        /// <summary>
        /// White background and black foreground are the defaults when no colours are given.
        /// </summary>
        private Color backgroundColor = Color.White;

        /// <summary>
        /// BackgroundColor
        /// </summary>
        public Color BackgroundColor { get => this.backgroundColor; set => this.backgroundColor = value; }

        private Color foregroundColor = Color.Black;

        /// <summary>
        /// ForegroundColor
        /// </summary>
        public Color ForegroundColor { get => this.foregroundColor; set => this.foregroundColor = value; }
    }
}
