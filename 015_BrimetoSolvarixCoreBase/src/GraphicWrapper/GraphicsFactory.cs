/*
 * Picks the wrapper class for a graphic's type id and, given a graphic, creates the wrapper and
 * attaches the element to it. Some ids share a wrapper: the two rectangle pairs, polymix and
 * ltheightwiggle, and text and GRAPHIC3D. The attach step goes through the wrapper's
 * GraphicElement setter, so the element's id must match its concrete class. The circle and
 * dimension wrappers cast in that setter and throw on any other class.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public partial class GraphicsFactory : IGraphicsFactory
    {
        /// <summary>
        /// A new wrapper for the graphic type; types with no wrapper of their own (point, plain
        /// polyline, area) get the base wrapper.
        /// </summary>
        public IGraphicWrapper GetGraphicWrapper(GraphicType id)
        {
            switch (id)
            {
                case GraphicType.GraphArc:
                    return new GraphicArcWrapper();
                case GraphicType.GraphCircle:
                    return new GraphicCircleWrapper();
                case GraphicType.GraphCircle2:
                    return new GraphicCircle2Wrapper();
                case GraphicType.GraphCircle3:
                    return new GraphicCircle3Wrapper();
                case GraphicType.GraphLine:
                    return new GraphicLineWrapper();
                case GraphicType.GraphSymbol:
                    return new GraphicSymbolWrapper();
                case GraphicType.GraphRect2:
                case GraphicType.GFX_RECTANGLE:
                    return new GraphicRectangle2Wrapper();
                case GraphicType.GraphRect3:
                case GraphicType.GFX_SMART_RECTANGLE:
                    return new GraphicRectangle3Wrapper();
                case GraphicType.GraphPolyMix:
                case GraphicType.ltheightwiggle:
                    return new GraphicPolymixWrapper();
                case GraphicType.GFX_POLYOBJECT:
                    return new GraphicPolyObjWrapper();
                case GraphicType.GraphText:
                case GraphicType.GRAPHIC3D:
                    return new GraphicTextWrapper();
                case GraphicType.Distance:
                    return new GraphicDimlenWrapper();
                default:
                    return new BaseGraphicsWrapper();
            }
        }

        /// <summary>
        /// Returns null for a null graphic; otherwise the wrapper is chosen by gfx.id and gets the
        /// element before it is returned.
        /// </summary>
        public IGraphicWrapper GetGraphicWrapper(graphics gfx)
        {
            IGraphicWrapper ret = null;
            if (gfx != null)
            {
                ret = GetGraphicWrapper(gfx.id);
                // The setter fills the wrapper's typed element; until then methods such as
                // generatecurve or completeDimLen have nothing to work on.
                ret.GraphicElement = gfx;
            }

            return ret;
        }
    }
}
