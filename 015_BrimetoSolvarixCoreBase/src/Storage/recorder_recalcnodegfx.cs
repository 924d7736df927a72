/*
 * Logs a request to recalculate graphics starting from one node, storing that node index as a
 * boxed int in thedata. The index is saved as one integer after the base fields and read back the
 * same way; no Replay override is given here.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Storage;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class recorder_recalcnodegfx : recorderitem
    {
        public recorder_recalcnodegfx(store st, int startnodeindex)
        {
            itemtype = recorderitemtype.recalcnodegfx;
            // Like the node-change entry, this item uses -1 for indexval because it is not tied to
            // a solvarix index.
            indexval = -1;
            thedata = startnodeindex;
            description = "Recalculate from node " + startnodeindex;
        }

        public recorder_recalcnodegfx(surveyreader sr) : base()
        {
            itemtype = recorderitemtype.recalcnodegfx;
            indexval = -1;
            thedata = sr.ReadInt32();
            description = "Recalculate from node " + thedata;
        }

        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);
            sw.Write((int)thedata);
        }

    }
}
