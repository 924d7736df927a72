/*
 * Holds the settings for radio corrections: stream type, channel, radio type and the UseInternal
 * flag. A channel of -1 and none for radio type and stream mark an unset state, which ResetValues
 * restores and RadioParametersValid rejects; the copy constructor and CopyFrom copy all four
 * values.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// Radio correction settings: stream, channel and radio type.
    /// </summary>
    public class GPS_Radio_params
    {
        public GPS_Radio_params()
        {

        }
        /// <summary>
        /// Delegates to CopyFrom so both copy paths transfer the same fields.
        /// </summary>
        public GPS_Radio_params(GPS_Radio_params radioparam)
        {
            CopyFrom(radioparam);
        }
        public GPS_Radio_params(int Channel, streamtype Stream, radiotype RadioType, bool useInternal)
        {
            this.channel = Channel;
            this.stream = Stream;
            this.radioType = RadioType;
            this.UseInternal=useInternal;
        }

        public void CopyFrom(GPS_Radio_params clone)
        {
            this.stream = clone.stream;
            this.channel = clone.channel;
            this.radioType = clone.radioType;
            this.UseInternal = clone.UseInternal;
        }

        /// <summary>
        /// Check if the radio parameters are valid
        /// </summary>
        public bool RadioParametersValid()
        {
            // Any single unset value makes the settings invalid; for example, channel 0 with a
            // radio type and stream set passes, while channel -1 fails.
            if ((radioType == radiotype.none) ||
                (channel < 0) || (stream == streamtype.none))
                return false;
            return true;
        }

        /// <summary>
        /// Reset the local values
        /// </summary>
        public void ResetValues()
        {
            this.radioType = TypesAndEnums.radiotype.none;
            this.UseInternal = false;
            this.channel = -1;
            this.stream = TypesAndEnums.streamtype.none;
        }

        public streamtype stream;
        /// <summary>
        /// -1 means no channel is chosen; valid channels are 0 or higher.
        /// </summary>
        public int channel = -1;
        public radiotype radioType;
        public bool UseInternal;


        /// <summary>
        /// Uses the same null and exact-type rules as the NTRIP version; returns true only when all
        /// four values match.
        /// </summary>
        public bool IsEqual(object obj)
        {
            if (obj == null) return false;

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            GPS_Radio_params compare = (GPS_Radio_params)obj;


            // Stream, channel, radio type and UseInternal are compared.
            if (this.stream != compare.stream)
                return false;
            if (this.radioType != compare.radioType)
                return false;
            if (this.channel != compare.channel)
                return false;
            if (this.UseInternal != compare.UseInternal)
                return false;

            return true;
        }



    }
}
