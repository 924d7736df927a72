using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Block
{
    /// <summary>
    /// The block holding the list of section views.
    /// </summary>
    public class SectionViewListBlockModel : BaseBlockModel
    {
        public List<SectionViewBlockModel> SectionViewBlocks { get; set; }
    }
}
