namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum TopButtonMode
    {
        /// <summary>
        /// Each modal value is the plain value plus 2: zoom 1 becomes 3 and code 2 becomes 4.
        /// </summary>
        none = 0,

        zoom = 1,
        code = 2,

        zoommodal = 3,
        codemodal = 4,

        stakeGPS = 5,
        stakeTS = 6,

        nodeSelect = 7,
        // Read by the app (010) under these names, which stood under no name here.
        STAKEOUTPLAN = 16,
        oHidden = 17,
        MapStakeout_Reset = 18,
        MapStakeout_Setup = 19,
        StakeoutGPSSnapProButtonMode = 20,
        StakeoutTotalStationButtonMode = 21,
    }
}
