using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Stores information about a symbol such as its bounding box, its name and
    /// all other information required by the Solvarix Figure, such as the symbol 
    /// height, width and rotation, where it should be applied, etc. 
    /// </summary>
    public class compact_symbolrec
    {
        /// <summary>
        /// Drawing mode to use for the symbol.
        /// </summary>
        public byte pointmode;

        /// <summary>
        /// Name of the symbol to display. 
        /// </summary>
        public string name;

        /// <summary>
        /// The height of the symbol to use when drawing
        /// </summary>
        public float ht;

        /// <summary>
        /// The width of the symbol to use when drawing
        /// </summary>
        public float wd;

        /// <summary>
        /// The amount of rotation of the symbol to apply
        /// when rendering.
        /// </summary>
        public float rot;

        /// <summary>
        /// You can't access this from outside the class.
        /// </summary>
        byte groupindex;

        /// <summary>
        /// You can't access this from outside the class.
        /// </summary>
        List<compact_coord> boundcoords;
    }
}
