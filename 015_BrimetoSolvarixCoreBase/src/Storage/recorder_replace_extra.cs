/*
 * Records a replace-extra step in a replay log under its index. Replaying it changes no state: it
 * writes a diagnostic only if Constants.ReplayDiag is set, and returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //42
    public class recorder_replace_extra : recorderitem
    {
        public recorder_replace_extra(object theData, int indexVal)
            : base(recorderitemtype.extra_replace, theData, indexVal)
        {
            // The base constructor runs first, so an indexval of 4 yields the label "Replace
            // extra:4".
            description = "Replace extra:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_replace_extra UNHANDLED");

            return false;
        }
    }
}
