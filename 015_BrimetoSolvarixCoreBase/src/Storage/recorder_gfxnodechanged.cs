/*
 * Logs that one node index in a graphic was swapped for another, storing the triple (graphic
 * index, old node, new node) as an int array. The triple is saved as three integers after the base
 * fields and read back in that order. Replay rewrites the node references in the store's graphic,
 * including the per-element node lists of polymix_Linear4pt graphics.
 */
using Brimeto.Solvarix.Core.Model;


namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class recorder_gfxnodechanged : recorderitem
    {
        /// <summary>
        /// Node-change entries are not tied to a single solvarix index, so indexval is set to -1.
        /// </summary>
        public recorder_gfxnodechanged(store st, int gfxindex, int oldnodeindex, int newnodeindex)
        {
            itemtype = recorderitemtype.gfx_nodereplaced;
            indexval = -1;
            int[] replacedata = new int[3];
            replacedata[0] = gfxindex;
            replacedata[1] = oldnodeindex;
            replacedata[2] = newnodeindex;
            thedata = replacedata;
            description = "GFX node change from " + oldnodeindex + " to " + newnodeindex;
        }

        /// <summary>
        /// The three values are read in the order that SaveItem writes them: graphic index, old
        /// node, new node.
        /// </summary>
        public recorder_gfxnodechanged(surveyreader sr) : base()
        {
            itemtype = recorderitemtype.gfx_nodereplaced;
            int[] replacedata = new int[3];
            replacedata[0] = sr.ReadInt32();
            replacedata[1] = sr.ReadInt32();
            replacedata[2] = sr.ReadInt32();
            indexval = -1;
            thedata = replacedata;
            description = "GFX node change from " + replacedata[1] + " to " + replacedata[2];
        }

        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);
            int[] idata = (int[])thedata;
            sw.Write(idata[0]);
            sw.Write(idata[1]);
            sw.Write(idata[2]);
        }

        public override bool Replay(Core.Model.Interfaces.ISolvarix pm, store st)
        {
            int[] data = (int[])thedata;
            // Guards against a short array before indexing, and the next checks keep the graphic
            // index within 0..GFX_ListCount-1.
            if (data.Length > 2)
            {
                int replaceitem = data[0];
                int oldvalue = data[1];
                int newvalue = data[2];
                if (replaceitem >= 0)
                {
                    if (replaceitem < st.WRAP.GFX_ListCount)
                    {
                        Brimeto.Solvarix.Core.Model.Storage.graphics replacesub = st.WRAP.GFX_GetData(replaceitem);
                        if (replacesub != null)
                        {
                            // Every occurrence is replaced, not just the first; e.g. nodes [4,9,4]
                            // with old 4 and new 12 become [12,9,12].
                            for (int k = 0; k < replacesub.nodes.Count; k++)
                            {
                                if (replacesub.nodes[k] == oldvalue)
                                    replacesub.nodes[k] = newvalue;
                            }
                            // Polymix linear graphics also keep node lists per element, so those
                            // must be rewritten too or they would still point at the old node.
                            if (replacesub.id == Brimeto.Solvarix.Storage.Core.Types.GraphicType.polymix_Linear4pt)
                            {
                                foreach (var pelem in ((Core.Model.Storage.graphicspolymix)replacesub).pmelist)
                                {
                                    for (int k = 0; k < pelem.nodelist.Count; k++)
                                    {
                                        if (pelem.nodelist[k] == oldvalue)
                                            pelem.nodelist[k] = newvalue;
                                    }
                                }
                            }
                            // True is returned once the graphic exists, even if no node matched
                            // the old value.
                            return true;
                        }
                    }
                }
            }
            return false;
        }


    }
}
