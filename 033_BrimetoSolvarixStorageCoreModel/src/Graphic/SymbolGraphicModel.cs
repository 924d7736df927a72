/*
 * Symbol graphic record that adds a point mode, a macro rectangle and a list of anchor coordinates
 * to the base fields, and is tagged GraphSymbol by its constructor.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class SymbolGraphicModel : BaseGraphicModel
    {
        #region Fields

        private int fPointMode;
        /// <summary>
        /// The rectangle and the anchor list are created by field initializers, which run before
        /// the constructor body, so a new symbol starts with a fresh rectangle and an empty anchor
        /// list rather than nulls.
        /// </summary>
        private MacroRectangleModel fMacroRectangle = new MacroRectangleModel();
        private List<CoordinateModel> fAnchors = new List<CoordinateModel>();

        #endregion

        #region Ctor

        public SymbolGraphicModel()
        {
            Id = GraphicType.GraphSymbol;
        }
        #endregion

        #region Properties

        public int PointMode
        {
            get
            {
                return fPointMode;
            }
            set
            {
                fPointMode = value;
            }
        }

        public MacroRectangleModel MacroRectangle
        {
            get
            {
                return fMacroRectangle;
            }
            set
            {
                fMacroRectangle = value;
            }
        }

        public List<CoordinateModel> Anchors
        {
            get
            {
                return fAnchors;
            }
            set
            {
                fAnchors = value;
            }
        }
        #endregion
    }
}
