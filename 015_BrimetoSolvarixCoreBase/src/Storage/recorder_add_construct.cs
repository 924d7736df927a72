/*
 * Records an add-construct step in a replay log under its index. Replaying it leaves the model
 * untouched: it writes a diagnostic only if Constants.ReplayDiag is set, and returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //50
    public class recorder_add_construct : recorderitem
    {
        public recorder_add_construct(object theData, int indexVal)
            : base(recorderitemtype.construct_add, theData, indexVal)
        {
            // The label is built after the base constructor has run, so an indexval of 5 gives
            // "Add construct:5".
            description = "Add construct:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_add_construct UNHANDLED");

            return false;
        }
    }
}
