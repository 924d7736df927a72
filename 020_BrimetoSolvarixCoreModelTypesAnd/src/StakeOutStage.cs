namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum StakeOutStage
    {
        /// <summary>
        /// Coarse and fine stages come in pairs: the coarse stage is even and the matching fine
        /// stage is one higher.
        /// </summary>
        none = 0,
        pick = 1,
        point_coarse = 2,
        point_fine = 3,
        line_coarse = 4,
        line_fine = 5,
        verify_coarse = 6,
        verify_fine = 7,
        surfacenav = 8,
        preselected = 9,
        // Read by the engine (015) under these names, which stood under no name here.
        InRANGE = 10,
        OFFSET = 11,
        OUTOFRANGE = 12,
        OUTRANGE = 13,
        PICKTWONODES = 14,
        STAKE_MEASURE = 15,
        WITHINRANGE = 16,
    }
}
