/*
 * Records a step that empties the escode list. It carries no payload beyond the base fields, so
 * SaveItem and the surveyreader constructor both stop after the base part and must stay in step.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    // 103
    public class recorder_feat_removeall : recorderitem
    {
        public recorder_feat_removeall(object theData, int indexVal)
            : base(recorderitemtype.feat_removeall, theData, indexVal)
        {
        }

        public recorder_feat_removeall(surveyreader sr)
            : base(sr)
        {
        }

        public override string Description
        {
            get
            {
                return "RemoveAllFeat [" + indexval.ToString() + "]";
            }
        }

        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            // When the list is null, nothing is reset, not even the index.
            if (pm.EscodeWorker.Escodes != null)
            {
                pm.EscodeWorker.Escodes.Clear();
                // -1 marks that no escode is current. This is the same value that removefeat
                // leaves behind when its removals empty the list.
                pm.EscodeWorker.EscodeIndex = -1;
            }

            if (Constants.ReplayDiag) tempdiag("**recorder_feat_removeall --HANDLED--");

            return false;
        }
    }
}
