/*
 * Carries the outcome of a stakeout check for either a GNSS point or a total-station point.
 * Constructors taking horizontal and vertical errors report a measurement, while those taking an
 * accept flag report a decision with a verify mode. The total-station constructors clear IsGps and
 * also carry a coordinate; the GNSS ones leave IsGps true. Fields a constructor skips keep their
 * initializer or default values.
 */
using System;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public class StakeoutAcceptEventArgs : EventArgs
    {
        public double h_err;
        public double v_err;
        public bool h_ok;
        public bool v_ok;
        public gpsnode node;

        public totstnnode tsnode;
        public coord tsnodecoord;

        public string unitsuffix = "m";
        public bool usevert = true;

        public bool accept;
        public stakeoutoptype OpType;

        public VerifyAcceptMode veracceptmode = VerifyAcceptMode.autocheck;

        public bool wasaveraged;

        public bool IsGps = true;
        
        /// <summary>
        /// Gives node, tsnode and tsnodecoord fresh empty objects so none is null; every other
        /// field keeps its default.
        /// </summary>
        public StakeoutAcceptEventArgs() 
        {
            node = new gpsnode();
            tsnode = new totstnnode();
            tsnodecoord = new coord(0, 0, 0);
        }
        public StakeoutAcceptEventArgs(double H_error, bool H_ok, double V_error, bool V_ok, string Unitsuffix, bool UseVert,
                            gpsnode Node, stakeoutoptype optype, bool averaged)
        {
            h_err = H_error;
            v_err = V_error;
            h_ok = H_ok;
            v_ok = V_ok;
            // Stores an object built by the gpsnode copy constructor rather than the caller's
            // reference; accept stays false and veracceptmode stays autocheck.
            node = new gpsnode(Node);
            unitsuffix = Unitsuffix;
            usevert = UseVert;
            OpType = optype;
            wasaveraged = averaged;
        }

        public StakeoutAcceptEventArgs(bool Accept, gpsnode Node, stakeoutoptype optype, VerifyAcceptMode acceptmode)
        {
            // Decision form: the error values and ok flags stay zero and false, and unitsuffix and
            // usevert keep their defaults of m and true.
            accept = Accept;
            node = new gpsnode(Node);
            OpType = optype;
            veracceptmode = acceptmode;
        }

        public StakeoutAcceptEventArgs(double H_error, bool H_ok, double V_error, bool V_ok, string Unitsuffix, bool UseVert,
                            totstnnode Node, coord NodeCoord, stakeoutoptype optype)
        {
            h_err = H_error;
            v_err = V_error;
            h_ok = H_ok;
            v_ok = V_ok;
            tsnode = new totstnnode(Node);
            tsnodecoord.copyfrom(NodeCoord);
            unitsuffix = Unitsuffix;
            usevert = UseVert;
            OpType = optype;
            IsGps = false; ;
        }

        public StakeoutAcceptEventArgs(bool Accept, totstnnode Node, coord NodeCoord, stakeoutoptype optype, Brimeto.Solvarix.Storage.Core.Types.VerifyAcceptMode acceptmode)
        {
            accept = Accept;
            tsnode = new totstnnode(Node);
            tsnodecoord.copyfrom(NodeCoord);
            OpType = optype;
            IsGps = false;
            veracceptmode = acceptmode;
        }
    }
}
