/*
 * Holds the numbers of a placement transform: height, width, rotation, a base point, offsets, and
 * the sine and cosine of the rotation. Every value is a plain double starting at 0.0, with no
 * checks or derived logic.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Symbol
{
    public class TransformRecord
    {
        private double HeightField;
        private double WidthField;
        /// <summary>
        /// Rotation and the SinRotation/CosRotation pair are stored independently. Setting Rotation
        /// does not recompute them, so code that changes one must update the others to keep them
        /// consistent.
        /// </summary>
        private double RotationField;
        /// <summary>
        /// BaseX/BaseY and XOffset/YOffset are separate pairs; nothing here adds them together.
        /// </summary>
        private double BaseXField;
        private double BaseYField;
        private double XOffsetField;
        private double YOffsetField;
        /// <summary>
        /// Both start at 0.0, which is not a valid sine/cosine pair because 0² + 0² ≠ 1, so they
        /// must be set on a fresh record before they are used together.
        /// </summary>
        private double SinRotationField;
        private double CosRotationField;
        
        public double Height
        {
            get
            {
                return this.HeightField;
            }
            set
            {
                this.HeightField = value;
            }
        }

        public double Width
        {
            get
            {
                return this.WidthField;
            }
            set
            {
                this.WidthField = value;
            }
        }

        public double Rotation
        {
            get
            {
                return this.RotationField;
            }
            set
            {
                this.RotationField = value;
            }
        }

        public double BaseX
        {
            get
            {
                return this.BaseXField;
            }
            set
            {
                this.BaseXField = value;
            }
        }

        public double BaseY
        {
            get
            {
                return this.BaseYField;
            }
            set
            {
                this.BaseYField = value;
            }
        }

        public double XOffset
        {
            get
            {
                return this.XOffsetField;
            }
            set
            {
                this.XOffsetField = value;
            }
        }

        public double YOffset
        {
            get
            {
                return this.YOffsetField;
            }
            set
            {
                this.YOffsetField = value;
            }
        }

        public double SinRotation
        {
            get
            {
                return this.SinRotationField;
            }
            set
            {
                this.SinRotationField = value;
            }
        }

        public double CosRotation
        {
            get
            {
                return this.CosRotationField;
            }
            set
            {
                this.CosRotationField = value;
            }
        }
    }
}
