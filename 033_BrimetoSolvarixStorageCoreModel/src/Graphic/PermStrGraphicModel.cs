/*
 * Permanent-string graphic record that adds a text specification to the base fields and is tagged
 * GraphPermStn by its constructor.
 */
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class PermStrGraphicModel : BaseGraphicModel
    {
        #region Fields

        /// <summary>
        /// Starts null because no default text specification is created, so readers must check for
        /// null before using it.
        /// </summary>
        private TextSpecification fTextSpecification;

        #endregion

        #region Properties

        public TextSpecification TextSpecification
        {
            get
            {
                return fTextSpecification;
            }
            set
            {
                fTextSpecification = value;
            }
        }

        #endregion

        #region Ctor

        public PermStrGraphicModel()
        {
            Id = GraphicType.GraphPermStn;
        }

        #endregion
    }
}
