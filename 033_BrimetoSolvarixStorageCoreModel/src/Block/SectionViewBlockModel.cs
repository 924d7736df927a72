using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Block
{
    /// <summary>
    /// One section view: its name, the two coordinates of the section line, its values and the
    /// indices of its nodes.
    /// </summary>
    public class SectionViewBlockModel : BaseBlockModel
    {
        public string Name { get; set; }

        public CoordinateModel Coordinate1 { get; set; }

        public CoordinateModel Coordinate2 { get; set; }

        public double Bl { get; set; }

        public double Vm { get; set; }

        public double St { get; set; }

        public List<int> ANodes { get; set; }
    }
}
