/*
 * Builds a line segment from two points through the base Line type and pairs it with a graphics
 * node.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace GeometrieLib
{
    public class PMLine : Brimeto.Vce.Geometry.PolySeg.Node.Line
    {
        public PMLine(Brimeto.Vce.Geometry.Point3D BeginPoint, Brimeto.Vce.Geometry.Point3D EndPoint, simpleGraphicsNode lineNode) : base(BeginPoint, EndPoint)
        {
            _lineNode = lineNode;
        }

        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        private simpleGraphicsNode _lineNode;
    }
}
