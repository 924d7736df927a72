/*
 * Records an add-extra step in a replay log under its index. Its Replay alters nothing: it writes
 * a diagnostic only when Constants.ReplayDiag is set, and returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    // 40
    public class recorder_add_extra : recorderitem
    {
        public recorder_add_extra(object theData, int indexVal)
            : base(recorderitemtype.extra_add, theData, indexVal)
        {
            // This runs after the base constructor, so an indexval of 2 yields the label "Add
            // extra:2".
            description = "Add extra:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_add_extra UNHANDLED");

            return false;
        }
    }
}
