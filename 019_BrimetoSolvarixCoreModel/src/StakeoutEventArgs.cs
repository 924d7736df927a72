/*
 * Carries one stakeout guidance update: a mode, a GNSS flag, and one group of values chosen by the
 * constructor used. The in/out with left/right form, the east/north/up form, the distance with
 * azimuth form and the chain/offset form each fill their own fields. Any field a constructor does
 * not touch keeps its default of zero or false, so a reader must know which form produced the
 * instance.
 */
using System;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    public class StakeoutEventArgs : EventArgs
    {
        public StakeOutEventMode eventMode;

        public bool chainOffValid;
        public bool isGNSS;
        public bool go_East;
        public bool go_North;
        public bool go_Up;

        public bool go_Out;
        public double offsetX;
        public double offsetY;
        public double offsetZ;
        public double hzDiff;
        public double angleDiff;

        public double in_Out;
        public double left_Right;
        public double distance;
        public int azimut;

        /// <summary>
        /// Mode-only form: every direction flag, offset, distance and azimuth stays false or zero.
        /// </summary>
        public StakeoutEventArgs(StakeOutEventMode emode, bool isgnss)
        {
            isGNSS = isgnss;
            eventMode = emode;
        }

        public StakeoutEventArgs(StakeOutEventMode emode, double inOut, bool goOut, double leftRight, bool goUp, double zz, bool isgnss)
        {
            isGNSS = isgnss;
            eventMode = emode;
            go_Out = goOut;
            in_Out = inOut;
            go_Up = goUp;
            left_Right = leftRight;
            // The height difference is stored as passed, sign included, next to the go_Up flag;
            // the chain/offset form stores its absolute value instead.
            offsetZ = zz;
        }

        public StakeoutEventArgs(StakeOutEventMode emode, bool goEast, double xx, bool goNorth, double yy, bool goUp, double zz,
            bool isgnss)
        {
            isGNSS = isgnss;
            eventMode = emode;
            go_East = goEast;
            go_North = goNorth;
            go_Up = goUp;

            offsetX = xx;
            offsetY = yy;
            offsetZ = zz;
        }

        /// <summary>
        /// The offsets are copied only when the chain offset is valid; otherwise they stay at zero.
        /// The direction flags are set in either case.
        /// </summary>
        /// <summary>
        /// Distance and bearing to the target with the height difference; the flag gives the
        /// height direction.
        /// </summary>
        public StakeoutEventArgs(StakeOutEventMode emode, double dist, int azi, bool goUp, double zz, bool isgnss)
        {
            isGNSS = isgnss;
            eventMode = emode;
            distance = dist;
            azimut = azi;
            go_Up = goUp;
            offsetZ = zz;
        }

        public StakeoutEventArgs(StakeOutEventMode emode, chainoffset choff, bool isgnss)
        {
            isGNSS = isgnss;
            eventMode = emode;
            chainOffValid = choff.isvalid;

            if (chainOffValid)
            {
                offsetX = choff.chain;
                offsetY = choff.offset;
                // Only the vertical offset is made absolute, with its sign carried by go_Up below;
                // chain and offset keep their signs.
                offsetZ = Math.Abs(choff.vertoffset);
            }

            // Flags come from the raw values even when the offset is invalid. Example: chain -2.5,
            // offset 1.2, vertoffset -0.3 gives go_East true, go_North false and go_Up false, and
            // when valid offsetZ becomes 0.3.
            go_North = choff.offset < 0.0;
            go_Up = choff.vertoffset > 0.0;
            go_East = choff.chain < 0.0;
        }
    }
}
