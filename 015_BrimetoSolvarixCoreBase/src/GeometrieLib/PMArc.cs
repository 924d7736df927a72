/*
 * Builds an arc segment through the base Arc type and pairs it with a graphics node.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace GeometrieLib
{
    public class PMArc : Brimeto.Vce.Geometry.PolySeg.Node.Arc
    {
        public PMArc(Brimeto.Vce.Geometry.Point3D bc, Brimeto.Vce.Geometry.Point3D rp, Brimeto.Vce.Geometry.Point3D ec, Brimeto.Vce.Geometry.Side Direction, simpleGraphicsNode lineNode) : base(bc, rp, ec, Direction)
        {
            _lineNode = lineNode;
        }

        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        private simpleGraphicsNode _lineNode;
    }
}
