/*
 * Holds display settings for one TOC item: its TocType, a transparent-color flag and value, an
 * opacity, a visibility flag and an item name. Defaults give a new item Visible true, Opacity 1,
 * an empty name and UseTransparentColor false. Properties are plain get/set with no checks.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class TocConfig
    {
        private TocType TOCTypeField;

        private bool UseTransparentColorField;

        /// <summary>
        /// Starts at a fixed non-zero value rather than 0. It is only a stored number here, and
        /// UseTransparentColor starts false.
        /// </summary>
        private uint TransparentColorField = 4278190080;

        /// <summary>
        /// No range check; any double, including negatives, is stored as given.
        /// </summary>
        private double OpacityField = 1;

        private bool VisibleField = true;

        /// <summary>
        /// An empty string rather than null, so reads of a fresh item need no null check.
        /// </summary>
        private string TOCItemNameField = string.Empty;

        public TocType TOCType
        {
            get
            {
                return this.TOCTypeField;
            }
            set
            {
                this.TOCTypeField = value;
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

        public double Opacity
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

        public string TOCItemName
        {
            get
            {
                return this.TOCItemNameField;
            }
            set
            {
                this.TOCItemNameField = value;
            }
        }
    }
}
