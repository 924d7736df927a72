/*
 * Wraps a length-dimension graphic and works out its bounds from the two measured points and the
 * offset dimension line. completeDimLen copies the current coordinates of the first two nodes into
 * ca and cb, builds a rotation record for the line between them, and places two points 1.2 times
 * the offset away. The bound then covers all four points.
 */
using System.Collections.Generic;

using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Model;

namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public class GraphicDimlenWrapper : BaseGraphicsWrapper
    {
        private dimlen _dimlen;

        public GraphicDimlenWrapper()
        {
            WT = WrapperType.Dim;
        }

        /// <summary>
        /// Sets _dimlen directly; the parameterless constructor instead needs the GraphicElement
        /// setter to be called.
        /// </summary>
        public GraphicDimlenWrapper(graphics dimlen) : base(dimlen)
        {
            WT = WrapperType.Dim;
            _dimlen = (dimlen)dimlen;
        }

        public override graphics GraphicElement
        {
            set
            {
                _dimlen = (dimlen)value;
                if (!(_dimlen is null))
                {
                    base.GraphicElement = value;
                }
            }
        }

        public override void completeDimLen()
        {
            var coords = new List<coord>();
            var coord1 = new coord();
            var cord2 = new coord();

            var drec = default(RotateRecord);
            // Fewer than two nodes leaves ca, cb and the bound unchanged.
            if (_dimlen != null && _dimlen.nodes.Count >= 2)
            {
                _dimlen.ca = _store.coordAtIndex(_dimlen.nodes[0]);
                _dimlen.cb = _store.coordAtIndex(_dimlen.nodes[1]);
                SolvarixCogo.SetRotate(_dimlen.ca.x, _dimlen.ca.y, _dimlen.cb.x, _dimlen.cb.y,
                    out drec);
                // Positions are given along the ca→cb line (0 and drec.Hypotenuse, the line
                // length) with 1.2 × offset across it, then rotated back into world coordinates.
                SolvarixCogo.RotateFromHor(0.0, 1.2 * _dimlen.offset, drec, out coord1.x, out coord1.y);
                SolvarixCogo.RotateFromHor(drec.Hypotenuse, 1.2 * _dimlen.offset, drec, out cord2.x, out cord2.y);
                coords.Add(_dimlen.ca);
                coords.Add(_dimlen.cb);
                coords.Add(coord1);
                coords.Add(cord2);
                // Including the offset points keeps the dimension line, not just its end points,
                // inside the bound.
                calcboundfromcoords(coords);
                // ca,cb etc are in graphcisbase coordinates so nodes may have moved so remake polygons.
            }
        }
    }
}
