/*
 * Polygon object record, tagged GFX_POLYOBJECT, that bundles a PolyRecModel specification with one
 * poly element record and a list of them. The class creates none of the three references, so each
 * starts null until a caller assigns it.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class FlowLineGraphicModel : BaseGraphicModel
    {
        #region Fields
        private PolyRecModel fSpecification;
        private PolyElementRecModel fPolyElementRec;
        /// <summary>
        /// Kept separately from PolyElementRec, and the class does not tie that single element to
        /// any entry of this list.
        /// </summary>
        private List<PolyElementRecModel> fPolyElementRecList;
        #endregion

        #region Properties

        public PolyRecModel Specification
        {
            get
            {
                return fSpecification;
            }
            set
            {
                fSpecification = value;
            }
        }

        public PolyElementRecModel PolyElementRec
        {
            get
            {
                return fPolyElementRec;
            }
            set
            {
                fPolyElementRec = value;
            }
        }

        public List<PolyElementRecModel> PolyElementRecList
        {
            get
            {
                return fPolyElementRecList;
            }
            set
            {
                fPolyElementRecList = value;
            }
        }
        #endregion

        #region Ctor

        public FlowLineGraphicModel()
        {
            Id = GraphicType.GFX_POLYOBJECT;
        }

        #endregion
    }
}
