using System.Collections.Generic;

using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IGraphicWrapper
    {
        /// <summary>
        /// Write-only: set the element before calling any other member.
        /// </summary>
        graphics GraphicElement { set; }

        /// <summary>
        /// Sets all boundings for graphics.
        /// </summary>
        /// <param name="boundrect"></param>
        void setBoundBox(ref rboxrec boundrect);

        /// <summary>
        /// Get lower left and top right.
        /// </summary>
        void getBounds();

        /// <summary>
        /// Calculates boundingbox boundings from graphic nodes coordinates.
        /// </summary>
        void calcBoundsFromNodes();


        /// <summary>
        /// This updates the calculated boundings value for the graphicce lement when a resize has occurred
        /// I was using another method but for polygons, it did not do it properly
        /// This is actually a repeat of AddGraphicsNode()'s bound testing.
        /// (trying to prevent me shooting myself when I try to rewrite again)
        /// </summary>
        void updateBoundfromLastnode();

        /// <summary>
        /// Calculate the symbolic boundings.
        /// </summary>
        /// <param name="nodeindex"></param>
        void calcSymbolBound(int nodeindex);

        /// <summary>
        /// RECALC GRAPHIC'S 2D boundBox
        /// </summary>
        void RecalcBounds();

        /// <summary>
        /// Protects the use of dimen info with unused data in fields
        /// </summary>
        void completeDimLen();

        LayerModel layer { get; }

        double Radius { get; }

        void setsym();

        /// <summary>
        /// includehidden decides whether hidden parts are counted in the distance.
        /// </summary>
        double getmindist(coord c, IStore st, bool includehidden);

        /// <summary>
        /// CHECK THIS ON A NON 512 size box, to see accuracy. May need better method.
        /// </summary>
        bool getdrawobject(IStore store);

        /// <summary>
        /// Appends to the caller's list through ref and returns whether it succeeded.
        /// </summary>
        bool generatecurve(ref List<coord> pointList);

        #region Explodelines

        List<List<coord>> Exploded();
        List<coord> generateRectangle();
        CLAitem GetCLA { get; }
        CLAitem GetCLAalways { get; }
        /// <summary>
        /// The result is one node list per exploded part, which matches the shape returned by
        /// Exploded.
        /// </summary>
        List<List<freenode>> ExplodedNodes();

        /// <summary>
        /// Explodes the line into a set of simple nodes with no arcs. Useful when extending lines
        /// </summary>
        /// <returns></returns>
        List<simpleGraphicsNode> GetSimpleLineNodes();

        #endregion

        /// <summary>
        /// Get Intersect relationship between A to B polygons
        /// </summary>
        /// <param name="PolygonA"></param>
        /// <param name="PolygonB"></param>
        /// <param name="tolerance"></param>
        /// <param name="hotspots"></param>
        /// <returns></returns>
        PolyRelationship GetPolygonRelationship(List<coord> PolygonA, List<coord> PolygonB, double tolerance, List<coord> hotspots);

        /// <summary>
        /// polygon is clockwise = true , polygon is anti-clockwise = false
        /// </summary>
        /// <returns></returns>
        bool IsClockwise(IStore store);
        double GetPolylineToleranceValue(double value);
        rboxrec boundRegardlessOfStatus { get; }

        /// <summary>
        /// Inserts the nodes in the lssp into the polygon.
        /// </summary>
        /// <remarks>Does NOT update the bounding box</remarks>
        /// <param name="st"></param>
        /// <param name="gfxIndex"></param>
        /// <param name="lssp"></param>
        /// <returns></returns>
        bool InsertNodeInPolygon(IStore st, int gfxIndex, LineSplitType lssp, List<int> insertNodes);
    }
}
