/*
 * Records an add-verify step in a replay log under its index. Replaying it changes no state: it
 * writes a diagnostic only when Constants.ReplayDiag is on, and returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //70
    public class recorder_add_verify : recorderitem
    {
        public recorder_add_verify(object theData, int indexVal)
            : base(recorderitemtype.verify_add, theData, indexVal)
        {
            // This runs after the base constructor, so with indexval 4 the label reads "Add
            // verify:4".
            description = "Add verify:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_add_verify UNHANDLED");

            return false;
        }
    }
}
