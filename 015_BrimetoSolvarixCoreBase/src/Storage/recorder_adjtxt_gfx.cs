using System;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Model.Interfaces;
using TypesAndEnums = Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.Storage;
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Store a text adjustment: the original text is removed when it still matches
    /// and the new text is drawn again on replay.
    /// </summary>
    public class recorder_adjtxt_gfx : recorderitem
    {
        /// <summary>
        /// indexval is -1 because the entry carries both graphic indices inside its data record.
        /// </summary>
        public recorder_adjtxt_gfx(bool SetToNew,
                                   string layername,
                                   graphics grOrigText, int grOrigIndex,
                                   graphics grNewText, int grNewIndex)
        {
            itemtype = recorderitemtype.gfx_textadjust;
            description = "Adj txt: SetToNew = " + SetToNew.ToString();
            indexval = -1;
            thedata = new rec_gfxtext_adjust(SetToNew,
                                             layername,
                                             grOrigText, grOrigIndex,
                                             grNewText, grNewIndex);
        }

        public recorder_adjtxt_gfx(surveyreader sr) : base(sr)
        {
            rec_gfxtext_adjust gfxadj;
            itemtype = recorderitemtype.gfx_textadjust;
            indexval = -1;
            thedata = new rec_gfxtext_adjust(sr);
            gfxadj = (rec_gfxtext_adjust)thedata;
            description = "Adj txt: SetToNew = " + gfxadj.setToNew.ToString();
        }

        /// <summary>
        /// save to disk
        /// </summary>
        /// <param name="sw"></param>
        public override void SaveItem(surveywriter sw)
        {
            // Base fields are written first, then the adjust record, matching the order the
            // reading constructor consumes them.
            base.SaveItem(sw);
            rec_gfxtext_adjust gfxadj = (rec_gfxtext_adjust)thedata;
            if (gfxadj != null)
                gfxadj.WriteAllData(sw);
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Model.Constants.ReplayDiag)
                tempdiag("**recorder_adjtxt_gfx --HANDLED--");
            rec_gfxtext_adjust gfxadj = (rec_gfxtext_adjust)thedata;

            //Some things: get the layerindex from the layername, it's possible a check/rest was performed
            // after the txt was drawn, and the indices may be out of whack with the txt!
            int layindex = GetBestLayIndex(gfxadj.newTxt.layername, gfxadj.newTxt.layerindex, st);
            int plindex = gfxadj.newTxt.lineStyleIndex;
            int pnindex = gfxadj.newTxt.areaStyleIndex;

            // Only entries that set the new text do anything on replay.
            if (gfxadj == null || !gfxadj.setToNew)
                return false;

            //first delete orig txt if necessary.
            graphics orgr = st.WRAP.GFX_GetData(gfxadj.origTxtIndex);
            // The original text is removed only if the slot still holds text with the same node
            // count and an identical first coordinate. This keeps a different graphic now stored
            // at that index from being deleted.
            if (orgr != null &&
                orgr.id == GraphicType.GraphText &&
                orgr.nodes.Count == gfxadj.origTxt.nodes.Count)
            {
                //check that the node is the same!
                Core.Model.TypesAndEnums.coord coo = st.coordAtIndex(orgr.nodes[0]);
                if (coo.IdenticalCoord(gfxadj.origTxt.nodes[0].c.AsCoord))
                {
                    st.DeleteGraphic(gfxadj.origTxtIndex);
                    // The deleted record stays in memory, so it is flagged invalid to keep it from
                    // being used again.
                    orgr.valid = false;//the record exists in memory - flag it so it doesn't get used again.
                }
            }

            if (gfxadj.newTxt == null)
                return false;

            //historically I took a ref to the point and used that - but now the point is exchanged for the lowlim adjustment
            //we need to keep using the nodes for now.
            List<int> nlist = GetNodeRefs(gfxadj.newTxt.nodes, st);
            if (nlist.Count > 0)
            {
                graphicstext gr = new graphicstext(DependencyInjection.DependencyManager.Get<IGraphicsFactory>().GetGraphicWrapper(GraphicType.GraphText), nlist[0], layindex, plindex, pnindex, gfxadj.newTxt.textspec);
                // Added silently and without GIS so that replay does not trigger further side
                // effects.
                st.AddGraphicWithoutGIS_Silent(gr);
                return true;
            }
            return false;
        }
        }
}
