/*
 * Records an add-calib step in a replay log under its index. Replaying it changes no state: it
 * writes a diagnostic only when Constants.ReplayDiag is set, then returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //60
    public class recorder_add_calib : recorderitem
    {
        public recorder_add_calib(object theData, int indexVal)
            : base(recorderitemtype.calib_add, theData, indexVal)
        {
            // The base constructor has already run when this line executes, so with indexval 3 the
            // label reads "Add calib:3".
            description = "Add calib:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_add_calib UNHANDLED");

            return false;
        }
    }
}
