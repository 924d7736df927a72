using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Block
{
    /// <summary>
    /// The block holding the set of DTMs and the box around all of them.
    /// </summary>
    public class NewDtmSetBlockModel : BaseBlockModel
    {
        public RectangleBoxModel Limits { get; set; }

        public List<NewDtmBlockModel> NewDtmsList { get; set; }
    }
}
