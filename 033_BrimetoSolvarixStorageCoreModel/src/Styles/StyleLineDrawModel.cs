/*
 * Groups a Name with an ordered list of StyleLineDrawActionModel steps that together make up one
 * line drawing.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    public class StyleLineDrawModel
    {
        private string NameField;
        /// <summary>
        /// Null on construction, so callers must assign a list before adding steps or iterating
        /// over it.
        /// </summary>
        private List<StyleLineDrawActionModel> StyleLineDrawActionModelListField;

        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                this.NameField = value;
            }
        }

        public List<StyleLineDrawActionModel> StyleLineDrawActionModelList
        {
            get
            {
                return this.StyleLineDrawActionModelListField;
            }
            set
            {
                this.StyleLineDrawActionModelListField = value;
            }
        }
    }
}
