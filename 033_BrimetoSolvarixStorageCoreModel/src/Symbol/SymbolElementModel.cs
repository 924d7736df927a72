/*
 * Base shared by the arc, curve, Bezier, circle, line, point, polyline and text element models. It
 * holds each element's SymbolType id, its bound, its coordinate list and a ValidBound flag. No
 * field is initialised, so on a new instance Bound and Coordinates are null and ValidBound is
 * false.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Symbol
{
    public class SymbolElementModel
    {
        private SymbolType IdField;
        private RectangleBoxModel BoundField;
        private List<CoordinateModel> CoordinatesField;
        /// <summary>
        /// Kept separately from Bound and never updated by this class, so callers that change Bound
        /// must set this flag themselves.
        /// </summary>
        private bool ValidBoundField;
        
        public SymbolType Id
        {
            get
            {
                return this.IdField;
            }
            set
            {
                this.IdField = value;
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

        public List<CoordinateModel> Coordinates
        {
            get
            {
                return this.CoordinatesField;
            }
            set
            {
                this.CoordinatesField = value;
            }
        }

        public bool ValidBound
        {
            get
            {
                return this.ValidBoundField;
            }
            set
            {
                this.ValidBoundField = value;
            }
        }
    }
}
