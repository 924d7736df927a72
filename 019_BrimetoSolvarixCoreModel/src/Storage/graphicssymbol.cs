/*
 * Models a symbol graphic placed at one or two store nodes. Each constructor sets the type id,
 * copies the symbol spec through SpecFromDXF, appends node indexes, points the wrapper back at
 * this element, and then asks the wrapper for bounds from the first node. The spec lives behind
 * srec, whose setter clears the cached symbol model. copy builds a deep copy, and
 * getfirstinsertpoint resolves the first node to a coordinate through the store.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;

#nullable enable

namespace Brimeto.Solvarix.Core.Model.Storage
{
    /// <summary>
    /// Summary description for graphicssymbol.
    /// </summary>
    [DataContract]
    [Serializable()]
    public class graphicssymbol : graphics
    {
        private Brimeto.Solvarix.Storage.Core.Model.Symbol.BaseSymbolModel? symbolModel;

        /// <summary>
        /// Returns null after any assignment to srec, until something sets it again.
        /// </summary>
        public Brimeto.Solvarix.Storage.Core.Model.Symbol.BaseSymbolModel SymbolModel 
        {
            get => symbolModel;
            set => symbolModel = value;
        }

        public coord tempbase;

        /// <summary>
        /// Also returned by MinNodesToComplete, so a value of 2 means the symbol needs two nodes
        /// before it is complete.
        /// </summary>
        public int pointmode = 1;
        private macrorec m = new();

        /// <summary>
        /// the symbol origin is at the center of the element, so use this for the top left
        /// </summary>
        public TransformRecord T = new();

        /// <summary>
        /// anchors are for multicrossroads.. usually just one at the center, but could be at other nodes
        /// </summary>
        public List<coord> anchors = new();

        /// <summary>
        /// symbol sub type
        /// </summary>
        public graphicssymbol() : base() => id = GraphicType.GraphSymbol;

        public graphicssymbol(IGraphicWrapper graphicWrapper) : base(graphicWrapper)
        {
            id = GraphicType.GraphSymbol;
        }

        public graphicssymbol(IGraphicWrapper graphicWrapper, int layerIndex, int lineStyleIndex, int areaStyleIndex) : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            id = GraphicType.GraphSymbol;
            // Gives the wrapper a reference back to this element; the constructors that take nodes
            // do this before calcSymbolBound.
            graphicWrapper.GraphicElement = this;
        }

        public graphicssymbol(IGraphicWrapper graphicWrapper, int layerIndex, int lineStyleIndex, int areaStyleIndex, macrorec m) : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            id = GraphicType.GraphSymbol;

            // Builds a fresh record from the caller's fields, so the symbol does not share the
            // passed-in macrorec.
            SpecFromDXF(m);

            graphicWrapper.GraphicElement = this;
        }
                
        public graphicssymbol(IGraphicWrapper graphicWrapper, int nodeindex, int layerIndex, int pointStyleIndex, int areaStyleIndex, macrorec m) :
            base(graphicWrapper, layerIndex, pointStyleIndex, areaStyleIndex)
        {
            id = GraphicType.GraphSymbol;

            SpecFromDXF(m);

            nodes.Add(nodeindex);

            graphicWrapper.GraphicElement = this;

            // Runs last, once the node is in nodes and the wrapper already references this
            // element.
            graphicWrapper.calcSymbolBound(nodeindex);
        }

        public graphicssymbol(IGraphicWrapper graphicWrapper, int nodeindex, int layerIndex, int pointStyleIndex, int areaStyleIndex, macrorec m, bool hide) :
            base(graphicWrapper, layerIndex, pointStyleIndex, areaStyleIndex)
        {
            id = GraphicType.GraphSymbol;

            // Hiding is applied before the spec and node are set up; the rest of construction is
            // unchanged.
            if (hide)
                status = GraphicsStatusModes.GSM_hidden;


            SpecFromDXF(m);

            nodes.Add(nodeindex);

            graphicWrapper.GraphicElement = this;
            graphicWrapper.calcSymbolBound(nodeindex);
        }

        public graphicssymbol(IGraphicWrapper graphicWrapper, int nodeindex, int layerIndex, int pointStyleIndex, int areaStyleIndex, string symbolname, double ht, double wd, double rot) :
            base(graphicWrapper, layerIndex, pointStyleIndex, areaStyleIndex)
        {
            // Only name, size and rotation are set here, so xalign and yalign keep their defaults
            // when SpecFromDXF copies them.
            macrorec srec = new()
            {
                name = symbolname,
                ht = ht,
                wd = wd,
                rot = rot
            };
            
            id = GraphicType.GraphSymbol;

            SpecFromDXF(srec);

            nodes.Add(nodeindex);

            graphicWrapper.GraphicElement = this;
            graphicWrapper.calcSymbolBound(nodeindex);
        }


        public graphicssymbol(IGraphicWrapper graphicWrapper, int nodeindex1, int nodeindex2, int layerIndex, int pointStyleIndex, int areaStyleIndex, string symbolname) :
            base(graphicWrapper, layerIndex, pointStyleIndex, areaStyleIndex)
        {
            macrorec srec = new();
            srec.name = symbolname;
            // Unit width and height with zero rotation, because this overload takes no size or
            // angle.
            srec.wd = srec.ht = 1.0;
            srec.rot = 0.0;
            
            id = GraphicType.GraphSymbol;

            SpecFromDXF(srec);

            nodes.Add(nodeindex1);

            nodes.Add(nodeindex2);

            graphicWrapper.GraphicElement = this;

            // Bounds are computed from the first node only; the second node is stored but not
            // passed here.
            graphicWrapper.calcSymbolBound(nodeindex1);

        }

        public override int MinNodesToComplete => pointmode;

        /// <summary>
        /// Copies ht, name, rot, wd, xalign and yalign. Assigning through srec also clears any
        /// cached SymbolModel.
        /// </summary>
        public void SpecFromDXF(macrorec m)
        {
            this.srec = new()
            {
                ht = m.ht,
                name = m.name,
                rot = m.rot,
                wd = m.wd,
                xalign = m.xalign,
                yalign = m.yalign
            };
        }

        //macro record
        public macrorec srec
        {
            get => m;
            set
            {
                m = value;
                // The cached model matches the old record, so any new spec invalidates it.
                symbolModel = null;
            }
        }

        public bool getfirstinsertpoint(IStore st, ref coord c)
        {
            // defaults
            c = new();

            // With no nodes or a failed store lookup, the method returns false and c stays a
            // default coord.
            if (nodes.Count == 0)
                return false;

            int nodeindex = nodes[0];

            if (st.coordAtIndex(ref c, nodeindex))
            {
                return true;
            }

            return false;
        }

        public override graphics copy()
        {
            // The single-argument constructor adds no nodes and computes no bounds; copybase then
            // brings over the base state.
            graphicssymbol gsym = new(this.GraphicWrapper);

            gsym.copybase(this);

            gsym.pointmode = this.pointmode;
            // Setting srec clears gsym's symbol model, so SymbolModel must be assigned afterwards,
            // as on the last step.
            gsym.srec = new macrorec(srec);
            gsym.tempbase = new coord(tempbase);
            gsym.T = ObjectClone.Clone(T);

            if (anchors != null)
            {
                // Each anchor is copied, so the two symbols share no coord instances.
                foreach (coord a in this.anchors)
                    gsym.anchors.Add(new coord(a));
            }

            gsym.SymbolModel = ObjectClone.Clone(SymbolModel);

            return gsym;
        }
    }
}
