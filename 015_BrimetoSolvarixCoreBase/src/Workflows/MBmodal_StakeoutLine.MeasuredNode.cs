using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public partial class MBmodal_StakeoutLine
    {
        /// <summary>
        /// The second reference point of the line; set like P1 (a point on top of P1 clears it).
        /// </summary>
        private coord P2
        {
            get
            {
                return this.p2;
            }
            set
            {
                this.p2 = value;
                if (this.ReferencePointsCoincide()) this.p2 = coord.Invalid;
                this.Intface.Send_LatchButton_Event(M_buttonbarfunc.STAKEOUT_LINE_NODE2, this.P2.IsValid());
                this.pendingSnapFunction = null;
                this.UpdateButtons();
                this.RecalculateStakeoutLine();
            }
        }

        /// <summary>
        /// Stores a point measured on the line once the user accepts it (as the navigate-line
        /// modal does): a copy of the GNSS node with the sensor settings, then logged for coding.
        /// </summary>
        public void AddMeasuredNode(gpsnode node, bool averaged)
        {
            var modifiedNode = new gpsnode(node);
            var calculatedLevel = Intface.SensorGetValue();
            Intface.Send_ESDisableCode_Event();
            var globalNodeId = Store.AddGPSnode(modifiedNode.grec.newc, modifiedNode, gnssDriverModel.Sensor_Use, gnssDriverModel.Sensor_Add, gnssDriverModel.Sensor_UseRef, gnssDriverModel.Sensor_RefLevel, calculatedLevel, false);
            Intface.StoreAndFeatureLogNode(globalNodeId, averaged);
            Intface.SendGeneralSignal(this, GeneralSignal.showcaptureanimation);
        }
    }
}
