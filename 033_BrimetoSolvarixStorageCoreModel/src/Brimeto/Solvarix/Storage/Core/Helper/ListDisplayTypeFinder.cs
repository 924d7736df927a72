/*
 * Maps each ListExtDisplayValueType to the fixed display string used for it.
 */
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Helper
{
    /// <summary>
    /// To search for the type from the List.
    /// </summary>
    public static class ListDisplayTypeFinder
    {
        /// <summary>
        /// The expression-bodied property builds a new dictionary on every access.
        /// </summary>
        private static Dictionary<ListExtDisplayValueType, string> ListDisplayTypes
            => new Dictionary<ListExtDisplayValueType, string>()
            {
                {ListExtDisplayValueType.Description,"Value" },
                {ListExtDisplayValueType.KeyDescription, "KeyAndValue"},
                {ListExtDisplayValueType.Key, "Key"}
            };

        /// <summary>
        /// To get the string for the given display type.
        /// </summary>
        public static string GetListExtDisplayString(ListExtDisplayValueType displayType)
        {
            // A value without an entry throws KeyNotFoundException.
            return ListDisplayTypes[displayType];
        }
    }
}
