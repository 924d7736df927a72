/*
 * Holds receiver and antenna details for a GNSS device as plain get/set properties with no
 * validation. DeviceInfo owns one instance through its getter-only GNSS property and prints
 * AntennaID, AntennaType and AntennaName in its GNSS diagnostics output.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSInfo
    {
        private ushort channel;
        public ushort Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        private ushort frequencies;
        public ushort Frequencies
        {
            get { return frequencies; }
            set { frequencies = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so a diagnostics line shows a blank value
        /// until a caller sets it.
        /// </summary>
        private string antennaName = "";
        public string AntennaName
        {
            get { return antennaName; }
            set { antennaName = value; }
        }

        private ushort antennaType;
        public ushort AntennaType
        {
            get { return antennaType; }
            set { antennaType = value; }
        }

        private string antennaID = "";
        public string AntennaID
        {
            get { return antennaID; }
            set { antennaID = value; }
        }

        /// <summary>
        /// Stored as a raw double; no unit or range check is applied here.
        /// </summary>
        private double bottomOfAntennaMount;
        public double BottomOfAntennaMount
        {
            get { return bottomOfAntennaMount; }
            set { bottomOfAntennaMount = value; }
        }
    }
}
