/*
 * Holds one dimension record: a DimensionsType tag, Value1 and Value2 with matching Sd1 and Sd2, a
 * list of node indices, a version, an integer flags field and a list of special strings. All
 * members are plain get/set pairs with no validation or derivation. No field has an initializer,
 * so Nodes and Special stay null until assigned and the numbers start at 0.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Dimension
{
    public class DimensionModel
    {
        private DimensionsType dimensionsType;

        private double value1;

        private double value2;

        private double sd1;

        private double sd2;

        /// <summary>
        /// The setter keeps the list reference it is given, so the caller's list and this record
        /// share one list, and nothing checks that its entries are valid node indices.
        /// </summary>
        private List<int> nodes;

        private short version;

        /// <summary>
        /// Stored as a plain int; no member here reads individual bits of it.
        /// </summary>
        private int flags;

        private List<string> special;

        public DimensionsType DimensionsType
        {
            get
            {
                return this.dimensionsType;
            }
            set
            {
                this.dimensionsType = value;
            }
        }

        public double Value1
        {
            get
            {
                return this.value1;
            }
            set
            {
                this.value1 = value;
            }
        }

        public double Value2
        {
            get
            {
                return this.value2;
            }
            set
            {
                this.value2 = value;
            }
        }

        public double Sd1
        {
            get
            {
                return this.sd1;
            }
            set
            {
                this.sd1 = value;
            }
        }

        public double Sd2
        {
            get
            {
                return this.sd2;
            }
            set
            {
                this.sd2 = value;
            }
        }

        public List<int> Nodes
        {
            get
            {
                return this.nodes;
            }
            set
            {
                this.nodes = value;
            }
        }

        public short Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
            }
        }

        public int Flags
        {
            get
            {
                return this.flags;
            }
            set
            {
                this.flags = value;
            }
        }

        public List<string> Special
        {
            get
            {
                return this.special;
            }
            set
            {
                this.special = value;
            }
        }
    }
}
