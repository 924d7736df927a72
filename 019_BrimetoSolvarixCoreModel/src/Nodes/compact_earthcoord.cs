using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Nodes
{
    public partial class compact_earthcoord
    {
        /// Takes the values of e, the altitude narrowed to float as in the constructor
        public void CopyFrom(earthcoord e)
        {
            lat = e.lat;
            lon = e.lon;
            alt = (float)e.alt;
        }
    }
}
