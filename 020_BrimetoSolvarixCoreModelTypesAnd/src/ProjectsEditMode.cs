namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum ProjectsEditMode
    {
        /// <summary>
        /// both (3) equals local | cloud (1 | 2) as bits.
        /// </summary>
        none = 0,
        local = 1, // This device/canonicalID
        cloud = 2, // This device/canonicalID
        both = 3, // This device/canonicalID
        single = 4,
    }
}
