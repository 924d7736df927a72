namespace Brimeto.Solvarix.Storage.Core.Model.Block
{
    /// <summary>
    /// One DTM triangle as the indices of its three vertices.
    /// </summary>
    public class VertexPointerModel
    {
        public int Vv1 { get; set; }

        public int Vv2 { get; set; }

        public int Vv3 { get; set; }
    }
}
