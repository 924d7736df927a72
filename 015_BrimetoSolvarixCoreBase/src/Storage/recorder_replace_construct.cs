/*
 * Records a replace-construct step in a replay log under its index. Its Replay makes no change: it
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
    //52
    public class recorder_replace_construct : recorderitem
    {
        public recorder_replace_construct(object theData, int indexVal)
            : base(recorderitemtype.construct_replace, theData, indexVal)
        {
            // This runs after the base constructor, so with indexval 7 the label reads "Replace
            // construct:7".
            description = "Replace construct:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_replace_construct UNHANDLED");

            return false;
        }
    }
}
