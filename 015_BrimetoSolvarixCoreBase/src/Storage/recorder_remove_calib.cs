/*
 * Records a remove-calib step in a replay log under its index. Replaying it alters nothing: it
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
    //61
    public class recorder_remove_calib : recorderitem
    {
        public recorder_remove_calib(object theData, int indexVal)
            : base(recorderitemtype.calib_remove, theData, indexVal)
        {
            // This runs after the base constructor, so with indexval 3 the label reads "Remove
            // calib:3".
            description = "Remove calib:" + indexval.ToString();
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag) tempdiag("**recorder_remove_calib UNHANDLED");

            return false;
        }
    }
}
