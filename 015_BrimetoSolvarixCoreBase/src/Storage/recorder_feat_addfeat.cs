/*
 * Records the addition of one escode feature so that it can be saved, reloaded and replayed. The
 * payload is a compact_escode. SaveItem writes it after the base fields, and the surveyreader
 * constructor reads it back in that same order, so the two must change together. Replay rebuilds a
 * full escode from it through ISolvarix, appends it to the EscodeWorker list and makes it the
 * current entry.
 */
using System;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //100
    public class recorder_feat_addfeat : recorderitem
    {
        public recorder_feat_addfeat(object theData, int indexVal)
            : base(recorderitemtype.feat_addfeat, theData, indexVal)
        {
        }

        public recorder_feat_addfeat(surveyreader sr)
            : base(sr)
        {
            compact_escode esc = null;
            // The model's application instance is fetched here because reading a compact escode
            // needs ISolvarix.
            ISolvarix pm = Model.Model.Instance.ApplicationManager.iSolvarix;

            itemtype = recorderitemtype.feat_addfeat;
            esc = sr.ReadCompactEscode(pm);
            thedata = esc;
        }

        public override string Description
        {
            get
            {
                // Without a payload, the label falls back to showing only the index.
                if (thedata == null)
                    return "AddFeat [" + indexval.ToString() + "]";

                compact_escode esc = (compact_escode)thedata;
                string res = "AddFeat " + esc.definition.Name + " UID:" + esc.uniqueID.ToString() + " > ";

                // Every point's node index is followed by ", ", including the last one, so points
                // with NodeIndex 4 and 7 end the label with "> 4, 7, ".
                foreach (escodepoint scp in esc.points)
                {
                    res += scp.NodeIndex.ToString() + ", ";
                }

                return res;
            }
        }

        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);

            ((compact_escode)thedata).Write(sw);
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (thedata != null)
            {
                try
                {
                    escode esCode = ((compact_escode)thedata).AsEscode(pm);

                    if (esCode != null)
                    {
                        pm.EscodeWorker.Escodes.Add(esCode);
                        // Points the index at the entry just added. With two escodes already in
                        // the list, Count becomes 3 and the index becomes 2. If AsEscode returns
                        // null, neither the list nor the index changes.
                        pm.EscodeWorker.EscodeIndex = pm.EscodeWorker.Escodes.Count - 1;
                    }
                }
                catch (Exception) { } // catch if there's an exception and fall through to the diags line
            }

            if (Constants.ReplayDiag) tempdiag("**recorder_feat_addfeat --HANDLED--");

            return false;
        }
    }
}
