/*
 * Declares the option enumerations for aggregation, value coercion, coordinates, filter
 * conditions, sort order and tile size, and each member has an explicit integer value.
 */
namespace FenraLor.Features.API
{
    public enum AggregationOperator
    {
        /// <summary>
        /// The values are explicit and skip 3 and 4, so any code that converts these members to or
        /// from integers must use the listed numbers, not the member positions.
        /// </summary>
        Max = 1,
        Min = 2,
        GeoBounds = 5,
        Count = 6,
        Distinct = 7,
    }

    public enum CoerceType
    {
        Text = 1,
        Number = 2,
        DateTime = 3,
    }

    public enum CoordinateType
    {
        Original = 0,
        Local = 1,
        Global = 2,
    }

    public enum FilterConditionOperator
    {
        EQ = 0,
        LT = 1,
        GT = 2,
        LTEQ = 3,
        GTEQ = 4,
        NE = 5,
        LIKE = 6,
        OVERLAPS = 7,
        CONTAINED_IN = 8,
        EXISTS = 9,
        NOTEXISTS = 10,
        IN = 11,
        NOTIN = 12,
        NOTCONTAINED_IN = 13,
        NOTLIKE = 14,
    }

    public enum SortOrder
    {
        Ascending = 1,
        Descending = 2,
    }

    public enum TileSize
    {
        Standard256 = 0,
        Large512 = 1,
    }
}
