using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model;
using System;
using System.Collections.Generic;

using Constants = Brimeto.Solvarix.Mathematics.Constants;
namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    /// <summary>
    /// Wrapper for an Circ3 object (roundfix).
    /// </summary>
    public class GraphicCircle3Wrapper: BaseGraphicsWrapper
    {
        /// <summary>
        /// Internal storage for the Circle3 object (roundfix)
        /// </summary>
        private graphicscircle3 _roundfix;

        /// <summary>
        /// Create a Circ3 object.
        /// </summary>
        public GraphicCircle3Wrapper()
            : base()
        {
            // The parameterless constructor leaves _roundfix null until GraphicElement is set.
            this.WT = WrapperType.Circ3;
        }

        /// <summary>
        /// Create wrapper object from Circ3 object.
        /// </summary>
        /// <param name="circle3">circ3 object</param>
        public GraphicCircle3Wrapper(graphics circle3) : base(circle3)
        {
            WT = WrapperType.Circ3;
            // The cast throws if the element given is not a graphicscircle3.
            _roundfix = (graphicscircle3)circle3;
        }

        /// <summary>
        /// Access the Circ3 object.
        /// </summary>
        public override graphics GraphicElement
        {
            set
            {
                // The cast runs before the null check, so a null value clears _roundfix but leaves
                // the base element unchanged.
                _roundfix = (graphicscircle3)value;
                if (_roundfix != null)
                {
                    base.GraphicElement = value;
                }
            }
        }

        /// <summary>
        /// Get the bounds of the Circ3.
        /// </summary>
        public override void getBounds()
        {
            // The bound is taken from the generated polyline, so it follows the approximation
            // rather than the exact circle.
            List<coord> temp = new List<coord>();
            generatecurve(ref temp);
            calcboundfromcoords(temp);
        }

        /// <summary>
        /// Recalculate the bounding box for the Circ3.
        /// </summary>
        public override void RecalcBounds()
        {
            // This works on the stored base element and the node ids it holds, not on _nodes as
            // the other methods do.
            graphicscircle3 g = (graphicscircle3)_graphicBase;
            coord n1 = new coord(), n2 = new coord(), n3 = new coord();

            // If any defining node cannot be read, the existing bound is left unchanged.
            if (!_store.coordAtIndex(ref n1, g.nodes[0])) return;
            if (!_store.coordAtIndex(ref n2, g.nodes[1])) return;
            if (!_store.coordAtIndex(ref n3, g.nodes[2])) return;

            ArcRecordModel a = Mathematics.Trigonometry.Arc3PtsToCircular(n1.Parse(), n2.Parse(), n3.Parse());
            // The box is the square around the centre with side 2r, for example centre (100, 50)
            // and r = 5 give min (95, 45) and max (105, 55). Z is fixed at 0.
            g.bound.setmin(a.Coordinate0.X - a.Radius, a.Coordinate0.Y - a.Radius, 0d);
            g.bound.setmax(a.Coordinate0.X + a.Radius, a.Coordinate0.Y + a.Radius, 0d);
        }

        /// <summary>
        /// Compute the circular part (centre and radius) of the circular arc defined by the 3 points
        /// </summary>
        /// <param name="arc">computed arc</param>
        /// <param name="coord1">coordinate 1</param>
        /// <param name="coord2">coordinate 2</param>
        /// <param name="coord3">coordinate 3</param>
        /// <returns>true if calculation was successfull; otherwise false</returns>
        private bool _generatecirc3(ref ArcRecordModel arc, ref coord coord1, ref coord coord2, ref coord coord3)
        {
            int id;
            // arc is reset first, so on a false return the caller never sees a value from an
            // earlier call.
            arc = new ArcRecordModel();
            // The circle is defined by exactly the first three nodes; any extra nodes are ignored.
            if (_nodes == null || _nodes.Count < 3)
            {
                return false;    // we expect 3 nodes
            }

            // Each coordinate is reset before lookup, so a failed lookup leaves a zero coordinate
            // rather than a stale one.
            coord1 = new coord(0, 0, 0);
            id = _nodes[0];
            if (!_store.coordAtIndex(ref coord1, id)) return false;

            coord2 = new coord(0, 0, 0);
            id = _nodes[1];
            if (!_store.coordAtIndex(ref coord2, id)) return false;

            coord3 = new coord(0, 0, 0);
            id = _nodes[2];
            if (!_store.coordAtIndex(ref coord3, id)) return false;

            arc = Trigonometry.Arc3PtsToCircular(coord1.Parse(), coord2.Parse(), coord3.Parse());
            return true;
        }

        /// <summary>
        /// Generates a vector of coordinates defining the object's geometry.
        /// </summary>
        /// <param name="coords">The list off coordinates</param>
        /// <returns>true if the curve generation was successful; otherwise false</returns>
        public override bool generatecurve(ref List<coord> coords)
        {
            coord coord1 = new coord(), coord2 = new coord(), coord3 = new coord();
            coords.Clear();
            ArcRecordModel arc = new ArcRecordModel();

            if (!_generatecirc3(ref arc, ref coord1, ref coord2, ref coord3)) return false;

            // if we have a degenerate case we just return the 3 points
            if (arc.Degenerate)
            {
                coords.Add(coord1);
                coords.Add(coord2);
                coords.Add(coord3);
                return true;
            }

            List<CoordinateModel> result = new List<CoordinateModel>();
            // The step length depends on the store's pixel size and scale factor, so the number of
            // vertices in the polyline changes with the current display scale.
            double elementLength = Trigonometry.elementsize(Model.Model.Instance.StoreManager.arcpixelsize, Model.Model.Instance.StoreManager.scalefactor, Model.Model.Instance.StoreManager.arcelementsize);
            Trigonometry.PolyCircle(arc.Coordinate0, arc.Radius, ref result, elementLength);

            // coords is replaced here rather than filled, so the caller's list reference is
            // swapped for a new list through the ref parameter.
            coords = result.Parse();
            return true;
        }

        /// <summary>
        /// Calculates the min dist from the point given in the input to the object.
        /// If input includehidden = false then this function ignores objects being hidden or having a hidden layers.
        /// ST is the store address, and contactcoord is the contact coordinate on the object.
        /// </summary>
        /// <param name="c">point to get mindist from</param>
        /// <param name="st">the store where the element is placed</param>
        /// <param name="contactcoord">the contact coordinate on the element if the point is projected on the element</param>
        /// <param name="includehidden">if true, hidden elements are included in the calculation; otherwise hidden elements are ignored</param>
        /// <returns></returns>
        public override double getmindist(coord c, IStore st, ref coord contactcoord, bool includehidden)
        {
            contactcoord = default(coord);

            // With includehidden false, hidden elements are skipped as well as invalid ones; with
            // it true, only invalid elements are skipped. HUGEVAL marks "no candidate" for callers
            // that look for the nearest element.
            if (includehidden == false)
            {
                if (_roundfix.validAndVisible == false)
                {
                    return Constants.HUGEVAL;
                }
            }
            else if (_roundfix.valid == false)
            {
                return Constants.HUGEVAL;
            }
            // first look at the layer
            int li = layermodifier(_roundfix.LayerIndex);

            _layer = st.GetLayer(li);

            // Elements on a frozen layer are never picked, whatever includehidden says.
            if (_layer.Frozen == true)
            {
                return Constants.HUGEVAL;
            }

            // generate the curve we are going to look at
            List<coord> coords = new List<coord>();
            if (generatecurve(ref coords) == false) return Constants.HUGEVAL;

            List<CoordinateModel> curve = coords.Parse();
            CoordinateModel closestPoint = new CoordinateModel();
            // The distance is measured against the polyline approximation, not the true circle, so
            // it can differ slightly from the exact radial distance depending on the step length.
            double dis = SolvarixCogo.getmindist(ref curve, c.Parse(), ref closestPoint, false, _coordinateSystemManager.projectionreductionType, _coordinateSystemManager.coordinateSystem.FalseEasting, _coordinateSystemManager.coordinateSystem.ZoneOriginScale);

            contactcoord = closestPoint.Parse();
            return dis;
        }

        /// <summary>
        /// Gets the Circ3 exploded in its components.
        /// </summary>
        /// <param name="includeDeleted">if true, also gives a result if the element is flagged as deleted</param>
        /// <returns>
        /// List of lists of coordinates.
        /// On return, the numner of lists represents the number of exploded components.
        /// For each exploded components, a list with all the coordinate vertices is given. 
        /// </returns>
        private List<List<coord>> Exploded(bool includeDeleted)
        {
            // Deleted elements explode to nothing unless includeDeleted is set.
            if (includeDeleted == false)
            {
                if (GraphicsstatusHelper.IsDeleted(_roundfix.status))
                {
                    return new List<List<coord>>();
                }
            }
            // An empty list, not null, signals that nothing can be exploded.
            if (_nodes == null)
            {
                return new List<List<coord>>();
            }
            if (_nodes.Count < 3)
            {
                return new List<List<coord>>();
            }

            coord n1 = new coord(0, 0, 0);
            int id = _nodes[0];
            // With includeDeleted the check only asks whether the node exists in any status; the
            // coordinate itself is read in the following step, because coordAtIndex would fail for
            // a deleted node.
            if (!(includeDeleted ? _store.NodeExistsRegardlessOfStatus(id) : _store.coordAtIndex(ref n1, id)))
            {
                return new List<List<coord>>();
            }
            // This read comes after the existence check, so a missing node has already returned an
            // empty result before any coordinate is used.
            if (includeDeleted)
                _store.coordAtIndexIncludingDeleted(ref n1, id);

            coord n2 = new coord(0, 0, 0);
            id = _nodes[1];
            if (!(includeDeleted ? _store.NodeExistsRegardlessOfStatus(id) : _store.coordAtIndex(ref n2, id)))
            {
                return new List<List<coord>>();
            }
            if (includeDeleted)
                _store.coordAtIndexIncludingDeleted(ref n2, id);

            coord n3 = new coord(0, 0, 0);
            id = _nodes[2];
            if (!(includeDeleted ? _store.NodeExistsRegardlessOfStatus(id) : _store.coordAtIndex(ref n3, id)))
            {
                return new List<List<coord>>();
            }
            if (includeDeleted)
                _store.coordAtIndexIncludingDeleted(ref n3, id);

            ArcRecordModel a = Trigonometry.Arc3PtsToCircular(n1.Parse(), n2.Parse(), n3.Parse());
            List<List<coord>> gg = new List<List<coord>>();
            // As in generatecurve, a degenerate circle becomes a single component holding the
            // three defining points.
            if (a.Degenerate)
            {
                List<coord> gc = new List<coord>();
                gc.Add(n1);
                gc.Add(n2);
                gc.Add(n3);
                gg.Add(gc);
                return gg;
            }

            List<CoordinateModel> coords = new List<CoordinateModel>();
            Trigonometry.PolyCircle(a.Coordinate0, a.Radius, ref coords, Model.Model.Instance.StoreManager.arcelementsize);

            gg.Add(coords.Parse());

            return gg;
        }

        /// <summary>
        /// Gets the Circ3 exploded in its components.
        /// </summary>
        /// <returns>
        /// List of lists of coordinates.
        /// 
        /// On return, the numner of lists represents the number of exploded components.
        /// For each exploded components, a list with all the coordinate vertices is given.
        /// </returns>
        public override List<List<coord>> Exploded()
        {
            return Exploded(false);
        }

        /// <summary>
        /// Gets the Circ3 exploded in its components.
        /// </summary>
        /// <returns>
        /// List of lists of coordinates.
        /// 
        /// On return, the numner of lists represents the number of exploded components.
        /// For each exploded components, a list with all the coordinate vertices is given.
        /// </returns>
        public override List<List<coord>> ExplodedRegardlessOfStatus()
        {
            return Exploded(true);
        }

        /// <summary>
        /// Gets the Circ3 CLA object.
        /// </summary>
        public override CLAitem GetCLA 
        {
            get
            {
                // The three defining nodes are required; with two or fewer the result is an empty
                // CLA item.
                if (_nodes.Count <= 2)
                {
                    return new CLAitem();
                }

                coord coord1 = new coord(), coord2 = new coord(), coord3 = new coord();
                ArcRecordModel arc = new ArcRecordModel();
                if (!_generatecirc3(ref arc, ref coord1, ref coord2, ref coord3))
                {
                    return new CLAitem();
                }
                // A degenerate circle gives an empty CLA item rather than one with a centre.
                if (arc.Degenerate)
                {
                    return new CLAitem();
                }
                double length, space;
                // A zero radius still yields a valid item at the centre, with length and area both
                // 0.
                if (arc.Radius.Equals(0))
                {
                    return new CLAitem(true, arc.Coordinate0.Parse(), 0, 0);
                }
                // Circumference 2πr and area πr²; for r = 10 this gives about 62.83 and 314.16.
                length = 2 * Math.PI * arc.Radius;
                space = Math.PI * arc.Radius * arc.Radius;
                return new CLAitem(true, arc.Coordinate0.Parse(), length, space);
            }
        }

        /// <summary>
        /// Gets exploded nodes of the Circ3. 
        /// </summary>
        /// <returns>
        /// List of lists of nodes. One for each exploded item, For each exploded items, a list with all the nodes is given.
        /// </returns>
        public override List<List<freenode>> ExplodedNodes()
        {
            List<freenode> gc = new List<freenode>();
            List<List<freenode>> gg = new List<List<freenode>>();

            // Deleted elements have no exploded nodes; the result is an empty outer list.
            if (GraphicsstatusHelper.IsDeleted(_roundfix.status))
            {
                return gg;
            }

            List<CoordinateModel> coords = new List<CoordinateModel>();

            if (_nodes.Count < 3)
            {
                return gg;
            }

            coord n1 = new coord(0, 0, 0);
            int id = _nodes[0];
            if (!_store.coordAtIndex(ref n1, id))
            {
                return gg;
            }

            coord n2 = new coord(0, 0, 0);
            id = _nodes[1];
            if (!_store.coordAtIndex(ref n2, id))
            {
                return gg;
            }

            coord n3 = new coord(0, 0, 0);
            id = _nodes[2];
            if (!_store.coordAtIndex(ref n3, id))
            {
                return gg;
            }

            ArcRecordModel a = Trigonometry.Arc3PtsToCircular(n1.Parse(), n2.Parse(), n3.Parse());
            // Every freenode gets the id of the last defining node, which was the last value
            // assigned to id.
            if (a.Degenerate)
            {
                gc.Add(new freenode(n1, id, _store));
                gc.Add(new freenode(n2, id, _store));
                gc.Add(new freenode(n3, id, _store));
            }
            else
            {
                // Unlike generatecurve, the step length here is arcelementsize taken directly, not
                // run through Trigonometry.elementsize with pixel size and scale factor, so the
                // exploded outline does not follow the current zoom.
                Trigonometry.PolyCircle(a.Coordinate0, a.Radius, ref coords, Model.Model.Instance.StoreManager.arcelementsize);
                foreach (CoordinateModel c in coords)
                {
                    gc.Add(new freenode(c.Parse(), id, _store));
                }
            }
            // The result always has a single component, holding either the three points or the
            // circle's polyline.
            gg.Add(gc);
            return gg;
        }
    }
}
