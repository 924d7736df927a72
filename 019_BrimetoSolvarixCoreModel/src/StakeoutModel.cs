/*
 * Stakeout options held as public fields with their defaults: confirmation and zero-elevation
 * flags, a threshold with its index, horizontal and vertical limits for stakeout and for verify,
 * and display switches.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public class StakeoutModel
    {
        public bool stakeoutneedsupdate = false;

        public bool stakeout_confirm = true;
        public bool stakeout_ignorezeroelev = true;
        public int stakeout_threshold_index = 10;
        public double stakeout_threshold = 1.0;

        public double stakeout_Hlimit = 0.04;
        public double stakeout_Vlimit = 0.04;
        public double verify_Hlimit = 0.03;
        public double verify_Vlimit = 0.03;

        public bool stakeout_showFineCircles = false;

        public bool stakeout_dynamic_threshold = true;

    }
}
