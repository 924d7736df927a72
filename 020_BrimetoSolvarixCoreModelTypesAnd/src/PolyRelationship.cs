namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum PolyRelationship
    {
        /// <summary>
        /// Relationship of polygon A to polygon B. Swapping A and B swaps values 1 with 2 and 6
        /// with 7.
        /// </summary>
        UNCONNECTED = 0, //2 areas don't intersect

        A_CONTAINS_B = 1,
        //A contains B  
        B_CONTAINS_A = 2,
        //B contains A
        OVERLAPPING = 3, //2 areas overlap but no coincident points

        ADJOINING = 4, //2 areas share a point/line   

        COINCIDENT = 5, //2 areas are identical                

        A_CONTAINSANDADJOINS_B = 6,
        //A encloses B and some coincident points
        B_CONTAINSANDADJOINS_A = 7,
        // B encloses A and some coincident points
        Invalid = 8
        // edges cross, or no relationship could be found
    }
}
