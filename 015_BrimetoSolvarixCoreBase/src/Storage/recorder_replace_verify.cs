/*
 * Records a replace-verify step in a replay log under its index. Its Replay alters nothing in the
 * model: it writes a diagnostic only when Constants.ReplayDiag is set, and returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //72
    public class recorder_replace_verify : recorderitem
    {
        public recorder_replace_verify(object theData, int indexVal)
            : base(recorderitemtype.verify_replace, theData, indexVal)
        {
            // This runs after the base constructor, so with indexval 9 the label reads "Replace
            // verify:9".
            description = "Replace verify:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_replace_verify UNHANDLED");

            return false;
        }
    }
}
