/*
 * Records a remove-construct step in a replay log under its index. Replaying it leaves the model
 * unchanged: it writes a diagnostic only if Constants.ReplayDiag is set, and returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //51
    public class recorder_remove_construct : recorderitem
    {
        public recorder_remove_construct(object theData, int indexVal)
            : base(recorderitemtype.construct_remove, theData, indexVal)
        {
            // The base constructor has run by this point, so an indexval of 6 gives "Remove
            // construct:6".
            description = "Remove construct:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_remove_construct UNHANDLED");

            return false;
        }
    }
}
