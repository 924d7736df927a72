/*
 * Holds one symbol: its base position, two anchor coordinates, a bounding box, an index, a name,
 * an optional named layer, a MacroRectangleModel and the list of SymbolElementModel parts that
 * draw it. Unlike SymbolElementModel, every reference field here is created at construction. A
 * fresh instance therefore has non-null anchors, bound and rectangle, empty strings and an empty
 * element list. Properties are plain get/set with no validation, and the setters accept null,
 * which replaces those defaults.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Storage.Core.Model.Symbol
{
    public class BaseSymbolModel
    {
        private double BaseXField;
        private double BaseYField;
        /// <summary>
        /// Anchor1 and Anchor2 each get their own CoordinateModel, so changing one does not affect
        /// the other on a fresh instance; a caller who assigns the same object to both links them.
        /// </summary>
        private CoordinateModel Anchor1Field = new CoordinateModel();
        private CoordinateModel Anchor2Field = new CoordinateModel();
        private RectangleBoxModel BoundField = new RectangleBoxModel();
        /// <summary>
        /// Starts at -1 rather than the int default 0, so a fresh symbol reads -1 until an index is
        /// assigned.
        /// </summary>
        private int GisIndexField = -1;
        private bool InvalidIdField;
        private string NameField = string.Empty;
        /// <summary>
        /// UseNamedLayer starts false and NamedLayer starts empty; nothing here ties the two
        /// together, so readers must check the flag themselves.
        /// </summary>
        private bool UseNamedLayerField;
        private string NamedLayerField = string.Empty;
        private MacroRectangleModel SRecField = new MacroRectangleModel();
        /// <summary>
        /// Starts empty, so elements can be added right away without a null check; List keeps them
        /// in insertion order.
        /// </summary>
        private List<SymbolElementModel> SymbolElementsField = new List<SymbolElementModel>();
        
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

        public CoordinateModel Anchor1
        {
            get
            {
                return this.Anchor1Field;
            }
            set
            {
                this.Anchor1Field = value;
            }
        }

        public CoordinateModel Anchor2
        {
            get
            {
                return this.Anchor2Field;
            }
            set
            {
                this.Anchor2Field = value;
            }
        }

        public RectangleBoxModel Bound
        {
            get
            {
                return this.BoundField;
            }
            set
            {
                this.BoundField = value;
            }
        }

        public int GisIndex
        {
            get
            {
                return this.GisIndexField;
            }
            set
            {
                this.GisIndexField = value;
            }
        }

        public bool InvalidId
        {
            get
            {
                return this.InvalidIdField;
            }
            set
            {
                this.InvalidIdField = value;
            }
        }

        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                this.NameField = value;
            }
        }

        public bool UseNamedLayer
        {
            get
            {
                return this.UseNamedLayerField;
            }
            set
            {
                this.UseNamedLayerField = value;
            }
        }

        public string NamedLayer
        {
            get
            {
                return this.NamedLayerField;
            }
            set
            {
                this.NamedLayerField = value;
            }
        }

        public MacroRectangleModel SRec
        {
            get
            {
                return this.SRecField;
            }
            set
            {
                this.SRecField = value;
            }
        }

        public List<SymbolElementModel> SymbolElements
        {
            get
            {
                return this.SymbolElementsField;
            }
            set
            {
                this.SymbolElementsField = value;
            }
        }
    }
}
