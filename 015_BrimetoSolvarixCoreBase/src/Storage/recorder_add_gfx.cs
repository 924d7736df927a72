/*
 * Records one "add graphic" step so it can be replayed into a store later. Both constructors set
 * the item type and index, then hand the payload to ProcessGraphic, which is expected to fill
 * thedata with a graphic record. Replay casts thedata to the record subclass that matches its
 * graphic type, resolves the layer and node references against the store, builds the matching
 * graphics object and adds it. It returns true only when a graphic was actually added.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;


namespace Brimeto.Solvarix.Core.Base.Storage
{
    ////record adding gfx
    public class recorder_add_gfx : recorderitem
    {
        /// <summary>
        /// thedata starts as null, so if ProcessGraphic leaves it null, Description falls back to
        /// the base text and Replay adds nothing.
        /// </summary>
        public recorder_add_gfx(object theData, int indexVal, store st)
        {
            itemtype = recorderitemtype.gfx_add;
	indexval = indexVal;
	thedata = null;
	ProcessGraphic(theData, st);
	description = "Add gfx:" + indexval.ToString();
        }
	
	
        /// <summary>
        /// Reads happen in a fixed order: the base constructor reads first, then the integer index,
        /// then one byte that is passed to ProcessGraphic along with the reader.
        /// </summary>
        public recorder_add_gfx(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.gfx_add;
            indexval = sr.ReadInteger();
            thedata = null;
            ProcessGraphic(sr.ReadByte(), sr);
            description = "Add graphic:" + indexval.ToString();
        }
	
        /// <summary>
        /// Uses the graphic type's display name when a record is present, and the base description
        /// otherwise.
        /// </summary>
        public override string Description
        {
            get
            {
                rec_gfx gfx = (rec_gfx)thedata;
                if (gfx == null)
                {
                    return base.Description;
                }
                return "Add " + SolvarixString.getgfxname(gfx.MyType);
            }
        }
        public override bool Replay(ISolvarix pm, store st)
        {
	    if ( Constants.ReplayDiag == true )
	    {
		tempdiag("**recorder_add_gfx --HANDLED--");
	    }
		
		rec_gfx gfx = (rec_gfx)thedata;
		// A null record is not replayed.
		if ( gfx != null )
		{
		    // The layer is resolved from both the recorded layer name and layer index, so the
		    // replayed graphic can land on a matching layer in the current store.
		    int lix = GetBestLayIndex(gfx.layername, gfx.layerindex, st);
		    int lnix = gfx.lineStyleIndex;
		    int agix = gfx.areaStyleIndex;
		    // One wrapper is fetched per replay for the recorded type and passed to whichever
		    // graphics constructor the switch picks.
		    IGraphicWrapper g = DependencyManager.Get<IGraphicsFactory>().GetGraphicWrapper(gfx.MyType);
		    
		    switch ( gfx.MyType )
		    {
		    case GraphicType.invalid:
			break;
		    case GraphicType.GraphPoint:
			{
			    // Each case casts thedata to the record subclass for its type, so a record whose
			    // class does not match MyType throws InvalidCastException.
			    rec_gfxpoint gp = (rec_gfxpoint)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 0 )
			    {
				// The point style is looked up by name first. If that fails, the recorded index is
				// used when it is in range, otherwise style 0. For example, pointindex 5 with 3
				// styles gives 0.
				int pix = st.GetIndexOfStylePointDrawModelList(gp.pointname);
				if (pix < 0)
				{
				    if ((gp.pointindex < st.StylePointDrawModelList.Count) && (gp.pointindex >= 0))
				    {
					pix = gp.pointindex;
				    }
				    else
				    {
					pix = 0;
				    }
				}
				
				graphicspoint gpt = new graphicspoint(g, n[0], lix, lnix, agix, pix);
				st.AddGraphicWithoutGIS_Silent(gpt);
				return true;
			    }
			}
			break;

		    // A polyline needs at least two resolved nodes, and it keeps the recorded fill flag.
		    case GraphicType.GraphPolyPolyline:
			{
			    rec_gfxpolyline gp = (rec_gfxpolyline)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 1 )
			    {
				graphicspolyline gpoly = new graphicspolyline(g,n,lix,lnix,agix);
				gpoly.fillme = gp.fillme;
				st.AddGraphicWithoutGIS_Silent(gpoly);
				return true;
			    }
			}
			break;

		    // A spline is rebuilt exactly like a polyline, as a graphicspolyline with the same
		    // two-node minimum.
		    case GraphicType.spline:
			{
			    rec_gfxpolyline gp = (rec_gfxpolyline)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 1 )
			    {
				graphicspolyline gpoly = new graphicspolyline(g,n,lix,lnix,agix);
				gpoly.fillme = gp.fillme;
				st.AddGraphicWithoutGIS_Silent(gpoly);
				return true;
			    }
			}
			break;

		    case GraphicType.GFX_POLYOBJECT:
			{
			    rec_gfxpolyobj gp = (rec_gfxpolyobj)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 1 )
			    {
				graphicspolyobject gpoly = new graphicspolyobject(g,lix,lnix,agix);
				polyrec ap = new polyrec(gp.spec);
				polyelementrec ael = new polyelementrec(gp.pelrec);
				gpoly.updatepars(ap, ael, null);
				
				// One blend entry is added per node, always the same ael instance, so blends stays
				// as long as nodes. The wrapper's bound is updated after each node is added.
				foreach ( int ix in n )
				{
				    gpoly.nodes.Add(ix);
				    g.updateBoundfromLastnode();
				    gpoly.blends.Add(ael);
				}
				gpoly.LayerIndex = lix;
				st.AddGraphicWithoutGIS_Silent(gpoly);
				return true;
			    }
			}
			break;

		    case GraphicType.GraphCircle:
			{
			    rec_gfxcirc1 gp = (rec_gfxcirc1)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 0 )
			    {
				// The circle is rebuilt from its centre node and the recorded radius.
				graphicscircle gpt = new graphicscircle(g,n[0],gp.radius,lix,lnix,agix);
				st.AddGraphicWithoutGIS_Silent(gpt);
				return true;
			    }
			}
			break;
		    case GraphicType.GraphCircle2:
			{
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 1 )
			    {
				// This circle is defined by two nodes, so fewer than two returns false.
				graphicscircle2 gpt = new graphicscircle2(g,n[0],n[1],lix,lnix,agix);
				st.AddGraphicWithoutGIS_Silent(gpt);
				return true;
			    }
			}
			break;
		    case GraphicType.GraphCircle3:
			{
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 2 )
			    {
				// This circle is defined by three nodes, so fewer than three returns false.
				graphicscircle3 gpt = new graphicscircle3(g,n[0],n[1],n[2],lix,lnix,agix);
				st.AddGraphicWithoutGIS_Silent(gpt);
				return true;
			    }
			}
			break;
		    case GraphicType.arc2:
			{
			    rec_gfxarc3 gp = (rec_gfxarc3)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 1 )
			    {
				int c = n.Count;
				// Two nodes give an arc from the recorded bulge, and three nodes give an arc
				// through all three. Four or more fall to default and return false.
				switch (c)
				{
				case 2:
				    {
					graphicsarc3 gpt = new graphicsarc3(g,n[0],n[1],gp.bulge,lix,lnix,agix);
					st.AddGraphicWithoutGIS_Silent(gpt);
					return true;
				    }
				case 3:
				    {
					graphicsarc3 gpt = new graphicsarc3(g,n[0],n[1],n[2],lix,lnix,agix);
					st.AddGraphicWithoutGIS_Silent(gpt);
					return true;
				    }
				default:
				    break;
				}
			    }
			}
			break;
		    case GraphicType.GraphSymbol:
			{
			    rec_gfxsym gp = (rec_gfxsym)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 0 )
			    {
				// With exactly one node, the symbol is built from a macro record copied from the
				// stored name, alignment, height, rotation and width. With two or more nodes, only
				// the first two nodes and the name are used.
				if (n.Count == 1)
				{
				    macrorec m = new macrorec();
				    m.name = gp.sdata.name;
				    m.xalign = gp.sdata.getXalign;
				    m.yalign = gp.sdata.getYalign;
				    m.ht =  gp.sdata.ht;
				    m.rot = gp.sdata.rot;
				    m.wd = gp.sdata.wd;
				    
				    graphicssymbol s = new graphicssymbol(g,n[0],lix,lnix,agix,m);
				    st.AddGraphicWithoutGIS_Silent(s);
				    return true;
				}
				graphicssymbol gpt = new graphicssymbol(g,n[0],n[1],lix,lnix,agix,gp.sdata.name);
				st.AddGraphicWithoutGIS_Silent(gpt);
				return true;
			    }
			}
			break;
		    case GraphicType.GraphPermStn:
			{
			    // Permanent stations and text both come from a text record and anchor at the first
			    // resolved node.
			    rec_gfxtext gp = (rec_gfxtext)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 0 )
			    {
				graphicspermstn gpt = new graphicspermstn(g,n[0],lix,lnix,agix,gp.textspec);
				st.AddGraphicWithoutGIS_Silent(gpt);
				return true;
			    }
			}
			break;
		    case GraphicType.GraphText:
			{
			    rec_gfxtext gp = (rec_gfxtext)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 0 )
			    {
				graphicstext gpt = new graphicstext(g,n[0],lix,lnix,agix,gp.textspec);
				st.AddGraphicWithoutGIS_Silent(gpt);
				return true;
			    }
			}
			break;
		    case GraphicType.GraphPolyMix:
			{
			    rec_gfxpolymix gp = (rec_gfxpolymix)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    // Elements that are null, or that have no resolved nodes, are skipped. Line and
			    // joint types are kept as they are, and any other type byte becomes a spline.
			    if (gp.pmelist.Count > 0)
			    {
				List<polymixelement> pl = new List<polymixelement>(gp.pmelist.Count);
				foreach (compact_polymixelement p in gp.pmelist)
				{
				    if (p != null)
				    {
					List<int> ln = GetNodeRefs(p.nodelist, st);
					if (ln.Count > 0)
					{
					    PolymixType pt = polymixtypeconv.FromByte(p.pmtype);
					    switch (pt)
					    {
					    case PolymixType.line:
						pl.Add(new polymixelement(PolymixType.line , ln));
						break;
					    case PolymixType.joint:
						pl.Add(new polymixelement(PolymixType.joint , ln));
						break;
					    default:
						pl.Add(new polymixelement(PolymixType.spline , ln));
						break;
					    }
					}
				    }
				}
				// When every element was skipped, nothing is added and Replay falls through to
				// false.
				if (pl.Count > 0)
				{
				    graphicspolymix gpoly = new graphicspolymix(g,pl,lix,lnix,agix);
				    st.AddGraphicWithoutGIS_Silent(gpoly);
				    return true;
				}
			    }
			}
			break;
		    case GraphicType.rectangle:
			{
			    rec_gfxrect2 gp = (rec_gfxrect2)thedata;
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 1 )
			    {
				// The rectangle is rebuilt from two nodes plus the recorded height.
				graphicsrect2 r = new graphicsrect2(g,n[0],n[1],gp.rheight,lix,lnix,agix);
				st.AddGraphicWithoutGIS_Silent(r);
				return true;
			    }
			}
			break;
		    case GraphicType.rectangle3:
			{
			    List<int> n = GetNodeRefs(gfx.nodes, st);
			    if (n.Count > 2 )
			    {
				// This rectangle needs three resolved nodes.
				graphicsrect3 r = new graphicsrect3(g,n[0],n[1],n[2],lix,lnix,agix);
				st.AddGraphicWithoutGIS_Silent(r);
				return true;
			    }
			}
			break;
		    default:
			break;
		    }
		}
	    // Returning false means nothing was added. This covers a null record, an invalid or unknown type, and
	    // also too few resolved nodes for the shape, for example fewer than 2 for a line or fewer
	    // than 3 for a 3-point circle.
	    return false;
        }
    }
}
