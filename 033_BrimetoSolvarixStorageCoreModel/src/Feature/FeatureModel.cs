/*
 * Describes a feature definition: its name, favourite flag, layer, style and area style names, GIS
 * name, EscodeFeature and EscodeType, default point code, post-adjust flag, height, width,
 * rotation-or-radius value and symbol name. Every property just returns or stores its backing
 * field. Unlike CalibrationObsRecordModel or DimensionModel, its strings start as string.Empty
 * rather than null, and its three size numbers start at -1 instead of 0.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Feature
{
    public class FeatureModel
    {
        /// <summary>
        /// Identity of the entry while the app runs (a new one per instance, kept by copies), so
        /// an entry can be found again whatever its name.
        /// </summary>
        public string Guid { get; set; } = System.Guid.NewGuid().ToString();

        /// <summary>
        /// The name starts as string.Empty, but the setter has no null check, so a null name can
        /// still be stored and later read back as null.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public bool IsFavorite
        {
            get
            {
                return isFavorite;
            }
            set
            {
                isFavorite = value;
            }
        }
        public string LayerName
        {
            get
            {
                return layerName;
            }
            set
            {
                layerName = value;
            }
        }
        public string StyleName
        {
            get
            {
                return styleName;
            }
            set
            {
                styleName = value;
            }
        }
        public string AreaStyleName
        {
            get
            {
                return areaStyleName;
            }
            set
            {
                areaStyleName = value;
            }
        }
        public string GisName
        {
            get
            {
                return gisName;
            }
            set
            {
                gisName = value;
            }
        }
        /// <summary>
        /// EscodeFeature and EscodeType are independent fields left at their type's default until
        /// set, and nothing here checks that they agree with each other.
        /// </summary>
        public EscodeFeature EscodeFeature
        {
            get
            {
                return escodeFeature;
            }
            set
            {
                escodeFeature = value;
            }
        }
        public EscodeType EscodeType
        {
            get
            {
                return escodeType;
            }
            set
            {
                escodeType = value;
            }
        }
        public string DefaultPointCode
        {
            get
            {
                return defaultPointCode;
            }
            set
            {
                defaultPointCode = value;
            }
        }
        /// <summary>
        /// False until set; the flag has no effect inside this class.
        /// </summary>
        public bool PostAdjust
        {
            get
            {
                return postAdjust;
            }
            set
            {
                postAdjust = value;
            }
        }
        /// <summary>
        /// Height, Width and RotationOrRadius start at -1 rather than 0, so a newly created feature
        /// reads -1 for each; the setters accept any double, including -1 itself and 0.
        /// </summary>
        public double Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
        public double Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        public double RotationOrRadius
        {
            get
            {
                return rotationOrRadius;
            }
            set
            {
                rotationOrRadius = value;
            }
        }
        public string SymbolName
        {
            get
            {
                return symbolName;
            }
            set
            {
                symbolName = value;
            }
        }

        /// <summary>
        /// The initializers run for each new instance, so every string member starts empty, and
        /// only IsFavorite, EscodeFeature, EscodeType and PostAdjust keep their type defaults.
        /// </summary>
        private string name = string.Empty;

        private bool isFavorite;

        private string layerName = string.Empty;

        private string styleName = string.Empty;

        private string areaStyleName = string.Empty;

        private string gisName = string.Empty;

        private EscodeFeature escodeFeature;
        private EscodeType escodeType;
        private string defaultPointCode = string.Empty;
        private bool postAdjust;

        private double height = -1d;

        private double width = -1d;

        private double rotationOrRadius = -1d;

        private string symbolName = string.Empty;
    }
}
