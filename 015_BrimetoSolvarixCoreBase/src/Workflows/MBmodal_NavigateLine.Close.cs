namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public partial class MBmodal_NavigateLine
    {
        /// <summary>
        /// Leaves the navigate-line modal and gives the main buttons back.
        /// </summary>
        private void _Close()
        {
            Close(true);
        }
    }
}
