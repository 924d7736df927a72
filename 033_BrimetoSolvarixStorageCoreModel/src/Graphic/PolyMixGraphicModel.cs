/*
 * Poly-mix graphic record that holds a list of PolyMixElementModel segments on top of the base
 * fields and is tagged GraphPolyMix by its constructor.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class PolyMixGraphicModel : BaseGraphicModel
    {
        #region Fields

        /// <summary>
        /// Starts null rather than empty, so code that enumerates the elements of a new record must
        /// check for null first.
        /// </summary>
        private List<PolyMixElementModel> fpolyMixElementList;

        #endregion

        #region Properties

        public List<PolyMixElementModel> PolyMixElementList
        {
            get
            {
                return fpolyMixElementList;
            }
            set
            {
                fpolyMixElementList = value;
            }
        }

        #endregion

        #region Ctor

        public PolyMixGraphicModel()
        {
            Id = GraphicType.GraphPolyMix;
        }

        #endregion
    }
}
