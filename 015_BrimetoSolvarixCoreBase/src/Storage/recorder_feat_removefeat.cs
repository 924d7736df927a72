/*
 * Records the removal of escodes by name. The name string is saved after the base fields and read
 * back in the same order, and Replay deletes every escode whose Name equals it.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
     //102
    public class recorder_feat_removefeat : recorderitem
    {
        public recorder_feat_removefeat(object theData, int indexVal)
            : base(recorderitemtype.feat_removefeat, theData, indexVal)
        {
        }

        public recorder_feat_removefeat(surveyreader sr)
            : base(sr)
        {
            itemtype = recorderitemtype.feat_removefeat;
            thedata = sr.ReadString();
        }

        public override string Description
        {
            get
            {
                if (thedata == null)
                    return "RemoveFeat [" + indexval.ToString() + "]";

                string theName = (string)thedata;

                return "RemoveFeat " + theName;
            }
        }

        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);

            sw.Write((string)thedata);
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            // i advances only when nothing was removed, because RemoveAt shifts the next entry
            // into slot i. Removing B from A,B,B,C checks index 1 twice and leaves A,C.
            for (int i = 0; i < pm.EscodeWorker.Escodes.Count; )
            {
                if (pm.EscodeWorker.Escodes[i].Name == (string)thedata)
                {
                    pm.EscodeWorker.Escodes.RemoveAt(i);
                }
                else
                    i++;
            }

            // The current index moves to the last remaining escode, or to -1 when none remain,
            // whatever it pointed at before.
            pm.EscodeWorker.EscodeIndex = pm.EscodeWorker.Escodes.Count - 1;

            if (Constants.ReplayDiag) tempdiag("**recorder_feat_removefeat --HANDLED--");

            return false;
        }
    }
}
