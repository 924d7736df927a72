/*
 * Abstract base for construction records: every subclass shares the first node index and a
 * ConstructType tag, both plain get/set values. Nothing ties the tag to the concrete subclass, so
 * callers must keep the two consistent.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Construction
{
    public abstract class BaseConstructionModel
    {
        private int nodeIndex1;

        private ConstructType constructionType;

        public int NodeIndex1
        {
            get
            {
                return this.nodeIndex1;
            }
            set
            {
                this.nodeIndex1 = value;
            }
        }

        public ConstructType ConstructionType
        {
            get
            {
                return this.constructionType;
            }
            set
            {
                this.constructionType = value;
            }
        }
    }
}
