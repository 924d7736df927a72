/*
 * Records a remove-verify step in a replay log under its index. Replaying it changes nothing in
 * the model: it writes a diagnostic only when Constants.ReplayDiag is set, and returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //71
    public class recorder_remove_verify : recorderitem
    {
        public recorder_remove_verify(object theData, int indexVal)
            : base(recorderitemtype.verify_remove, theData, indexVal)
        {
            // This runs after the base constructor, so with indexval 8 the label reads "Remove
            // verify:8".
            description = "Remove verify:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_remove_verify UNHANDLED");

            return false;
        }
    }
}
