/*
 * Records a remove-extra step in a replay log under its index. Its Replay changes no state: it
 * writes a diagnostic only when Constants.ReplayDiag is set, and returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //41
    public class recorder_remove_extra : recorderitem
    {
        public recorder_remove_extra(object theData, int indexVal)
            : base(recorderitemtype.extra_remove, theData, indexVal)
        {
            // This runs after the base constructor, so an indexval of 1 produces "Remove extra:1".
            description = "Remove extra:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_remove_extra UNHANDLED");

            return false;
        }
    }
}
