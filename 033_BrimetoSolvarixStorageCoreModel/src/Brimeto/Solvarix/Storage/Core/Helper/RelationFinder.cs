/*
 * Converts RelationshipType values to their multiplicity strings, such as "0..n", and back, using
 * one table for both directions.
 */
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Helper
{
    /// <summary>
    /// To search for the type from the Relationship Types
    /// </summary>
    public static class RelationFinder
    {
        /// <summary>
        /// The table is built anew on each access, and both lookups rely on it being one-to-one.
        /// </summary>
        private static Dictionary<RelationshipType, string> RelationTypes
            => new Dictionary<RelationshipType, string>()
            {
                {RelationshipType._0__1,"0..1" },
                {RelationshipType._0__n, "0..n"},
                {RelationshipType._1__1,"1..1" },
                {RelationshipType._1__n, "1..n"}
            };

        /// <summary>
        /// To get the string for the given relationship type.
        /// </summary>
        public static string GetRelationString(RelationshipType relationType)
        {
            // An enum value without an entry throws KeyNotFoundException.
            return RelationTypes[relationType];
        }

        /// <summary>
        /// To get the relationship type for the given string, such as "0..n".
        /// </summary>
        public static RelationshipType GetRelationshipType(string relationString)
        {
            // Scans the entries for an exact, case-sensitive match; an unknown string yields the
            // default pair, whose Key is the enum's zero value rather than an error.
            return RelationTypes.FirstOrDefault(x => x.Value == relationString).Key;
        }
    }
}
