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
        goodPos = 10,
        //good
        // Read by the engine (015) under these names: those of the driver's grades it words (RMS, tilt,
        // both over spec; a good position is accepted) are the same values.
        BAD_pos_request = unacceptable,
        Both_POS_REQUEST = allOverSpec,
        Occupation_POS_REQUEST = rmsOverSpec,
        Out_of_bounds = 14,
        POS_UNKNOWN = 0,
        Radial_POS_REQUEST_accepted = goodPos,
        height_request = tiltOverSpec,
        // Read by the receiver driver (018) under these names, which stand under no name here.
        WEAK_3D = 18,
        ggreen = 19,
        InTolerance_opportunity = 20,
        ggreen_opportunity = 21,
        // Read by the app (010) under these names, which stood under no name here.
        Best = 40,
        Acceptable = 41,
        Poor = 42,
        SensorNotRunning = 43,
    }
}
