/*
 * Turns a rectangle graphic defined by two stored nodes and a height into coordinate lists. The
 * two nodes form one edge, and rect2.rheight places the opposite edge in a frame rotated so that
 * edge lies horizontal. buildRectangle is the single builder: generateRectangle reads only valid
 * nodes, while generateRectangleRegardlessOfStatus also reads deleted ones. Bounds, exploded
 * outlines, free nodes and the CLA item all derive from its output, so the GraphicElement setter
 * must run first to fill rect2.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Helper;

using System;
namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public class GraphicRectangle2Wrapper : BaseGraphicsWrapper
    {
        private Model.Storage.graphicsrect2 rect2;

        public GraphicRectangle2Wrapper()
        {
            WT = WrapperType.Rect2;
        }
        /// <summary>
        /// A null value leaves rect2 null and skips the base setter, and a value of another
        /// graphics type throws on the cast.
        /// </summary>
        public override Model.Storage.graphics GraphicElement { set { rect2 = (Model.Storage.graphicsrect2)value; if (rect2 != null) base.GraphicElement = value; } }


        public override List<coord> generateRectangle() { return buildRectangle(regardlessOfStatus: false); }

        protected List<coord> generateRectangleRegardlessOfStatus() { return buildRectangle(regardlessOfStatus: true); }

        /// <summary>
        /// Returns an empty list when there are not exactly two nodes or either node fails the
        /// check. It returns two points for a flat rectangle, and otherwise a closed five-point
        /// ring g1, g2, ret4, ret3, g1.
        /// </summary>
        private List<coord> buildRectangle(bool regardlessOfStatus)
        {
            List<coord> retCoords = new List<coord>(5);
            if (_nodes is null || _nodes.Count != 2)
                return retCoords;

            // The status flag selects which store lookup is used, so the deleted-inclusive path
            // can rebuild outlines for removed nodes.
            bool firstExists = regardlessOfStatus ? _store.NodeExistsRegardlessOfStatus(_nodes[0]) : _store.IsNodeValid(_nodes[0]);
            bool secondExists = regardlessOfStatus ? _store.NodeExistsRegardlessOfStatus(_nodes[1]) : _store.IsNodeValid(_nodes[1]);
            if (!(firstExists & secondExists))
                return retCoords;

            coord g1, g2;
            if (regardlessOfStatus)
            {
                g1 = new coord(0, 0, 0);
                g2 = new coord(0, 0, 0);
                _store.coordAtIndexIncludingDeleted(ref g1, _nodes[0]);
                _store.coordAtIndexIncludingDeleted(ref g2, _nodes[1]);
            }
            else
            {
                g1 = _store.coordAtIndex(_nodes[0]);
                g2 = _store.coordAtIndex(_nodes[1]);
            }


            
            // Heights below 0.001 in absolute value return just the two nodes as a line. Callers
            // that need more than three or four points then treat it as having no outline.
            if (Math.Abs(rect2.rheight) < .001)
            {
                retCoords.Add(g1);
                retCoords.Add(g2);
            }
            else
            {
                RotateRecord rotates = new RotateRecord();
                double nhx = 0, nhy = 0, f2x = 0, f2y = 0;

                // The rotation is derived from the g1 to g2 edge, and both nodes are mapped into
                // that frame so their rotated x values can be reused for the far corners.
                SolvarixCogo.SetRotate(g1.x, g1.y, g2.x, g2.y, out rotates);

                SolvarixCogo.RotateToHor(g1.x, g1.y, rotates, out nhx, out nhy);
                SolvarixCogo.RotateToHor(g2.x, g2.y, rotates, out f2x, out f2y);

                coord ret4 = new coord(0, 0, g2.z);
                coord ret3 = new coord(0, 0, g1.z);
                // Each far corner takes its node's rotated x with rheight as the rotated y and is
                // mapped back, and it keeps the z of the node it sits opposite.
                SolvarixCogo.RotateFromHor(f2x, rect2.rheight, rotates, out ret4.x, out ret4.y);
                SolvarixCogo.RotateFromHor(nhx, rect2.rheight, rotates, out ret3.x, out ret3.y);

                retCoords.Add(g1);
                retCoords.Add(g2);
                retCoords.Add(ret4);
                retCoords.Add(ret3);
                retCoords.Add(g1);
            }

            return retCoords;
        }


        /// <summary>
        /// Bounds here come from calcboundfromcoords. RecalcBounds instead writes straight into the
        /// stored graphic's bound.
        /// </summary>
        public override void getBounds()
        {
            _updatebounds();
        }

        private void _updatebounds()
        {

            calcboundfromcoords(generateRectangle());
        }
        public override void RecalcBounds()
        {
            Model.Storage.graphicsrect2 props = (Model.Storage.graphicsrect2) _graphicBase;
            List<coord> rectanglecoordinates = generateRectangle();
            // Only the closed ring passes this test, so a flat rectangle leaves the bound
            // unchanged. The fifth point repeats the first, so seeding with point 0 and updating
            // with points 1 to 3 covers every corner.
            if (rectanglecoordinates.Count > 3)
            {
                props.bound.setmin(rectanglecoordinates[0].x, rectanglecoordinates[0].y, rectanglecoordinates[0].z);
                props.bound.setmax(rectanglecoordinates[0].x, rectanglecoordinates[0].y, rectanglecoordinates[0].z);
                props.bound.update(rectanglecoordinates[1]);
                props.bound.update(rectanglecoordinates[2]);
                props.bound.update(rectanglecoordinates[3]);
            }
        }


        protected List<coord> generatesectionRectangle(SectionView SV)
        {
            List<coord> retCoords = new List<coord>(5);
            return retCoords;
        }

        public override List<List<coord>> Exploded()
        {
            List<List<coord>> coordslist = new List<List<coord>>();

            // A deleted graphic gives an empty outer list; otherwise there is one inner list,
            // which may itself be empty.
            if (!GraphicsstatusHelper.IsDeleted(rect2.status))
                coordslist.Add(generateRectangle());

            return coordslist;
        }

        public override List<List<coord>> ExplodedRegardlessOfStatus()
        {
            // Always returns exactly one inner list whatever the graphic's status.
            return new List<List<coord>>() { generateRectangleRegardlessOfStatus() };
        }





        public override CLAitem GetCLA
        {
            get
            {
                double dist, dist2;
                coord pt,tempcoord;
                List<coord> rectPoints = generateRectangle();
                // Needs the closed ring; a flat or missing rectangle yields a default CLAitem.
                if (rectPoints.Count > 4)
                {
                    tempcoord = rectPoints[0];
                    tempcoord.Round();
                    tempcoord = rectPoints[1];
                    tempcoord.Round();
                    tempcoord = rectPoints[2];
                    tempcoord.Round();
                    // The centre is the midpoint of the diagonal from point 0 to point 2.
                    pt = new coord((rectPoints[0].x + rectPoints[2].x) / 2, (rectPoints[0].y + rectPoints[2].y) / 2, (rectPoints[0].z + rectPoints[2].z) / 2);
                    dist = SolvarixCogo.Distancexy(Parser.Parse(rectPoints[0]), Parser.Parse(rectPoints[1]));
                    dist2 = SolvarixCogo.Distancexy(Parser.Parse(rectPoints[1]), Parser.Parse(rectPoints[2]));
                    // The sides are taken as edges 0 to 1 and 1 to 2, so sides of 4 and 3 give a
                    // perimeter of 14 and an area of 12.
                    return new CLAitem(true, pt, 2 * dist + 2 * dist2, dist * dist2);
                }
                return new CLAitem();
            }
        }

        public override List<List<freenode>> ExplodedNodes()
        {
            List<freenode> templat = new List<freenode>();
            List<List<freenode>> templatlist = new List<List<freenode>>();

            if (!GraphicsstatusHelper.IsDeleted(rect2.status))
            {
                foreach (coord cr in generateRectangle())
                    templat.Add(new freenode(cr, -1, _store));

                templatlist.Add(templat);
            }
            return templatlist;
        }



    }
}
