/*
 * Describes one step of a line drawing: which PatternElement to draw and the X, Y position it
 * applies at, all held in plain unchecked properties.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    public class StyleLineDrawActionModel
    {
        /// <summary>
        /// Holds the enum's default value until set.
        /// </summary>
        private PatternElement PatternElementField;

        /// <summary>
        /// X and Y start at 0.0 and take any double, including NaN or infinity.
        /// </summary>
        private double XField;

        private double YField;

        public PatternElement PatternElement
        {
            get
            {
                return this.PatternElementField;
            }
            set
            {
                this.PatternElementField = value;
            }
        }

        public double X
        {
            get
            {
                return this.XField;
            }
            set
            {
                this.XField = value;
            }
        }

        public double Y
        {
            get
            {
                return this.YField;
            }
            set
            {
                this.YField = value;
            }
        }
    }
}
