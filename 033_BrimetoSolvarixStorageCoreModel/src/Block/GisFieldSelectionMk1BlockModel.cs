using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Block
{
    /// <summary>
    /// The block holding the GIS column chosen and the names selected in it.
    /// </summary>
    public class GisFieldSelectionMk1BlockModel : BaseBlockModel
    {
        public string ColumnName { get; set; }

        public List<string> Selected { get; set; }
    }
}
