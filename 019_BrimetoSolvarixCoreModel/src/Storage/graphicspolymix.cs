/*
 * Models a composite path graphic made of line, arc and circle elements, each holding a list of
 * node indices, and keeps a flat node list derived from them. After pmelist changes, UpdateNodes
 * rebuilds nodes and asks the wrapper to recompute bounds. OptimiseElements joins chained line
 * elements and SplitElements breaks lines into two-node segments. IsClosedArea checks that
 * elements chain end to start, with circle elements closing each ring. WindPolygons splits the
 * elements into rings at each circle, orients them using store coordinates and reassembles them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using StorageTypes = Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Storage
{
    public class graphicspolymix : graphics
    {

        /// <summary>
        /// Takes its wrapper from the factory registered with DependencyManager, asking for the
        /// GraphPolyMix graphic type.
        /// </summary>
        public graphicspolymix() 
            : this(DependencyManager.Get<IGraphicsFactory>().GetGraphicWrapper(StorageTypes.GraphicType.GraphPolyMix))
        {
        }

        /// <summary>
        /// The elements that make up the path, in drawing order; nodes is derived from this list.
        /// </summary>
        public List<polymixelement> pmelist = new();
        #region construction
        public graphicspolymix(IGraphicWrapper graphicWrapper):base(graphicWrapper)
        { 
            id = StorageTypes.GraphicType.GraphPolyMix;
        }
        /// <summary>
        /// Each element of glist is added to this object's own list, so a later Clear on glist
        /// leaves it intact; nodes are then built from the elements.
        /// </summary>
        public graphicspolymix(IGraphicWrapper graphicWrapper , List<polymixelement> glist , int layerIndex , int lineStyleIndex , int areaStyleIndex):base(graphicWrapper , layerIndex , lineStyleIndex , areaStyleIndex)
        {
            id = StorageTypes.GraphicType.GraphPolyMix;
            foreach (polymixelement p in glist)
                pmelist.Add(p);
            UpdateNodes();
        }
        /// <summary>
        /// Builds new element objects from each element's type and node list, with shared state
        /// coming from copybase.
        /// </summary>
        public override graphics copy()
        {
            var gp = new graphicspolymix(GraphicWrapper);
            gp.copybase(this);
            foreach(var v in pmelist)
            {
                var pm = new polymixelement(v.pmtype, v.nodelist);
                gp.pmelist.Add(pm);
            }
            return gp;
        }
        #endregion


        /// <summary>
        /// Flattens every element's nodes in order, skipping a node equal to the one just added, so
        /// shared end points appear once: [1,2],[2,3] gives 1,2,3. Errors in either phase are
        /// swallowed, so nodes may be left partly built.
        /// </summary>
        public void UpdateNodes()
        {
            try
            {
                nodes.Clear();
                foreach (polymixelement pm in pmelist)
                    foreach (int n in pm.nodelist)
                        if (nodes.Count < 1)
                            nodes.Add(n);
                        else
                            try
                            {
                                int l = nodes[nodes.Count - 1];
                                if (n != l)
                                    nodes.Add(n);
                            }
                            catch
                            {

                            }
            }
            catch
            {

            }
            try
            {
                GraphicWrapper.calcBoundsFromNodes();
            }
            catch
            {

            }
        }
        /// <summary>
        /// The node count varies with the elements.
        /// </summary>
        public override bool fixednodecount => false;
        /// <summary>
        /// With one element the path is closed only if it starts and ends on the same node. With
        /// several, each line or arc must start where the previous element ended, a circle must
        /// share its start node with the first element of its ring, and the last ring must end
        /// where it began.
        /// </summary>
        public bool IsClosedArea
        {
            get
            {
                if (pmelist.Count < 1)
                    return false;

                var elementOne = pmelist[0];

                if (pmelist.Count <= 1)
                {
                    if (elementOne.startnode != elementOne.endnode)
                    {
                        return false;
                    }
                }
                else
                {
                    for (var index = 1; index < pmelist.Count; index++)
                    {
                        var element = pmelist[index];
                        if (elementOne == null)
                            elementOne = element;

                        // Element types other than line, arc and circle are not checked.
                        switch (element.pmtype)
                        {
                            case StorageTypes.PolymixType.line:
                            case StorageTypes.PolymixType.Arc:
                                // The continuity check is skipped for the element that starts a
                                // new ring after a circle.
                                if (!ReferenceEquals(elementOne, element) && pmelist[index - 1].endnode != pmelist[index].startnode) return false;
                                break;

                            case StorageTypes.PolymixType.circle:
                                if (elementOne.startnode != element.startnode)
                                {
                                    return false;
                                }
                                // Clearing elementOne makes the next element the start of a new
                                // ring; if the list ends on a circle, the final closure check is
                                // skipped.
                                elementOne = null;
                                break;
                        }
                    }
                }

                if (elementOne == null)
                    return true;

                if (elementOne.startnode != pmelist[pmelist.Count - 1].endnode)
                {
                    return false;
                }

                return true;
            }
        }
        public void OptimiseElements()
        {
            if (pmelist == null)
                return;

            if (pmelist.Count < 2)
                return;

            var pmElementIndex = 0;
            polymixelement pe1, pe2;

            // The index does not advance after a merge, so pe1 can absorb several following lines:
            // [1,2],[2,3],[3,4] becomes [1,2,3,4].
            while (pmElementIndex < pmelist.Count - 1 && pmelist.Count > 1)
            {
                pe1 = pmelist[pmElementIndex];
                pe2 = pmelist[pmElementIndex + 1];

                if (pe1.pmtype != StorageTypes.PolymixType.line || pe2.pmtype != StorageTypes.PolymixType.line)
                {
                    pmElementIndex++;
                    continue;
                }

                if (pe1.nodelist[pe1.nodelist.Count - 1] != pe2.nodelist[0])
                {
                    pmElementIndex++;
                    continue;
                }

                // Starts at 1 because pe2's first node repeats pe1's last.
                for (var index = 1; index < pe2.nodelist.Count; index++)
                    pe1.nodelist.Add(pe2.nodelist[index]);

                pmelist.RemoveAt(pmElementIndex + 1);
            }

            if (pmelist.Count <= 0) return;
            UpdateNodes();
            GraphicWrapper.RecalcBounds();
        }

        /// <summary>
        /// A line [1,2,3] becomes [1,2],[2,3]. The new segments go in after the original, which is
        /// then removed, so the first segment moves to the current index and is passed over next.
        /// nodes is not rebuilt here; UpdateNodes would give the same sequence.
        /// </summary>
        public void SplitElements()
        {
            if (pmelist == null) return;
            var pmElementIndex = 0;
            while (pmElementIndex < pmelist.Count)
            {
                var insertIndex = pmElementIndex + 1;
                polymixelement polyElement;
                polymixelement pm =  pmelist[pmElementIndex];
                {
                    if (pm.pmtype == StorageTypes.PolymixType.line)
                    {
                        if (pm.nodelist.Count > 2)
                        {
                            for (int i = 0; i < pm.nodelist.Count - 1; i += 1)
                            {
                                List<int> nlist = new List<int>(2);
                                nlist.Add(pm.nodelist[i ]);
                                nlist.Add(pm.nodelist[i + 1]);
                                polyElement = new polymixelement(StorageTypes.PolymixType.line, nlist);
                                pmelist.Insert(insertIndex++, polyElement);
                            }
                            pmelist.RemoveAt(pmElementIndex);
                        }
                        else
                            pmElementIndex += 1;
                    }
                    else
                        pmElementIndex += 1;
                }
            }
        }

        /// <summary>
        /// Returns early if the whole path already has the requested winding.
        /// </summary>
        public void WindPolygons(IStore store, bool boundaryClockwise)
        {
            if (GraphicWrapper.IsClockwise(store) == boundaryClockwise)
                return;
            double tolerance = GraphicWrapper.GetPolylineToleranceValue(0.0005);
            OptimiseElements();
            System.Func<int, coord> selector = (f) => store.GetAnyFreenode(f).c;
            List<polymixelement> polo = new();
            List<graphicspolymix> polys = new();
           List<polymixelement> circels = new();
            // Each circle ends a ring: the elements before it become one polymix and the circle is
            // kept aside. A leading circle produces an empty ring.
            foreach(var pe in pmelist)
            {
                if (pe.pmtype == StorageTypes.PolymixType.circle)
                {
                    circels.Add(pe);
                    polys.Add(new graphicspolymix(GraphicWrapper, polo, LayerIndex, LineStyleIndex, AreaStyleIndex));
                    polo.Clear();
                }
                else
                    polo.Add(pe);
            }
            if(polo.Count>0) 
                    polys.Add(new graphicspolymix(GraphicWrapper, polo, LayerIndex, LineStyleIndex, AreaStyleIndex));
            List<coord> crossings=new();
            List<coord> poly2=new();

            for (int c = 0; c < polys.Count; c += 1)
            {
                var polyA = polys[c];
                // The first ring is treated as the outer boundary, oriented to boundaryClockwise,
                // and its coordinates are kept for comparing the later rings.
                if(c==0)
                {
                    if(polyA.GraphicWrapper.IsClockwise(store)!=boundaryClockwise)
                        polyA.ReversePolygon();
                    poly2.AddRange(polyA.nodes.Select(selector));
                }
                else
                {
                    bool sc1 = polyA.GraphicWrapper.IsClockwise(store);
                    List<coord> poly1=new();
                    poly1.AddRange(polyA.nodes.Select((int n) => store.GetAnyFreenode(n).c));
                    PolyRelationship ri = GraphicWrapper.GetPolygonRelationship(poly2, poly1, tolerance, crossings);
                    bool contained = ri == PolyRelationship.B_CONTAINS_A || ri == PolyRelationship.COINCIDENT;
                    // A later ring ends up clockwise exactly when its relationship to the boundary
                    // is B_CONTAINS_A or COINCIDENT, and counter-clockwise otherwise.
                    if (sc1!=contained)
                        polyA.ReversePolygon();
                }
            }
            pmelist.Clear();
            // Each circle goes back after the ring at its own index, restoring the original order.
            // There is at most one more ring than circles.
            for(int c=0; c<polys.Count; c+=1)
            {
                pmelist.AddRange(polys[c].pmelist);
                if (c < circels.Count)
                    pmelist.Add(circels[c]);
            }
            UpdateNodes();
        }
        /// <summary>
        /// Reverses each element's node order and the element order, so the path is walked
        /// backwards from its old end.
        /// </summary>
        private void ReversePolygon()
        {
            if (pmelist == null)
                return;
            foreach (polymixelement pe in pmelist)
            {
                pe.nodelist.Reverse();
            }
            pmelist.Reverse();
            UpdateNodes();
        }
        /// <summary>
        /// Inserts the replacement at startindex and removes count elements after it, wrapping to
        /// the front at the end. For [a,b,c,d,e] with startindex 3, count 3 and [x], the result is
        /// [b,c,x]; wrapping shifts the inserted block down.
        /// </summary>
        public void ReplaceSection(int startindex, int count, List<polymixelement> replacement)
        {
            pmelist.InsertRange(startindex, replacement);
            int r = startindex + replacement.Count;
            for(int i=0; i<count; i+=1)
            {
                pmelist.RemoveAt(r);
                if (r >= pmelist.Count)
                    r = 0;
            }
        }
    }
}
