/*
 * SelectionStore keeps a list of named chooseitem entries with a selected flag. It answers counts
 * and name lists of selected and unselected entries, and looks entries up by exact or
 * case-insensitive name. graphics is the base for drawn elements: it holds integer node indices, a
 * bounding box, layer and style indices, status flags and a two-way link to an IGraphicWrapper
 * that fills its bound. prime and copybase move shared state between instances. graphicsrect2 and
 * graphicsrect3 set their type id and store two or three nodes, and their copy methods build a new
 * instance on the same wrapper and then call copybase.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Core.Helper;

namespace Brimeto.Solvarix.Core.Model.Storage
{
    public partial class SelectionStore
    {
        /// <summary>
        /// The store's only storage; RawList hands out this same list, so changes made through it
        /// show in every count and lookup.
        /// </summary>
        List<chooseitem> l = new List<chooseitem>(0);

        public SelectionStore()
        {
            l.Clear();
        }

        public void Clear()
        {
            l.Clear();
        }

        public void Add(chooseitem item)
        {
            // Stores a new chooseitem built from item rather than item itself; names are not
            // checked for duplicates, so lookups find the first entry with a name.
            l.Add(new chooseitem(item));
        }

        public void Sort()
        {
            // Uses chooseitem's default comparison, so the order depends on that type; List.Sort
            // throws InvalidOperationException if no comparison exists.
            l.Sort();
        }

        public int Count
        {
            get
            {
                return l.Count;
            }
        }

        /// <summary>
        /// Null entries are skipped by both counters, so the two counts can add up to less than
        /// Count; with three entries, one null and one selected, each count is 1 and Count is 3.
        /// </summary>
        public int CountOfSelected
        {
            get
            {
                int count = 0;

                foreach (chooseitem item in l)
                {
                    if (item != null)
                    {
                        if (item.Selected == true)
                        {
                            count++;
                        }
                    }
                }

                return count;
            }
        }

        public int CountOfUnSelected
        {
            get
            {
                int count = 0;

                foreach (chooseitem item in l)
                {
                    if (item != null)
                    {
                        if (item.Selected != true)
                        {
                            count++;
                        }
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Builds a new list on each call, in store order, so changing the result leaves the store
        /// untouched.
        /// </summary>
        public List<string> SelectedList
        {
            get
            {
                List<string> selectedList = new List<string>(0);

                foreach (chooseitem item in l)
                {
                    if (item != null)
                    {
                        if (item.Selected == true)
                        {
                            selectedList.Add(item.Name);
                        }
                    }
                }

                return selectedList;
            }
        }

        public List<string> UnselectedList
        {
            get
            {
                // Despite its name, this list collects the names of the unselected entries.
                List<string> selectedList = new List<string>(0);

                foreach (chooseitem item in l)
                {
                    if (item != null)
                    {
                        if (item.Selected != true)
                        {
                            selectedList.Add(item.Name);
                        }
                    }
                }

                return selectedList;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<chooseitem> RawList { get { return l; } }

        /// <summary>
        /// Linear scan with exact ordinal string equality that returns the first match or -1;
        /// unlike the counters it reads Name without a null check, so entries must be non-null.
        /// </summary>
        public int FindIndex(string findname)
        {
            int i = 0;
            while (i < Count)
            {
                if (l[i].Name == findname)
                {
                    return i;
                }

                i++;
            }

            return -1;
        }

        /// <summary>
        /// Both sides are lowercased with the current culture, so "Layer1" matches "LAYER1"; a null
        /// findname or a null Name throws.
        /// </summary>
        public int FindIndexCaseInsensitive(string findname)
        {
            int i = 0;
            while (i < Count)
            {
                if (l[i].Name.ToLower() == findname.ToLower())
                {
                    return i;
                }
                i++;
            }

            return -1;
        }

        public chooseitem GetItem(string findname)
        {
            int index = FindIndex(findname);

            // FindIndex only returns -1 or a valid index, so in practice this test reduces to
            // index >= 0.
            if ((index >= 0) && (index < Count))
            {
                return l[index];
            }

            return null;
        }

        public chooseitem GetItemCaseInsensitive(string findname)
        {
            int index = FindIndexCaseInsensitive(findname);

            if ((index >= 0) && (index < Count))
            {
                return l[index];
            }

            return null;
        }

        /// <summary>
        /// Uses the case-insensitive lookup; an unknown name yields false, which cannot be told
        /// apart from an unselected entry.
        /// </summary>
        public bool IsSelected(string findname)
        {
            chooseitem chooseItem = GetItemCaseInsensitive(findname);
            if (chooseItem != null)
            {
                return (chooseItem.Selected);
            }

            return false;
        }
    }

    public partial class graphics
    {
        /// <summary>
        /// Order matters: firstnodeindex and lastnodeindex read the ends of this list.
        /// </summary>
        public List<int> nodes = new List<int>();

        /// <summary>
        /// Filled by the wrapper's setBoundBox in the constructor and read by GetCentrePoint.
        /// </summary>
        public rboxrec bound;
        public GraphicType id;
        /// <summary>
        /// Each instance starts with its own Guid, but prime overwrites it with the source's, so
        /// copies share the identity.
        /// </summary>
        public Guid guid = Guid.NewGuid();

        int _layerIndex;
        int _lineStyleIndex;
        int _areaStyleIndex;

        public int LayerIndex { get { return _layerIndex; } set { _layerIndex = value; } }
        public int LineStyleIndex { get { return _lineStyleIndex; } set { _lineStyleIndex = value; } }
        public int AreaStyleIndex { get { return _areaStyleIndex; } set { _areaStyleIndex = value; } }

        /// <summary>
        /// Drives valid, ValidNotHiddenNotLocked and REA_validAndNotFrozen through
        /// GraphicsstatusHelper.
        /// </summary>
        public GraphicsStatusModes status;
        public bool graphicschanged;
        public bool hilite;
        public bool forcedraw;
        public bool forcecolor;
        public bool thick;
        public bool showend;
        protected bool in_undraw;

        public List<coord> RefPlaneMapCoordinates = new List<coord>();
        public List<List<earthcoord>> MapCoordinates = new List<List<earthcoord>>();
        public graphics()
        {
            this.MapCoordinates.Clear();
        }

        IGraphicWrapper _graphicWrapper;

        public IGraphicWrapper GraphicWrapper
        {
            get
            {
                return _graphicWrapper;
            }

            set
            {
                _graphicWrapper = value;
            }
        }

        /// <summary>
        /// Runs this() first for the field initializers, then links both ways; the back reference
        /// is set before setBoundBox, so the wrapper already points to this element when it
        /// computes the bound. A null wrapper throws.
        /// </summary>
        public graphics(IGraphicWrapper graphicWrapper)
            : this()
        {
            this.GraphicWrapper = graphicWrapper;

            this.GraphicWrapper.GraphicElement = this;

            graphicWrapper.setBoundBox(ref bound);    // set the min/max around the graphic
        }

        public graphics(IGraphicWrapper graphicWrapper, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : this(graphicWrapper)
        {
            // These are assigned after the chained constructor has already run setBoundBox.
            LayerIndex = layerIndex;
            LineStyleIndex = lineStyleIndex;
            AreaStyleIndex = areaStyleIndex;
            
        }

        /// <summary>
        /// Copies the node indices one by one into this instance's own list, along with status,
        /// indices, flags, bound, id and guid; thick, showend, graphicschanged, the coordinate
        /// lists and the wrapper are left unchanged.
        /// </summary>
        public virtual void prime(graphics g)
        {
            nodes.Clear();
            foreach (int n in g.nodes)
            {
                nodes.Add(n);
            }
            status = g.status;

            AreaStyleIndex = g.AreaStyleIndex;
            LayerIndex = g.LayerIndex;
            forcedraw = g.forcedraw;
            forcecolor = g.forcecolor;
            bound = g.bound;
            id = g.id;
            guid = g.guid;
            LineStyleIndex = g.LineStyleIndex;
            hilite = g.hilite;

        }

        /// <summary>
        /// Takes the shared state of g for a copy: what prime takes, plus the thick and showend
        /// flags.
        /// </summary>
        public void copybase(graphics g)
        {
            prime(g);
            thick = g.thick;
            showend = g.showend;
        }

        public virtual bool fixednodecount { get { return true; } }

        /// <summary>
        /// Returns the stored node index, not a position: for nodes [7,3,9] the first is 7 and the
        /// last is 9; an empty list gives -1.
        /// </summary>
        public virtual int firstnodeindex
        {
            get
            {
                if (this.nodes.Count > 0)
                {
                    return this.nodes[0];
                }
                return -1;
            }
        }

        public virtual int lastnodeindex
        {
            get
            {
                if (this.nodes.Count > 0)
                {
                    return this.nodes[this.nodes.Count - 1];
                }
                return -1;
            }
        }

        /// <summary>
        /// Base value 0; graphicsrect2 raises it to 2 and graphicsrect3 to 3.
        /// </summary>
        public virtual int MinNodesToComplete { get { return 0; } }

        public virtual int layermodifier(int lay_index)
        {
            return lay_index;
        }
        /// <summary>
        /// The base returns null, so callers get a real copy only from subclasses that override
        /// this.
        /// </summary>
        public virtual graphics copy() { return null; }

        public virtual List<coord> ConnectionsFromPoint(coord c) { return new List<coord>(); }

        /// <summary>
        /// The base class has no style parameters to take over; polyline and text graphics override this.
        /// </summary>
        public virtual void updatepars(polyrec prec, polyelementrec pelrec, Brimeto.Solvarix.Storage.Core.Model.Styles.TextSpecification textspec) { }
        
        /// <summary>
        /// Reading maps to "not deleted"; setting false moves status into its deleted form and
        /// setting true restores it through FromDeleted.
        /// </summary>
        public bool valid
        {
            get { return !GraphicsstatusHelper.IsDeleted(status); }
            set
            {
                if (!value)
                {
                    status = GraphicsstatusHelper.ToDeleted(status);
                }
                else
                {
                    status = GraphicsstatusHelper.FromDeleted(status);
                }
            }
        }

        /// <summary>
        /// Only checks valid; visibility is not looked at.
        /// </summary>
        public bool validAndVisible
        {
            get { return valid; }
        }


        /// <summary>
        /// False for deleted or hidden states as the helper defines them; no lock check happens
        /// here.
        /// </summary>
        public bool ValidNotHiddenNotLocked
        {
            get
            {
                if (GraphicsstatusHelper.IsDeletedOrHidden(status))
                {
                    return false;
                }

                return true;
            }
        }
        /// <summary>
        /// The three deleted modes return false at once; every other mode, including unknown values
        /// through default, goes on to the frozen-layer check, which is the only place store is
        /// used.
        /// </summary>
        public bool REA_validAndNotFrozen(IStore store)
        {
            switch (status)
            {
                case GraphicsStatusModes.GSMforcedeleted:
                case GraphicsStatusModes.GSMstaledeleted:
                case GraphicsStatusModes.GSMdeleted:
                    return false;

                case GraphicsStatusModes.GSMnone:
                case GraphicsStatusModes.GSMvisible:
                case GraphicsStatusModes.GSMchipped:
                default:
                    break;
            }

            if (store.GetLayerFrozen(LayerIndex))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Out-of-range positions give -1, matching the empty-list result of firstnodeindex.
        /// </summary>
        public int getnodeindexat(int index)
        {
            if ((index < 0) || (index >= nodes.Count))
            {
                return -1;
            }
            else
            {
                return (nodes[index]);
            }
        }

        public int getnodecount()
        {
            return nodes.Count;
        }

        public void ClearNodes()
        {
            nodes.Clear();
        }

        public virtual coord GetCentrePoint(IStore store)
        {
            // Midpoint of the bounding box with z fixed at 0; min (0,2) and max (10,6) give
            // (5,4,0).
            return new coord((this.bound.mincoord.x + this.bound.maxcoord.x) / 2, (this.bound.mincoord.y + this.bound.maxcoord.y) / 2, 0);
        }
    }



    public class graphicsrect2 : graphics
    {
        /// <summary>
        /// Carried over by copy alongside the base state.
        /// </summary>
        public double rheight;

        public graphicsrect2()
            : base()
        {
            id = GraphicType.GraphRect2;
        }

        public graphicsrect2(IGraphicWrapper graphicWrapper)
            : base(graphicWrapper)
        {
            id = GraphicType.GraphRect2;
        }

        /// <summary>
        /// Rectangle on the side i1 to i2, rheight wide.
        /// </summary>
        public graphicsrect2(IGraphicWrapper graphicWrapper, int i1, int i2, double height, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            id = GraphicType.GraphRect2;
            rheight = height;
            nodes.Add(i1);
            nodes.Add(i2);
            // Bounds are asked for again now that the nodes exist, because the base constructor
            // ran setBoundBox while nodes was still empty; the return value is not used.
            GraphicWrapper.getBounds();
        }

        public override int MinNodesToComplete
        {
            get
            {
                return 2;
            }
        }

        public override graphics copy()
        {
            // The base constructor sets the shared wrapper's GraphicElement to the new instance,
            // so after copy the wrapper points to the copy, not to this object.
            graphicsrect2 g = new graphicsrect2(this.GraphicWrapper);
            // copybase also takes guid, so the copy and the source carry the same Guid.
            g.copybase(this);
            g.rheight = rheight;
            return g;
        }
    }

    public class graphicsrect3 : graphics
    {
        public graphicsrect3()
            : base()
        {
            id = GraphicType.GraphRect3;
        }

        public graphicsrect3(IGraphicWrapper graphicWrapper)
            : base(graphicWrapper)
        {
            id = GraphicType.GraphRect3;
        }

        public graphicsrect3(IGraphicWrapper graphicWrapper, int i1, int i2, int i3, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            id = GraphicType.GraphRect3;
            nodes.Add(i1);
            nodes.Add(i2);
            nodes.Add(i3);
            // As in graphicsrect2, bounds are requested again after the three nodes are added.
            GraphicWrapper.getBounds();
        }

        public override int MinNodesToComplete
        {
            get
            {
                return 3;
            }
        }

        public override graphics copy()
        {
            // The same wrapper is reused, so its GraphicElement now refers to this new copy.
            graphicsrect3 g = new graphicsrect3(this.GraphicWrapper);
            g.copybase(this);
            return g;
        }
    }
}
