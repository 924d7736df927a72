/*
 * Holds three double parameters for a total-station device, each defaulting to 0 with no
 * validation; DeviceInfo exposes one instance through TS, but its diagnostics output prints none
 * of them.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public class TSInfo
    {

        private double nGr;
        public double NGr
        {
            get { return nGr; }
            set { nGr = value; }
        }

        private double refractiveIndex;
        public double RefractiveIndex
        {
            get { return refractiveIndex; }
            set { refractiveIndex = value; }
        }

        private double carrierWavelength;
        public double CarrierWavelength
        {
            get { return carrierWavelength; }
            set { carrierWavelength = value; }
        }

    }
}
