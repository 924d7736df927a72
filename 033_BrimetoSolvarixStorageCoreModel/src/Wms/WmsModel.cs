/*
 * Holds the settings of one WMS layer source: source, layer, CRS, format, exception, style and
 * version strings, a bounding box, brightness, visibility, a color-configuration string,
 * transparent-color settings and opacity. Properties are plain get/set, and nothing here builds a
 * request or checks values. No field has an initializer. A new instance therefore has null strings
 * and a null Box, Visible false, Opacity 0 and TransparentColor 0.
 */
using System;

namespace Brimeto.Solvarix.Storage.Core.Model.Wms
{
    public class WmsModel
    {
        private string SourceField;
        private string LayerField;
        private string CrsField;
        /// <summary>
        /// Brightness and Opacity are floats, unlike TocConfig.Opacity, which is a double starting
        /// at 1; assigning that double here needs an explicit cast that narrows the value.
        /// </summary>
        private float BrightnessField;
        /// <summary>
        /// False by default, the opposite of TocConfig.Visible, so a newly created entry reads as
        /// not visible until Visible is set.
        /// </summary>
        private bool VisibleField;
        private string FormatField;
        private string ExceptionField;
        private string StyleField;
        private string VersionField;
        /// <summary>
        /// Null on a new instance, unlike BaseSymbolModel.Bound, so readers must check it before
        /// use.
        /// </summary>
        private RectangleBoxModel BoxField;
        private string ColorConfigurationField;
        private bool UseTransparentColorField;
        /// <summary>
        /// Zero by default, while TocConfig starts its TransparentColor at a non-zero value, so the
        /// two classes do not share a default for this setting.
        /// </summary>
        private uint TransparentColorField;
        /// <summary>
        /// Defaults to 0, not 1 as in TocConfig, so code that creates an entry must set it
        /// explicitly.
        /// </summary>
        private float OpacityField;

        public string Source
        {
            get
            {
                return this.SourceField;
            }
            set
            {
                this.SourceField = value;
            }
        }

        public string Layer
        {
            get
            {
                return this.LayerField;
            }
            set
            {
                this.LayerField = value;
            }
        }

        public string Crs
        {
            get
            {
                return this.CrsField;
            }
            set
            {
                this.CrsField = value;
            }
        }

        public float Brightness
        {
            get
            {
                return this.BrightnessField;
            }
            set
            {
                this.BrightnessField = value;
            }
        }

        public bool Visible
        {
            get
            {
                return this.VisibleField;
            }
            set
            {
                this.VisibleField = value;
            }
        }

        public string Format
        {
            get
            {
                return this.FormatField;
            }
            set
            {
                this.FormatField = value;
            }
        }

        public string Exception
        {
            get
            {
                return this.ExceptionField;
            }
            set
            {
                this.ExceptionField = value;
            }
        }

        public string Style
        {
            get
            {
                return this.StyleField;
            }
            set
            {
                this.StyleField = value;
            }
        }

        public string Version
        {
            get
            {
                return this.VersionField;
            }
            set
            {
                this.VersionField = value;
            }
        }

        public RectangleBoxModel Box
        {
            get
            {
                return this.BoxField;
            }
            set
            {
                this.BoxField = value;
            }
        }

        public string ColorConfiguration
        {
            get
            {
                return this.ColorConfigurationField;
            }
            set
            {
                this.ColorConfigurationField = value;
            }
        }

        public bool UseTransparentColor
        {
            get
            {
                return this.UseTransparentColorField;
            }
            set
            {
                this.UseTransparentColorField = value;
            }
        }

        public uint TransparentColor
        {
            get
            {
                return this.TransparentColorField;
            }
            set
            {
                this.TransparentColorField = value;
            }
        }

        public float Opacity
        {
            get
            {
                return this.OpacityField;
            }
            set
            {
                this.OpacityField = value;
            }
        }
    }
}
