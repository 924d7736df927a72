/*
 * Concrete projection model that adds only a preselected projection string, which starts null and
 * is stored without checks.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Projection
{
    public class SolvarixProjectionPropertyModel : ProjectionPropertyModel
    {
        private string preselectedProjection;

        /// <summary>
        /// PreselectedProjection
        /// </summary>
        public string PreselectedProjection { get => preselectedProjection; set => preselectedProjection = value; }
    }
}
