/*
 * Records a replace-calib step in a replay log under its index. Replaying it leaves the model as
 * it was: it writes a diagnostic only if Constants.ReplayDiag is set, and returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //62
    public class recorder_replace_calib : recorderitem
    {
        public recorder_replace_calib(object theData, int indexVal)
            : base(recorderitemtype.calib_replace, theData, indexVal)
        {
            // The base constructor has already run here, so an indexval of 2 gives "Replace
            // calib:2".
            description = "Replace calib:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_replace_calib UNHANDLED");

            return false;
        }
    }
}
