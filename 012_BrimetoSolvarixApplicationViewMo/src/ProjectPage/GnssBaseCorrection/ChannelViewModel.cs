/*
 * Holds a channel number and optional frequency text, builds a display label from them, and treats
 * two instances as equal when their channel numbers match.
 */
namespace Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection
{
    public class ChannelViewModel
    {
        public ChannelViewModel(int channelNumber, string frequency)
        {
            ChannelNumber = channelNumber;
            Frequency = frequency;
        }

        /// <summary>
        /// A null or empty Frequency gives only the number, for example "5"; otherwise the result
        /// is "5 + " followed by the frequency text.
        /// </summary>
        public string ChannelAndFrequency
        {
            get
            {
                if (string.IsNullOrEmpty(Frequency))
                {
                    return $"{ChannelNumber}";
                }

                return $"{ChannelNumber}" + " + " + Frequency;
            }
        }

        public int ChannelNumber { get => _channelNumber; set => _channelNumber = value; }

        public string Frequency { get => _frequency; set => _frequency = value; }

        /// <summary>
        /// Formatting the object as a string yields the combined label.
        /// </summary>
        public override string ToString()
        {
            return ChannelAndFrequency;
        }

        /// <summary>
        /// Frequency is ignored here, so channel 5 with different frequencies compares equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ChannelViewModel;
            if (other == null)
            {
                return false;
            }

            return ChannelNumber == other.ChannelNumber;
        }

        private int _channelNumber = -1;
        private string _frequency = string.Empty;
    }
}
