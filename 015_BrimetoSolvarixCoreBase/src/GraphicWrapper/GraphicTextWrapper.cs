/*
 * Wraps a text graphic element so it can be handled like other graphic wrappers, keeping a
 * graphicstext-typed copy of the element beside the base one. The text angle comes from the text's
 * own spec or from node coordinates that the store resolves; distance queries first check the
 * text's validity flags and then look up each node in the store passed in.
 */
using System;
using System.Collections;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Mathematics;

namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public class GraphicTextWrapper : BaseGraphicsWrapper
    {
        /// <summary>
        /// The same element the base wrapper holds, kept cast to graphicstext so textspec and the
        /// validity flags can be read.
        /// </summary>
        private graphicstext _text;

        public GraphicTextWrapper() : base() { WT = WrapperType.Text; }

        public GraphicTextWrapper(graphics text) : base(text) { WT = WrapperType.Text; _text = (graphicstext)text; }

        public override graphics GraphicElement {
            set {
                // The cast throws if value is not a graphicstext. A null value clears _text but leaves
                // the base element as it was.
                _text = (graphicstext)value;
                if (_text!=null)
                {
                    base.GraphicElement = value;
                } 
            } }

        public override void updateBoundfromLastnode()
        {
            updateboundfromlastnode();
        }

        public double gettextangle()
        {
            if (_text.textspec ==null)
            {
                return 0;
            }
            if (_text.textspec.Text.Length == 0)
            {
                return 0;
            }
            // Nodes whose coordinate lookup fails are skipped, so with three nodes where the first
            // fails, the second and third set the angle.
            ArrayList l = new ArrayList();

            foreach (int n in _nodes)
            {
                coord cd = new coord(0, 0, 0);
                if (_store.coordAtIndex(ref cd, n))
                {
                    l.Add(cd);
                }
            }
            if (l.Count < 1)
            {
                return 0;
            }
            // With one resolved node the stored spec angle is used; with two or more, the angle is
            // the direction from the first node to the second, and any later nodes are ignored.
            if (l.Count < 2)
            {
                return _text.textspec.Angle;
            }
            coord c1 = (coord)l[0];
            coord c2 = (coord)l[1];
            return SolvarixCogo.FindDegAngle(c1.x, c1.y, c2.x, c2.y);
        }

        public override double getmindist(coord c, IStore st, ref coord contactcoord, Boolean includehidden)
        {
            contactcoord = new coord();
            // includehidden picks the gate: when false the text must be valid and visible, when
            // true it only needs to be valid.
            if (includehidden == false)
            {
                if (_text.validAndVisible == false)
                {
                    return Constants.HUGEVAL;
                }
            }
            else
            {
                if (_text.valid == false)
                {
                    return Constants.HUGEVAL;
                }
            }
            // we only want coordinate of the nodes
            ArrayList l = new ArrayList();
            foreach (int n in _nodes)
            {
                coord cd = new coord(0, 0, 0);
                if (st.coordAtIndex(ref cd, n))
                {
                    l.Add(cd);
                } else
                {
                    return Constants.HUGEVAL;// something is wrong with data
                }
            }
            return Constants.HUGEVAL;
        }

        public override double getmindist(coord c, IStore st, Boolean includehidden)
        {
            // Supplies a throwaway contact coordinate for callers that don't need it.
            coord contactcoord = new coord();
            return getmindist(c, st, ref contactcoord, includehidden);
        }
    }
}
