/*
 * A named point drawing built from a list of StylePointDrawElementModel items.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    /// <summary>
    /// StylePointDrawModel
    /// </summary>
    public class StylePointDrawModel
    {
        private string name;
        
        /// <summary>
        /// Name property
        /// </summary>
        public string Name { get => this.name; set => this.name = value; }

        /// <summary>
        /// Starts as an empty list, so elements can be added to a new instance at once. The setter
        /// still accepts null.
        /// </summary>
        private List<StylePointDrawElementModel> stylePointDrawElementModelList = new List<StylePointDrawElementModel>();

        /// <summary>
        /// StylePointDrawElementModelList
        /// </summary>
        public List<StylePointDrawElementModel> PointStyleDrawElementModelList { get => this.stylePointDrawElementModelList; set => this.stylePointDrawElementModelList = value; }
    }
}
