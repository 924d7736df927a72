/*
 * Turns one stored ResectionObsModel back into a resobstype. Scalar fields are copied one for one,
 * and the nested C, D and Nach values go through the class's overloaded Parse methods.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.ModelTransistion
{
    public static partial class Parser
    {
        /// <summary>
        /// The reverse of the inline conversion in Parse(resnode): one stored resection
        /// observation back to a resobstype.
        /// </summary>
        private static resobstype ParseResectionObs(ResectionObsModel model)
        {
            // The target names differ only in casing and underscores; for example, model.HzAng
            // lands in Hz_Ang and model.VAng in V_Ang. A field added to one side must be added
            // here by hand, or it is silently left at its default.
            return new resobstype
            {
                c = Parse(model.C),
                d = Parse(model.D),
                dignore = model.DIgnore,
                Dist = model.Dist,
                dxystatus = model.DxyStatus,
                dzstatus = model.DzStatus,
                fboffset = model.FbOffset,
                Hz_Ang = model.HzAng,
                Hz_Frozen = model.HzFrozen,
                Level_Frozen = model.LevelFrozen,
                lroffset = model.LrOffset,
                mainindex = model.MainIndex,
                nach = Parse(model.Nach),
                obsextra_index = model.ObsExtraIndex,
                Staffht = model.Staffht,
                target_number = model.TargetNumber,
                V_Ang = model.VAng,
                valid = model.Valid
            };
        }
    }
}
