using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class StoreDrawing
    {
        /// <summary>
        /// Counts the stored graphics by the kind of map element they become, for sizing the map's
        /// buffers: line and area elements, graphic points, and texts.
        /// </summary>
        public void CalculateReturns(List<graphics> graphicList, out int nnodes, out int ngraphics, out int nannotations)
        {
            nnodes = 0;
            ngraphics = 0;
            nannotations = 0;
            if (graphicList == null)
                return;
            foreach (var graphic in graphicList)
            {
                if (graphic == null || graphic.status < 0)
                    continue;
                switch (graphic.id)
                {
                    case GraphicType.GraphPoint:
                        ngraphics++;
                        break;
                    case GraphicType.Text2Point:
                    case GraphicType.GraphText:
                        nannotations++;
                        break;
                    default:
                        nnodes++;
                        break;
                }
            }
        }

        // Two-point ellipse: the outline the graphic's wrapper generates, closed, filled when its area style is solid.
        private void DrawEllipse2Point(graphics g, bool drawWhite)
        {
            var pointList = GetCurvePoints(g);
            if (pointList == null)
                return;
            if (DrawBrimetoGraphicArea(solvarixStore.GetAreaStyleModel(g.AreaStyleIndex), pointList, drawWhite, true)) return;
            DrawBrimetoGraphicLine(LineStyleOf(g), pointList, drawWhite, true, true);
        }

        // Three-point elliptic arc: the generated curve as an open line.
        private void DrawArcEllipse(graphics g, bool drawWhite)
        {
            var pointList = GetCurvePoints(g);
            if (pointList != null)
                DrawBrimetoGraphicLine(LineStyleOf(g), pointList, drawWhite, false, true);
        }

        // Bearing and extended horizontal lines are drawn through their nodes.
        private void DrawBearingLine(graphics g, bool drawWhite)
        {
            DrawBrimetoGraphicLine(LineStyleOf(g), getGraphicRecPoints(g), drawWhite, false, true);
        }

        private void DrawExtendHzLine(graphics g, bool drawWhite)
        {
            DrawBrimetoGraphicLine(LineStyleOf(g), getGraphicRecPoints(g), drawWhite, false, true);
        }

        private StylePolyLineModel LineStyleOf(graphics g)
        {
            return solvarixStore.GetLineStyleModel(g.LineStyleIndex) ?? stylePolyLineModel;
        }

        /// <summary>
        /// The curve the graphic's wrapper generates, as map coordinates (cached in MapCoordinates
        /// like the other curves); null when there is none.
        /// </summary>
        private List<Coordinate> GetCurvePoints(graphics g)
        {
            ResetMapCoordinatesIfChanged(g);
            List<earthcoord> edgesPoints = new List<earthcoord>();
            if (g.MapCoordinates.Count < 1)
            {
                var pvl = _graphicsFactory.GetGraphicWrapper(g);
                List<coord> curvePoints = new List<coord>();
                if (pvl == null || !pvl.generatecurve(ref curvePoints))
                    return null;
                List<earthcoord> points = new List<earthcoord>();
                if (DrawingHelper.Instance.FillSavedGraphicMapCoordinates(curvePoints, ref points, false))
                {
                    edgesPoints.AddRange(points);
                    g.MapCoordinates.Add(points);
                }
            }
            else
            {
                edgesPoints.AddRange(g.MapCoordinates[0]);
            }

            List<Coordinate> pointList = getGraphicRecPoints(g);
            return DrawingHelper.Instance.GetRenderCoordinates(edgesPoints, ref pointList) ? pointList : null;
        }
    }
}
