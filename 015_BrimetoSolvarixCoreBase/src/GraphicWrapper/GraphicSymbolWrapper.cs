/*
 * Wraps a stored graphics symbol record so it can be placed from its node coordinates, hit-tested,
 * and exploded into polylines. getdrawobject reads one or two node coordinates from the store and
 * looks up the named symbol. It turns the symbol's anchors into offsets from its base, lets
 * SolvarixCogo derive the placement base (and, with two nodes, the size record), and then
 * calcsymbol fills the record's transform T and bound. T lives on the wrapped record and is
 * shared: calcsymbol writes it and both explode methods read it. _actualSymbol is replaced on each
 * lookup, so layermodifier, the explode methods and the basic size methods reflect the most recent
 * resolution.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Base.Storage.Symbol;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Tools.Language;

using Constants = Brimeto.Solvarix.Mathematics.Constants;
namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public class GraphicSymbolWrapper : BaseGraphicsWrapper
    {
        /// <summary>
        /// The wrapped record; both the graphics constructor and the GraphicElement setter cast to
        /// graphicssymbol. The parameterless constructor leaves it null, so members that
        /// dereference it need GraphicElement assigned first.
        /// </summary>
        private graphicssymbol _symbol;
        /// <summary>
        /// Built from the last BaseSymbolModel resolved from the store; the getdrawobject paths set
        /// it to null when a lookup or calcsymbol fails.
        /// </summary>
        private Storage.Symbol.Symbol _actualSymbol;

        public GraphicSymbolWrapper()
            : base()
        {
            WT = WrapperType.Symbol;
        }

        public GraphicSymbolWrapper(graphics symbol)
            : base(symbol)
        {
            WT = WrapperType.Symbol;
            // The cast throws InvalidCastException for any other graphics type, and _actualSymbol
            // stays null, so layermodifier returns its argument and Exploded returns an empty list
            // until a lookup runs.
            _symbol = (graphicssymbol)symbol;
        }

        public override graphics GraphicElement
        {
            set
            {
                // A null value is ignored and the previous element is kept.
                if (value != null)
                {
                    _symbol = (graphicssymbol)value;
                    var symbol = _symbol.SymbolModel;
                    if (symbol != null)
                    {
                        _actualSymbol = new Storage.Symbol.Symbol(_symbol.SymbolModel);
                    }
                    else
                    {
                        // With no model on the record, an empty model is used and setsym then
                        // tries to attach the store's symbol by name; _actualSymbol keeps the
                        // empty model either way.
                        _actualSymbol = new Storage.Symbol.Symbol(new BaseSymbolModel());
                        setsym();
                    }
                    base.GraphicElement = value;
                }
            }
        }

        /// <summary>
        /// Placement always comes from the record's first node; the int overload does not read its
        /// argument.
        /// </summary>
        public override void calcSymbolBound(int nodeindex)
        {
            calcsymbolbound(nodeindex);
        }

        public void calcsymbolbound(coord c)
        {
            // calcsymbol rewrites T and the bound as a side effect; _actualSymbol is replaced only
            // on success, so a failed lookup keeps the previous symbol.
            var symbol = calcsymbol(c, _store);
            if (symbol != null)
            {
                _actualSymbol = new Storage.Symbol.Symbol(symbol);
            }

        }
        public void calcsymbolbound(int nodeindex)
        {
            // A record without nodes has no position to place the symbol at.
            if (_symbol.nodes.Count <= 0)
            {
                return;
            }
            
            var temp = new coord(0, 0, 0);
            var pt = _symbol.nodes[0];
            // coordAtIndex returns false when the node index does not resolve to a coordinate, and
            // the bound is then left unchanged.
            if (!_store.coordAtIndex(ref temp, pt))
            {
                return;
            }
            calcsymbolbound(temp);
        }

        public override string IDString()
        {
            // Gives the translated label followed by the symbol name in brackets, for example a
            // symbol named NORTH yields the label then " [NORTH]".
            return LanguageManager.GetTrText("_gfxSymbol") + " [" + _symbol.srec.name + "]";
        }
        public override void setsym()
        {
            var newsymbol = _store.GetSymbol(_symbol.srec.name);
            // The name check ignores case, so "North" accepts a stored "NORTH"; on any mismatch or
            // failed lookup the record's model is left unchanged.
            if ((newsymbol == null) || !string.Equals(newsymbol.Name, _symbol.srec.name, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }
   
            _symbol.SymbolModel = newsymbol;
        }

        public override int layermodifier(int lay_index)
        {
            
            // With no resolved symbol the caller's layer index passes through unchanged.
            if (_actualSymbol == null)
            {
                return lay_index;
            }

            if (_actualSymbol.UseNamedLayer)
            {
                // A symbol bound to a named layer overrides the record's own layer, which is how
                // getmindist picks the layer whose frozen state it checks.
                return _store.GetLayerIndex(_actualSymbol.NamedLayer);
            }
  
            return lay_index;
        }

        private BaseSymbolModel calcsymbol(coord basePoint, IStore store)
        {
            var newsymbol = store.GetSymbol(_symbol.srec.name);
            if (newsymbol == null)
            {
                return null;
            }

            // T takes height, width and rotation from srec and its offset from basePoint; cosine
            // and sine are precomputed from the rotation in degrees. These writes happen even when
            // the symbol then proves invalid.
            _symbol.T.Height = _symbol.srec.ht;
            _symbol.T.Width = _symbol.srec.wd;
            _symbol.T.XOffset = basePoint.x;
            _symbol.T.YOffset = basePoint.y;
            _symbol.T.Rotation = _symbol.srec.rot;
            _symbol.T.CosRotation = SolvarixMath.cos_degree(_symbol.T.Rotation);
            _symbol.T.SinRotation = SolvarixMath.sin_degree(_symbol.T.Rotation);
            if (isInvalidSymbol(newsymbol))
            {
                return null;
            }
            _symbol.T.BaseX = newsymbol.BaseX;
            _symbol.T.BaseY = newsymbol.BaseY;
            // The record's bound becomes the symbol's own bound pushed through T, so it is only
            // refreshed for a valid symbol.
            _symbol.bound = SolvarixCogo.Transform2DBound(_symbol.T, newsymbol.Bound).Parse();
            return newsymbol;
        }

        /// <summary>
        /// Sets up T exactly like the other overload but leaves the record's bound untouched.
        /// </summary>
        private BaseSymbolModel calcsymbol(coord basePoint, IStore store, out coord topleft, out coord bottomleft, out coord bottomright, out coord topright)
        {
            topleft = new coord();
            bottomleft = new coord();
            bottomright = new coord();
            topright = new coord();

            var newsymbol = store.GetSymbol(_symbol.srec.name);
            if (newsymbol == null)
            {
                return null;
            }

            _symbol.T.Height = _symbol.srec.ht;
            _symbol.T.Width = _symbol.srec.wd;
            _symbol.T.XOffset = basePoint.x;
            _symbol.T.YOffset = basePoint.y;
            _symbol.T.Rotation = _symbol.srec.rot;
            _symbol.T.CosRotation = SolvarixMath.cos_degree(_symbol.T.Rotation);
            _symbol.T.SinRotation = SolvarixMath.sin_degree(_symbol.T.Rotation);
            if (isInvalidSymbol(newsymbol))
            {
                return null;
            }
            _symbol.T.BaseX = newsymbol.BaseX;
            _symbol.T.BaseY = newsymbol.BaseY;
            return newsymbol;
        }

        public override bool getdrawobject(IStore st)
        {
            // One node places the symbol by its first anchor alone, and two or more nodes use the
            // first two nodes with both anchors; any further nodes are not read.
            var nc = _symbol.nodes.Count;

            if (nc == 0)
            {
                return false;
            }

            if (nc == 1)
            {
                coord temppoint = new coord(0, 0, 0);
                int pt = _symbol.nodes[0];
                if (!st.coordAtIndex(ref temppoint, pt))
                {
                    return false;
                }

                BaseSymbolModel newSymbol = st.GetSymbol(_symbol.srec.name);
                // The raw lookup is kept first because getAnchor needs its anchors; it is replaced
                // by the calcsymbol result below.
                _actualSymbol = newSymbol == null ? null : new Storage.Symbol.Symbol(newSymbol);
                if ((_actualSymbol == null))
                {
                    return false;
                }

                coord anchor1, anchor2;
                getAnchor(_actualSymbol, out anchor1, out anchor2);

                // The stored tempbase and srec are converted to model types for the call and
                // converted back after it, because SolvarixCogo works on the model types and fills
                // them by ref.
                CoordinateModel temprec = _symbol.tempbase.Parse();
                // Only tempbase is written back here; srec is passed as a converted copy and is
                // not changed on the record.
                SolvarixCogo.getanchor(temppoint.Parse(), anchor1.Parse(), ref temprec, _symbol.srec.Parse());
                _symbol.tempbase = temprec.Parse();

                // calcsymbol looks the symbol up again by name and applies the new tempbase to T
                // and the bound.
                BaseSymbolModel sym = calcsymbol(_symbol.tempbase, st);
                _actualSymbol = sym == null ? null : new Storage.Symbol.Symbol(sym);
                if (sym == null)
                {
                    return false;
                }
            }
            else
            {
                var c1 = new coord();
                int ptindex2;
                ptindex2 = _symbol.nodes[0];
                if (!st.coordAtIndex(ref c1, ptindex2))
                {
                    return false;
                }

                var c2 = new coord();
                var cindex2 = _symbol.nodes[1];
                if (!st.coordAtIndex(ref c2, cindex2))
                {
                    return false;
                }

                BaseSymbolModel s1 = st.GetSymbol(_symbol.srec.name);
                _actualSymbol = s1 == null ? null : new Storage.Symbol.Symbol(s1);
                if (s1 == null)
                {
                    return false;
                }
                coord anchor1, anchor2;
                getAnchor(_actualSymbol, out anchor1, out anchor2);

                MacroRectangleModel tsr = _symbol.srec.Parse();
                CoordinateModel tb = _symbol.tempbase.Parse();
                // Both tb and tsr are filled by ref, so the record's srec as well as tempbase can
                // change when two nodes define the placement.
                SolvarixCogo.getanchors(c1.Parse(), c2.Parse(), anchor1.Parse(), anchor2.Parse(), ref tb, ref tsr);

                _symbol.srec = tsr.Parse();
                _symbol.tempbase = tb.Parse();

                BaseSymbolModel sym2 = calcsymbol(_symbol.tempbase, st);
                _actualSymbol = sym2 == null ? null : new Storage.Symbol.Symbol(sym2);
                if (sym2 == null)
                {
                    return false;
                }
            }
            // Stores the resolved symbol on the record; this is reached only when the lookup and
            // calcsymbol both succeeded.
            _symbol.SymbolModel = (BaseSymbolModel)_actualSymbol;
            return true;
        }

        /// <summary>
        /// Gives the anchors as offsets from the symbol base; for example Anchor1 (12, 5) with base
        /// (10, 3) gives (2, 2).
        /// </summary>
        private void getAnchor(Storage.Symbol.Symbol symbol, out coord anchor1, out coord anchor2)
        {
            anchor1 = new coord();
            anchor2 = new coord();
            anchor1.x = symbol.Anchor1.X - symbol.BaseX;
            anchor1.y = symbol.Anchor1.Y - symbol.BaseY;
            anchor2.x = symbol.Anchor2.X - symbol.BaseX;
            anchor2.y = symbol.Anchor2.Y - symbol.BaseY;
        }
        /// <summary>
        /// Rejects a symbol flagged with an invalid id, one with no elements, or one whose bound is
        /// inverted; for example minimum X 5 and maximum X 3 fails, while equal minimum and maximum
        /// pass because only strictly smaller maxima are rejected.
        /// </summary>
        private bool isInvalidSymbol(BaseSymbolModel symbol)
        {
            if (symbol.InvalidId)
            {
                return true;
            }
            if (!symbol.SymbolElements.Any())
            {
                return true;
            }
            if (symbol.Bound.MaximumCoordinateModel.X < symbol.Bound.MinimumCoordinateModel.X)
            {
                return true;
            }
            if (symbol.Bound.MaximumCoordinateModel.Y < symbol.Bound.MinimumCoordinateModel.Y)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks the nodes and the symbol lookup like getdrawobject but runs no anchor
        /// calculation, so T is built from the tempbase already stored on the record; the node
        /// coordinate is only required to resolve.
        /// </summary>
        public bool getdrawobjectboundarypoints(IStore st, out coord tl, out coord bl, out coord br, out coord tr)
        {
            tl = new coord();
            bl = new coord();
            br = new coord();
            tr = new coord();
            var nc = _symbol.nodes.Count;
            if (nc == 0)
            {
                return false;
            }
            if (nc == 1)
            {
                var temppoint = new coord(0, 0, 0);
                var pt = _symbol.nodes[0];
                if (!st.coordAtIndex(ref temppoint, pt))
                {
                    return false;
                }

                var sym = calcsymbol(_symbol.tempbase, st, out tl, out bl, out br, out tr);
                _actualSymbol = sym == null ? null : new Storage.Symbol.Symbol(sym);
                if (sym == null)
                {
                    return false;
                }
            }
            else
            {
                var c1 = new coord();
                var ptindex5 = _symbol.nodes[0];
                if (!st.coordAtIndex(ref c1, ptindex5))
                {
                    return false;
                }

                var c2 = new coord();
                var cindex5 = _symbol.nodes[1];
                if (!st.coordAtIndex(ref c2, cindex5))
                {
                    return false;
                }

                var s1 = st.GetSymbol(_symbol.srec.name);
                _actualSymbol = s1 == null ? null : new Storage.Symbol.Symbol(s1);
                if (s1 == null)
                {
                    return false;
                }
                var sym2 = calcsymbol(_symbol.tempbase, st, out tl, out bl, out br, out tr);

                _actualSymbol = sym2 == null ? null : new Storage.Symbol.Symbol(sym2);
                if (sym2 == null)
                {
                    return false;
                }
            }

            return true;
        }

        public override double getmindist(coord c, IStore st, ref coord contactcoord, bool includehidden)
        {
            var dist = 0.0;
            contactcoord = new coord();
            // Depending on includehidden, either validity alone or validity and visibility decides
            // whether the record can be picked; a rejected record reports HUGEVAL.
            if (includehidden)
            {
                if (!_symbol.valid)
                {
                    return Constants.HUGEVAL;
                }
            }
            else if (!_symbol.validAndVisible)
            {
                return Constants.HUGEVAL;
            }

            // The layer goes through layermodifier so a named layer's frozen state is the one
            // tested.
            var index = layermodifier(_symbol.LayerIndex);
            _layer = st.GetLayer(index);
            if ((_layer.Frozen))
            {
                return Constants.HUGEVAL;
            }
            if (!getdrawobject(_store))
            {
                return Constants.HUGEVAL;
            }
            // The contact point is the centre of the base bound; for bound (0, 0) to (4, 2) it is
            // (2, 1), and a query at (5, 1) gets a distance of 3.
            contactcoord.x = (_graphicBase.bound.mincoord.x + _graphicBase.bound.maxcoord.x) / 2.0;
            contactcoord.y = (_graphicBase.bound.mincoord.y + _graphicBase.bound.maxcoord.y) / 2.0;
            dist = SolvarixCogo.Distancexy(c.Parse(), contactcoord.Parse());
            // A query point inside the bound counts as a direct hit with distance zero.
            if (SolvarixCogo.iscoordinrect(c.Parse(), _graphicBase.bound.Parse()))
            {
                dist = 0.0;
            }
            return dist;
        }

        public override double getmindist(coord c, IStore st, bool includehidden)
        {
            var p = new coord();
            // Same test, with the contact point discarded.
            return getmindist(c, st, ref p, includehidden);
        }

        public RectangleBoxModel basicsymbolsize()
        {
            // The symbol's own bound, not scaled or rotated by T; these three methods throw when
            // no symbol has been resolved yet.
            return _actualSymbol.Bound;
        }

        public double basicsymbolht()
        {
            // For example a symbol bound from Y 1 to Y 4 gives a height of 3.
            return _actualSymbol.Bound.MaximumCoordinateModel.Y - _actualSymbol.Bound.MinimumCoordinateModel.Y;
        }

        public double basicsymbolwd()
        {
            return _actualSymbol.Bound.MaximumCoordinateModel.X - _actualSymbol.Bound.MinimumCoordinateModel.X;
        }

        public override List<List<coord>> Exploded()
        {
            var polups = new List<List<CoordinateModel>>();
            try
            {
                if (_actualSymbol == null)
                {
                    return new List<List<coord>>();
                }
                 // Uses T as last set by calcsymbol; any exception is swallowed and the empty list
                 // is converted and returned.
                 polups = _actualSymbol.Explode(_symbol.T);
   
            }
            catch
            {
                // ignored
            }
            return polups.Parse();
        }

        public override List<List<coord>> ExplodedRegardlessOfStatus()
        {
            // Status is not checked here, so this simply delegates.
            return Exploded();
        }
     

        public override List<List<coord>> ExplodedSimplePoint()
        {
            var exploded = new List<List<coord>>();
            var singlepoly = new List<coord>(1);
            // The bound centre is the fallback when the record has no nodes or its first node does
            // not resolve to a valid coordinate.
            var c1 = new coord(_graphicBase.bound.centrepoint());
            if (_symbol.nodes.Count > 0)
            {
                var c2 = _store.coordAtIndex(_symbol.nodes[0]);
                if (c2.IsValid())
                {
                    c1.copyXYZfrom(c2);
                }
            }

            singlepoly.Add(c1);
            exploded.Add(singlepoly);
            return exploded;
        }

        public override List<List<freenode>> ExplodedNodes()
        {
            var singlepoly = new List<freenode>();
            var exploded = new List<List<freenode>>();
            var polups = new List<List<CoordinateModel>>();
            try
            {
                if (_actualSymbol == null)
                {
                    return exploded;
                }

                 // Explodes with T as in Exploded, then wraps each vertex in a freenode with index
                 // -1 for the current store.
                 polups = _actualSymbol.Explode(_symbol.T);
                using (var polupIter = polups.GetEnumerator())
                {
                    while (polupIter.MoveNext())
                    {
                        singlepoly = new List<freenode>();
                        var updIter2 = polupIter.Current!.GetEnumerator();
                        while (updIter2.MoveNext())
                        {
                            var upd = updIter2.Current;
                            var temp = new coord(upd!.X, upd.Y, upd.Z);
                            singlepoly.Add(new freenode(temp, -1, _store));
                        }

                        // Only completed polylines are added, so an exception caught below leaves
                        // earlier polylines in the result and drops the one being built.
                        exploded.Add(singlepoly);
                    }
                }
            }
            catch
            {
                // ignored
            }
            return exploded;
        }
    }
}
