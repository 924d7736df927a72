namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum PosAcceptability
    {
        /// <summary>
        /// Values 6 to 9 are unused. goodPos is 10, so ordering comparisons treat it as above every
        /// fault.
        /// </summary>
        tooOld = 0, // before today, need more observations
        unacceptable = 1, //outside spec, smoothed but high CoT in messages
        rmsOverSpec = 2, //excess rms
        tiltOverSpec = 3, //too tilted
        allOverSpec = 4, //tilt and rms
        notCorrected = 5, //not corrected either ms or RTK for a position
        goodPos = 10
        //good
    }
}
