namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum StakeOutEventMode
    {
        /// <summary>
        /// Start events occupy 1 to 3, and the coarse/fine navigation events occupy 4 to 8.
        /// </summary>
        none = 0,
        startPointMode = 1,

        startLineMode = 2,
        startSurfaceNav = 3,

        toPointCoarse = 4,
        toPointFine = 5,

        toLineCoarse = 6,
        toLineFine = 7,
        SurfaceNav =8,
        // Read by the engine (015) under these names, which stood under no name here.
        DTM_DIFFERENCE = 9,
        HODIFF_OUTRANGE = 10,
        NEXT_POINT = 11,
        OFFSET = 12,
        OFFSET_FROM_LINE = 13,
        REFRESH_OF_THE_GRAPH = 14,
    }
}
