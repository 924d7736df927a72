/*
 * Abstract base that adds a ProjectionReductionType to BasePropertyModel for the concrete
 * projection models. It cannot be created on its own.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Projection
{
    public abstract class ProjectionPropertyModel : BasePropertyModel
    {
        /// <summary>
        /// Starts at the enum's default value until it is set.
        /// </summary>
        private ProjectionReductionType projectionReductionType;
        
        /// <summary>
        /// ProjectionReductionType
        /// </summary>
        public ProjectionReductionType ProjectionReductionType { get => this.projectionReductionType; set => this.projectionReductionType = value; }
    }
}
