/*
 * Holds one resection observation as plain settable properties with no logic. Unset values read as
 * zero or false, and the three CoordinateModel references read as null.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class ResectionObsModel
    {
        public int TargetNumber { get; set; }
        public bool HzFrozen { get; set; }
        public bool LevelFrozen { get; set; }
        public double HzAng { get; set; }
        public double VAng { get; set; }
        public double Dist { get; set; }
        public double Staffht { get; set; }
        public double LrOffset { get; set; }
        public double FbOffset { get; set; }
        public bool Valid { get; set; }
        public int Flags { get; set; }
        public int ObsExtraIndex { get; set; }
        /// <summary>
        /// C, D and Nach are never created here, so callers must null-check them before reading
        /// coordinates.
        /// </summary>
        public CoordinateModel C { get; set; }
        public CoordinateModel D { get; set; }
        public CoordinateModel Nach { get; set; }
        public bool DxyStatus { get; set; }
        public bool DIgnore { get; set; }
        public bool DzStatus { get; set; }
        public int MainIndex { get; set; }
    }
}
