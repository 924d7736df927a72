/*
 * Converts in both directions between the Model classes (graphics, nodes, coordinates and their
 * nested records) and the lowercase types such as graphics, basenode and coord. Every method here
 * is a Parse overload, so the compiler picks a converter from the argument's static type, and the
 * casts at call sites decide which overload runs. For graphics and nodes, a public dispatcher
 * chooses a subtype converter. That converter first runs a generic copier for the fields every
 * subtype shares, then adds its own fields and calls small overloads for nested records. The
 * verify node converters reuse the GNSS and total-station converters by handing them a pre-built
 * object of the derived type to fill.
 */
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Calibration;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Model.Verify;
using Brimeto.Solvarix.Storage.Core.Types;
using GraphicType = Brimeto.Solvarix.Storage.Core.Types.GraphicType;

namespace Brimeto.Solvarix.ModelTransistion
{
    public static partial class Parser
    {
        #region graphics

        /// <summary>
        /// Dispatches on the runtime type of the model and returns the matching lowercase graphic,
        /// typed as the graphics base. Each case casts to a concrete model class, so the call
        /// inside it binds to that class's private overload. A null argument matches no type
        /// pattern and falls through to the default. Both null and any model class not listed here
        /// come back as null, so callers must be ready for a null result.
        /// </summary>
        public static graphics Parse(BaseGraphicModel baseGraphicModel)
        {
            switch (baseGraphicModel)
            {
                case Rect2GraphicModel rect2GraphicModel:
                    return Parse(rect2GraphicModel);
                case Rect3GraphicModel rect3GraphicModel:
                    return Parse(rect3GraphicModel);
                case PolyMixGraphicModel polyMixGraphicModel:
                    return Parse(polyMixGraphicModel);
                case Arc3GraphicModel arc3GraphicModel:
                    return Parse(arc3GraphicModel);
                case CircleGraphicModel circleGraphicModel:
                    return Parse(circleGraphicModel);
                case Circle2GraphicModel circle2GraphicModel:
                    return Parse(circle2GraphicModel);
                case Circle3GraphicModel circle3GraphicModel:
                    return Parse(circle3GraphicModel);
                case FlowLineGraphicModel flowLineGraphicModel:
                    return Parse(flowLineGraphicModel);
                case LineGraphicModel lineGraphicModel:
                    return Parse(lineGraphicModel);
                case PermStrGraphicModel permStrGraphicModel:
                    return Parse(permStrGraphicModel);
                case PointGraphicModel pointGraphicModel:
                    return Parse(pointGraphicModel);
                case PolyLineGraphicModel polyLineGraphicModel:
                    return Parse(polyLineGraphicModel);
                case SymbolGraphicModel symbolGraphicModel:
                    return Parse(symbolGraphicModel);
                case TextGraphicModel textGraphicModel:
                    return Parse(textGraphicModel);
                case DimLenGraphicModel dimLenGraphicModel:
                    return Parse(dimLenGraphicModel);
                // Reached for null input and for any BaseGraphicModel subclass without a case
                // above; no exception is raised.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Starts from the shared base fields copied by Parse&lt;dimlen&gt;, then adds the
        /// dimension-specific measured length, sdconst and offset.
        /// </summary>
        private static dimlen Parse(DimLenGraphicModel dimLenGraphicModel)
        {
            // The generic copier always runs first, so the subtype fields set afterwards are
            // layered on an object that already carries the bound, id, layer and style indices,
            // status, nodes and guid.
            var graphic = Parse<dimlen>(dimLenGraphicModel);
            graphic.measuredlength = dimLenGraphicModel.MeasuredLength;
            graphic.sdconst = dimLenGraphicModel.SdConst;
            graphic.measuredlength = dimLenGraphicModel.MeasuredLength;
            graphic.offset = dimLenGraphicModel.Offset;
            return graphic;
        }

        /// <summary>
        /// Copies the base fields, the override-layer flag and the text specification.
        /// </summary>
        private static graphicstext Parse(TextGraphicModel textGraphicModel)
        {
            var graphic = Parse<graphicstext>(textGraphicModel);

            graphic.overidelayer = textGraphicModel.OverrideLayer;
            // The specification is passed through ObjectClone.Clone instead of being assigned
            // directly, unlike the scalar fields around it.
            graphic.textspec = ObjectClone.Clone(textGraphicModel.TextSpecification);
            return graphic;
        }

        /// <summary>
        /// Adds only the fill flag to the base fields; every other polyline value travels through
        /// the generic copier.
        /// </summary>
        private static graphicspolyline Parse(PolyLineGraphicModel polyLineGraphicModel)
        {
            var graphic = Parse<graphicspolyline>(polyLineGraphicModel);
            graphic.fillme = polyLineGraphicModel.FillMe;
            return graphic;
        }

        /// <summary>
        /// Symbol conversion needs three nested pieces: the point mode, the macro rectangle
        /// converted by the macrorec overload, and the anchor list converted element by element.
        /// </summary>
        private static graphicssymbol Parse(SymbolGraphicModel symbolGraphicModel)
        {
            var graphic = Parse<graphicssymbol>(symbolGraphicModel);

            graphic.pointmode = symbolGraphicModel.PointMode;
            graphic.srec = Parse(symbolGraphicModel.MacroRectangle);
            // Select(Parse) binds the method group to the overload that matches the anchor element
            // type. Each anchor is converted on its own, order is kept, an empty list gives an
            // empty list, and a null list makes Select throw ArgumentNullException.
            graphic.anchors = symbolGraphicModel.Anchors.Select(Parse).ToList();

            return graphic;
        }

        /// <summary>
        /// Points carry one extra value, the point index, on top of the base fields.
        /// </summary>
        private static graphicspoint Parse(PointGraphicModel pointGraphicModel)
        {
            var graphic = Parse<graphicspoint>(pointGraphicModel);
            graphic.pointindex = pointGraphicModel.PointIndex;
            return graphic;
        }

        /// <summary>
        /// The text specification is cloned and written through the graphicstext view of the new
        /// object, so it lands on the member declared there.
        /// </summary>
        private static graphicspermstn Parse(PermStrGraphicModel permStrGraphicModel)
        {
            var graphic = Parse<graphicspermstn>(permStrGraphicModel);
            ((graphicstext)graphic).textspec = ObjectClone.Clone(permStrGraphicModel.TextSpecification);
            return graphic;
        }

        /// <summary>
        /// Lines have no fields beyond the base, so the generic copier's result is returned
        /// unchanged.
        /// </summary>
        private static graphicsline Parse(LineGraphicModel lineGraphicModel)
        {
            return Parse<graphicsline>(lineGraphicModel);
        }

        /// <summary>
        /// A flow-line model becomes a graphicspolyobject. Its specification, its main poly element
        /// record and its list of extra element records are converted by the polyrec and
        /// polyelementrec overloads below.
        /// </summary>
        private static graphicspolyobject Parse(FlowLineGraphicModel flowLineGraphicModel)
        {
            var graphic = Parse<graphicspolyobject>(flowLineGraphicModel);
            graphic.spec = Parse(flowLineGraphicModel.Specification);
            graphic.pelrec = Parse(flowLineGraphicModel.PolyElementRec);
            // Each element record in PolyElementRecList becomes one entry in blends, in the same
            // order; the lambda form calls the PolyElementRecModel overload for each element.
            graphic.blends =
                flowLineGraphicModel.PolyElementRecList.Select(e => Parse(e)).ToList();
            return graphic;
        }

        /// <summary>
        /// Builds a fresh polyelementrec by copying the radius, element size, scale, style and both
        /// theta values one to one.
        /// </summary>
        private static polyelementrec Parse(PolyElementRecModel polyElementRecModel)
        {
            return new polyelementrec
            {
                autoradius = polyElementRecModel.AutoRadius,
                elementsize = polyElementRecModel.ElementSize,
                radius = polyElementRecModel.Radius,
                scale = polyElementRecModel.Scale,
                style = polyElementRecModel.PolyElementStyle,
                theta1 = polyElementRecModel.TheTa1,
                theta2 = polyElementRecModel.TheTa2
            };
        }

        /// <summary>
        /// Builds a fresh polyrec with the mode, alignment and the four offsets; the left/right
        /// vertical offsets map to leftvertoffset/rightvertoffset.
        /// </summary>
        private static polyrec Parse(PolyRecModel polyRecModel)
        {
            return new polyrec
            {
                mode = polyRecModel.Mode,
                leftoffset = polyRecModel.LeftOffset,
                rightoffset = polyRecModel.RightOffset,
                leftvertoffset = polyRecModel.LeftVerticalOffset,
                rightvertoffset = polyRecModel.RightVerticalOffset,
                align = polyRecModel.Align
            };
        }

        /// <summary>
        /// Three-point circles carry nothing past the base fields.
        /// </summary>
        private static graphicscircle3 Parse(Circle3GraphicModel circle3GraphicModel)
        {
            return Parse<graphicscircle3>(circle3GraphicModel);
        }

        /// <summary>
        /// Two-point circles likewise keep only the base fields.
        /// </summary>
        private static graphicscircle2 Parse(Circle2GraphicModel circle2GraphicModel)
        {
            return Parse<graphicscircle2>(circle2GraphicModel);
        }

        /// <summary>
        /// Adds the radius to the base fields.
        /// </summary>
        private static graphicscircle Parse(CircleGraphicModel circleGraphicModel)
        {
            var graphic = Parse<graphicscircle>(circleGraphicModel);
            graphic.radius = circleGraphicModel.Radius;

            return graphic;
        }

        /// <summary>
        /// Arcs add the bulge value and the flag that says whether the arc is defined by it.
        /// </summary>
        private static graphicsarc3 Parse(Arc3GraphicModel arc3GraphicModel)
        {
            var graphic = Parse<graphicsarc3>(arc3GraphicModel);
            graphic.definedbybulge = arc3GraphicModel.DefinedByBulge;
            graphic.bulge = arc3GraphicModel.Bulge;

            return graphic;
        }

        /// <summary>
        /// Poly-mix graphics replace the base node list with one built from their elements, and
        /// they keep a per-element list that holds each element's type, node indices and GUID.
        /// </summary>
        private static graphicspolymix Parse(PolyMixGraphicModel polyMixGraphicModel)
        {
            // The nodes field set by the generic copier from NodeIndices is overwritten here with
            // every element's NodeIndexList joined in element order. For example, elements with
            // [1,2] and [2,3] give nodes [1,2,2,3]; shared indices are not merged.
            var graphic = Parse<graphicspolymix>(polyMixGraphicModel);
            ((graphics)graphic).nodes =
                polyMixGraphicModel.PolyMixElementList.SelectMany(e => e.NodeIndexList)
                                   .ToList();
            // Each element becomes a polymixelement built from its type and node index list, with
            // its Guid copied into GUID after construction; list order follows PolyMixElementList.
            graphic.pmelist =
                polyMixGraphicModel.PolyMixElementList.Select(p =>
                                       new polymixelement(p.PmePolyMixType, p.NodeIndexList)
                                       {
                                           GUID = p.Guid
                                       })
                                   .ToList();
            return graphic;
        }

        /// <summary>
        /// Three-point rectangles carry nothing beyond the base fields.
        /// </summary>
        private static graphicsrect3 Parse(Rect3GraphicModel rect3GraphicModel)
        {
            return Parse<graphicsrect3>(rect3GraphicModel);
        }

        /// <summary>
        /// Adds the rectangle height to the base fields.
        /// </summary>
        private static graphicsrect2 Parse(Rect2GraphicModel rect2GraphicModel)
        {
            var graphic = Parse<graphicsrect2>(rect2GraphicModel);
            graphic.rheight = rect2GraphicModel.RectangleHeight;
            return graphic;
        }

        /// <summary>
        /// Shared first step for every model-to-graphic converter. The new() constraint lets it
        /// create the exact subtype, and the graphics constraint lets it set the common members.
        /// The bounding box goes through the RectangleBoxModel overload, and the remaining members
        /// are copied as they are. The result has the caller's concrete type, so the subtype
        /// converter can add its own fields without casting.
        /// </summary>
        private static T Parse<T>(BaseGraphicModel baseGraphicModel)
            where T : graphics, new()
        {
            T result = new()
            {
                bound = Parse(baseGraphicModel.BoxRectangle),
                id = baseGraphicModel.Id,
                LayerIndex = baseGraphicModel.LayerIndex,
                LineStyleIndex = baseGraphicModel.StyleIndex,
                AreaStyleIndex = baseGraphicModel.AreaStyleIndex,
                status = baseGraphicModel.GraphicsStatusModes,
                nodes = baseGraphicModel.NodeIndices,
                guid = baseGraphicModel.Guid
            };

            return result;
        }

        /// <summary>
        /// Reverse dispatcher that selects by the stored id rather than by runtime type, then casts
        /// to the class that id implies. If an object's id does not agree with its class, the cast
        /// throws InvalidCastException. A null argument throws when id is read. Ids without an arm
        /// return null.
        /// </summary>
        public static BaseGraphicModel Parse(graphics graphics)
        {
            return graphics.id switch
            {
                GraphicType.GraphRect2 => Parse((graphicsrect2)graphics),
                GraphicType.GraphRect3 => Parse((graphicsrect3)graphics),
                GraphicType.GraphPolyMix => Parse((graphicspolymix)graphics),
                GraphicType.Arc3Point => Parse((graphicsarc3)graphics),
                GraphicType.GraphCircle => Parse((graphicscircle)graphics),
                GraphicType.GraphCircle2 => Parse((graphicscircle2)graphics),
                GraphicType.GraphCircle3 => Parse((graphicscircle3)graphics),
                GraphicType.GraphPermStn => Parse((graphicspermstn)graphics),
                GraphicType.GraphPoint => Parse((graphicspoint)graphics),
                GraphicType.dim => Parse((graphicspolyline)graphics),
                GraphicType.GFX_POLYOBJECT => Parse((graphicspolyobject)graphics),
                GraphicType.GraphLine => (Parse((graphicsline)graphics)),
                GraphicType.GraphSymbol => Parse((graphicssymbol)graphics),
                GraphicType.GraphText => Parse((graphicstext)graphics),
                GraphicType.GraphDimLine => Parse((dimlen)graphics),
                _ => null
            };
        }

        /// <summary>
        /// Shared first step for every graphic-to-model converter, mirroring the copier above field
        /// for field: bound to BoxRectangle, LineStyleIndex to StyleIndex, status to
        /// GraphicsStatusModes, nodes to NodeIndices.
        /// </summary>
        private static T Parse<T>(graphics graphics)
            where T : BaseGraphicModel, new()
        {
            T baseGraphicModel = new()
            {
                BoxRectangle = Parse(graphics.bound),
                Id = graphics.id,
                LayerIndex = graphics.LayerIndex,
                StyleIndex = graphics.LineStyleIndex,
                AreaStyleIndex = graphics.AreaStyleIndex,
                GraphicsStatusModes = graphics.status,
                NodeIndices = graphics.nodes,
                Guid = graphics.guid
            };

            return baseGraphicModel;
        }

        /// <summary>
        /// Builds the DimLenGraphicModel from the base fields, then copies measured length, sdconst
        /// and offset back out.
        /// </summary>
        private static DimLenGraphicModel Parse(dimlen dimlen)
        {
            var model = Parse<DimLenGraphicModel>(dimlen);
            model.MeasuredLength = dimlen.measuredlength;
            model.SdConst = dimlen.sdconst;
            model.MeasuredLength = dimlen.measuredlength;
            model.Offset = dimlen.offset;
            return model;
        }

        /// <summary>
        /// The text specification goes through ObjectClone.Clone in this direction too.
        /// </summary>
        private static TextGraphicModel Parse(graphicstext graphicstext)
        {
            var model = Parse<TextGraphicModel>(graphicstext);

            model.OverrideLayer = graphicstext.overidelayer;
            model.TextSpecification = ObjectClone.Clone(graphicstext.textspec);
            return model;
        }

        /// <summary>
        /// Copies the fill flag back onto the model.
        /// </summary>
        private static PolyLineGraphicModel Parse(graphicspolyline graphicspolyline)
        {
            var model = Parse<PolyLineGraphicModel>(graphicspolyline);
            model.FillMe = graphicspolyline.fillme;
            return model;
        }

        /// <summary>
        /// Mirrors the symbol conversion: point mode, macro rectangle through the macrorec
        /// overload, and each anchor converted in order.
        /// </summary>
        private static SymbolGraphicModel Parse(graphicssymbol graphicssymbol)
        {
            var model = Parse<SymbolGraphicModel>(graphicssymbol);

            model.PointMode = graphicssymbol.pointmode;
            model.MacroRectangle = Parse(graphicssymbol.srec);
            model.Anchors = graphicssymbol.anchors.Select(Parse).ToList();

            return model;
        }

        /// <summary>
        /// Copies the point index back onto the model.
        /// </summary>
        private static PointGraphicModel Parse(graphicspoint graphicspoint)
        {
            var model = Parse<PointGraphicModel>(graphicspoint);
            model.PointIndex = graphicspoint.pointindex;
            return model;
        }

        /// <summary>
        /// Reads the text specification through the graphicstext view and clones it into the model.
        /// </summary>
        private static PermStrGraphicModel Parse(graphicspermstn graphicspermstn)
        {
            var model = Parse<PermStrGraphicModel>(graphicspermstn);
            model.TextSpecification = ObjectClone.Clone(((graphicstext)graphicspermstn).textspec);
            return model;
        }

        /// <summary>
        /// Line graphics map onto LineGraphicModel with base fields only.
        /// </summary>
        private static LineGraphicModel Parse(graphicsline graphicsline)
        {
            return Parse<LineGraphicModel>(graphicsline);
        }

        /// <summary>
        /// Rebuilds the flow-line model from spec, pelrec and blends using the record overloads,
        /// keeping the order of blends.
        /// </summary>
        private static FlowLineGraphicModel Parse(graphicspolyobject graphicspolyobject)
        {
            var baseGraphicModel = Parse<FlowLineGraphicModel>(graphicspolyobject);
            baseGraphicModel.Specification = Parse(graphicspolyobject.spec);
            baseGraphicModel.PolyElementRec = Parse(graphicspolyobject.pelrec);
            baseGraphicModel.PolyElementRecList =
                graphicspolyobject.blends.Select(e => Parse(e)).ToList();
            // The cast is to the same type Parse<FlowLineGraphicModel> already returned, so it
            // does not change the result.
            return (FlowLineGraphicModel)baseGraphicModel;
        }

        /// <summary>
        /// Copies a polyelementrec into a new PolyElementRecModel one field at a time.
        /// </summary>
        private static PolyElementRecModel Parse(polyelementrec polyelementrec)
        {
            return new PolyElementRecModel
            {
                AutoRadius = polyelementrec.autoradius,
                ElementSize = polyelementrec.elementsize,
                Radius = polyelementrec.radius,
                Scale = polyelementrec.scale,
                PolyElementStyle = polyelementrec.style,
                TheTa1 = polyelementrec.theta1,
                TheTa2 = polyelementrec.theta2
            };
        }

        /// <summary>
        /// Copies a polyrec into a new PolyRecModel, including both pairs of side and vertical
        /// offsets.
        /// </summary>
        private static PolyRecModel Parse(polyrec polyrec)
        {
            return new PolyRecModel
            {
                Mode = polyrec.mode,
                LeftOffset = polyrec.leftoffset,
                RightOffset = polyrec.rightoffset,
                LeftVerticalOffset = polyrec.leftvertoffset,
                RightVerticalOffset = polyrec.rightvertoffset,
                Align = polyrec.align
            };
        }

        /// <summary>
        /// Base fields only for three-point circles.
        /// </summary>
        private static Circle3GraphicModel Parse(graphicscircle3 graphicscircle3)
        {
            return Parse<Circle3GraphicModel>(graphicscircle3);
        }

        /// <summary>
        /// Base fields only for two-point circles.
        /// </summary>
        private static Circle2GraphicModel Parse(graphicscircle2 graphicscircle2)
        {
            return Parse<Circle2GraphicModel>(graphicscircle2);
        }

        /// <summary>
        /// Copies the radius back onto the model.
        /// </summary>
        private static CircleGraphicModel Parse(graphicscircle graphicscircle)
        {
            var model = Parse<CircleGraphicModel>(graphicscircle);
            model.Radius = graphicscircle.radius;

            return model;
        }

        /// <summary>
        /// Copies the bulge and its flag back onto the model.
        /// </summary>
        private static Arc3GraphicModel Parse(graphicsarc3 graphicsarc3)
        {
            var model = Parse<Arc3GraphicModel>(graphicsarc3);
            model.DefinedByBulge = graphicsarc3.definedbybulge;
            model.Bulge = graphicsarc3.bulge;

            return model;
        }

        /// <summary>
        /// Rebuilds PolyMixElementList from pmelist. NodeIndices keeps whatever the generic copier
        /// took from nodes, which for a poly-mix is the joined element lists.
        /// </summary>
        private static PolyMixGraphicModel Parse(graphicspolymix graphicspolymix)
        {
            var model = Parse<PolyMixGraphicModel>(graphicspolymix);
            model.PolyMixElementList =
                graphicspolymix.pmelist.Select(p => new PolyMixElementModel
                                { 
                                    PmePolyMixType = p.pmtype, Guid = p.GUID,
                                    NodeIndexList = p.nodelist, 
                                })
                               .ToList();
            return model;
        }

        /// <summary>
        /// Base fields only for three-point rectangles.
        /// </summary>
        private static Rect3GraphicModel Parse(graphicsrect3 graphicsrect3)
        {
            return Parse<Rect3GraphicModel>(graphicsrect3);
        }

        /// <summary>
        /// Copies the rectangle height back onto the model.
        /// </summary>
        private static Rect2GraphicModel Parse(graphicsrect2 graphicsrect2)
        {
            var model = Parse<Rect2GraphicModel>(graphicsrect2);
            model.RectangleHeight = graphicsrect2.rheight;
            return model;
        }

        #endregion

        #region nodes

        /// <summary>
        /// Generic first step for every model-to-node converter: creates the exact node subtype and
        /// copies the index into common_index, plus guid and TimeStamp. Subtype converters call it
        /// with an explicit cast to BaseNodeModel so this overload is the one chosen.
        /// </summary>
        public static T Parse<T>(BaseNodeModel baseNodeModel)
            where T : basenode, new()
        {
            T node = new();
            node.common_index = baseNodeModel.Index;
            node.guid = baseNodeModel.Guid;
            node.TimeStamp = baseNodeModel.TimeStamp;
            return node;
        }

        /// <summary>
        /// Maps the single base reference and its distance, vertical angle, azimuth and instrument
        /// height onto the numbered fields base1, dist1, vang1 and azimuth1.
        /// </summary>
        public static bearingnode Parse(BearingNodeModel bearingNodeModel)
        {
            var node = Parse<bearingnode>((BaseNodeModel)bearingNodeModel);
            node.base1 = bearingNodeModel.Base;
            node.dist1 = bearingNodeModel.Distance;
            node.vang1 = bearingNodeModel.Vang;
            node.azimuth1 = bearingNodeModel.Azimuth;
            node.instrHt = bearingNodeModel.InstrumentHeight;
            return node;
        }

        /// <summary>
        /// Copies the two bases, their two distances and the side flag.
        /// </summary>
        public static bilatnode Parse(BilaterationNodeModel bilaterationNodeModel)
        {
            var node = Parse<bilatnode>((BaseNodeModel)bilaterationNodeModel);
            node.base1 = bilaterationNodeModel.Base1;
            node.base2 = bilaterationNodeModel.Base2;
            node.dist1 = bilaterationNodeModel.Distance1;
            node.dist2 = bilaterationNodeModel.Distance2;
            node.lefthandside = bilaterationNodeModel.LeftHandSide;

            return node;
        }

        /// <summary>
        /// Chain nodes carry the five bilateration fields plus measure. Those five are read through
        /// the BilaterationNodeModel view of the model and written to the chainnode's own fields.
        /// </summary>
        public static chainnode Parse(ChainAndOffsetNodeModel chainAndOffsetNodeModel)
        {
            var node = Parse<chainnode>((BaseNodeModel)chainAndOffsetNodeModel);
            node.base1 = ((BilaterationNodeModel)chainAndOffsetNodeModel).Base1;
            node.base2 = ((BilaterationNodeModel)chainAndOffsetNodeModel).Base2;
            node.dist1 = ((BilaterationNodeModel)chainAndOffsetNodeModel).Distance1;
            node.dist2 = ((BilaterationNodeModel)chainAndOffsetNodeModel).Distance2;
            node.lefthandside = ((BilaterationNodeModel)chainAndOffsetNodeModel).LeftHandSide;
            node.measure = chainAndOffsetNodeModel.Measure;

            return node;
        }

        /// <summary>
        /// Copies both bases and the reference index.
        /// </summary>
        public static normalnode Parse(NormalNodeModel normalNodeModel)
        {
            var node = Parse<normalnode>((BaseNodeModel)normalNodeModel);
            node.base1 = normalNodeModel.Base1;
            node.base2 = normalNodeModel.Base2;
            node.refrnce = normalNodeModel.Reference;

            return node;
        }

        /// <summary>
        /// Copies both bases together with the extend and slope values.
        /// </summary>
        public static extendnode Parse(ExtendNodeModel extendNodeModel)
        {
            var node = Parse<extendnode>((BaseNodeModel)extendNodeModel);
            node.base1 = extendNodeModel.Base1;
            node.base2 = extendNodeModel.Base2;
            node.extend = extendNodeModel.Extend;
            node.slope = extendNodeModel.Slope;

            return node;
        }

        /// <summary>
        /// Hidden-point nodes carry four bases, the extend value, the three distances between
        /// consecutive bases, and the instrument node index.
        /// </summary>
        public static hiddenpointnode Parse(HiddenNodeModel hiddenNodeModel)
        {
            var node = Parse<hiddenpointnode>((BaseNodeModel)hiddenNodeModel);
            node.Base1 = hiddenNodeModel.Base1;
            node.Base2 = hiddenNodeModel.Base2;
            node.Base3 = hiddenNodeModel.Base3;
            node.Base4 = hiddenNodeModel.Base4;
            node.Extend = hiddenNodeModel.Extend;
            node.Dist12 = hiddenNodeModel.Distance12;
            node.Dist23 = hiddenNodeModel.Distance23;
            node.Dist34 = hiddenNodeModel.Distance34;
            node.inst_nodeindex = hiddenNodeModel.InstNodeIndex;

            return node;
        }

        /// <summary>
        /// Copies the index fields and flags, and converts both coordinates through the
        /// CoordinateModel overload.
        /// </summary>
        public static freenode Parse(FreeNodeModel freeNodeModel)
        {
            var node = Parse<freenode>((BaseNodeModel)freeNodeModel);
            node.flags = freeNodeModel.Flags;
            node.extra_index = freeNodeModel.ExtraIndex;
            node.pnr_index = freeNodeModel.PnrIndex;
            node.c = Parse(freeNodeModel.Coordinate);
            node.pincoord = Parse(freeNodeModel.PinCoordinate);
            node.verrad = freeNodeModel.VerRad;
            node.resection_index = freeNodeModel.ResectionIndex;
            // mytype is taken from the model's coordinate type, so at conversion time it equals
            // the type already stored in c.
            node.mytype = freeNodeModel.Coordinate.Type;
            return node;
        }

        /// <summary>
        /// Converts a GNSS node model and fills an existing node when one is passed in. A
        /// verifygpsnode can be handed in, and because the same object comes back, the verify
        /// converter can cast the result back to its own type. With no node passed in, a plain
        /// gpsnode is created from the base fields.
        /// </summary>
        public static gpsnode Parse(GnssNodeModel gnssNodeModel, gpsnode gpsnode = null)
        {
            // Only when no target is supplied does this create one; a supplied target already
            // holds its base fields from the caller.
            gpsnode ??= Parse<gpsnode>((BaseNodeModel)gnssNodeModel);
            // grec is replaced with a new gpsrec on every call rather than updated in place.
            // Coordinates, observations, the track and the tilt go through their own overloads.
            // CollectionMode is stored as its integer value.
            gpsnode.grec = new gpsrec
            {
                projproc = gnssNodeModel.GnssRecord.ProjectionProcessor,
                ageok = gnssNodeModel.GnssRecord.AgeOk,
                antht = gnssNodeModel.GnssRecord.AntennaHeight,
                antvoff = gnssNodeModel.GnssRecord.AntennaVerticalOffset,
                basecoord = Parse(gnssNodeModel.GnssRecord.BaseCoordinate),
                baseht = gnssNodeModel.GnssRecord.BaseHeight,
                baseid = gnssNodeModel.GnssRecord.BaseId,
                basenodeindex = gnssNodeModel.GnssRecord.BaseNodeIndex,
                collectionmode = (int)gnssNodeModel.GnssRecord.CollectionMode,
                datum = gnssNodeModel.GnssRecord.Datum,
                fixtype = gnssNodeModel.GnssRecord.FixType,
                geoidsep = gnssNodeModel.GnssRecord.GeoIdSep,
                hrms = gnssNodeModel.GnssRecord.Hrms,
                newc = Parse(gnssNodeModel.GnssRecord.NewCoordinate),
                newobs = Parse(gnssNodeModel.GnssRecord.NewObs),
                obcount = gnssNodeModel.GnssRecord.ObCount,
                preset = gnssNodeModel.GnssRecord.Preset,
                projection = gnssNodeModel.GnssRecord.ProjectionType,
                quality = gnssNodeModel.GnssRecord.Quality,
                resid = Parse(gnssNodeModel.GnssRecord.ResId),
                rms2D = gnssNodeModel.GnssRecord.Rms2D,
                rms3D = gnssNodeModel.GnssRecord.Rms3D,
                rmstype = gnssNodeModel.GnssRecord.RmsType,
                svsglosused = gnssNodeModel.GnssRecord.SvsGlosUsed,
                svsused = gnssNodeModel.GnssRecord.SvsUsed,
                track = Parse(gnssNodeModel.GnssRecord.TrackRecord),
                UTCtime = gnssNodeModel.GnssRecord.UtcTime,
                validcoord = gnssNodeModel.GnssRecord.ValidCoordinate,
                rms1D = gnssNodeModel.GnssRecord.Rms1D,
                wgs84 = Parse(gnssNodeModel.GnssRecord.Wgs84),
                sdlat = gnssNodeModel.GnssRecord.SdLatitude,
                sdlon = gnssNodeModel.GnssRecord.SdLongitude,
                sdalt = gnssNodeModel.GnssRecord.SdAltitude,
                sdtot = gnssNodeModel.GnssRecord.SdTot,
                pdop = gnssNodeModel.GnssRecord.Pdop,
                sensor_use = gnssNodeModel.GnssRecord.SensorUse,
                sensor_addoffset = gnssNodeModel.GnssRecord.SensorAddOffset,
                sensor_offset = gnssNodeModel.GnssRecord.SensorOffset,
                sensor_useref = gnssNodeModel.GnssRecord.SensorUseReference,
                sensor_reflevel = gnssNodeModel.GnssRecord.SensorReferenceLevel,
                tilt = Parse(gnssNodeModel.GnssRecord.Tilt),
                CorrectionMode = gnssNodeModel.GnssRecord.CorrectionMode,
                ant_LRoffset = gnssNodeModel.GnssRecord.AntLrOffset,
                previousNode = gnssNodeModel.GnssRecord.PreviousNodeIndex,
                nextNode = gnssNodeModel.GnssRecord.NextNodeIndex,
                obsextra_index = gnssNodeModel.GnssRecord.ObsExtraIndex
            };
            // Returns the same object that was either passed in or created above.
            return gpsnode;
        }

        /// <summary>
        /// Converts the header record, then maps each observation model with ParseResectionObs,
        /// keeping list order.
        /// </summary>
        public static resnode Parse(ResectionNodeModel resectionNodeModel)
        {
            var node = Parse<resnode>((BaseNodeModel)resectionNodeModel);
            node.resheader = Parse(resectionNodeModel.ResectionHeaderRecord);
            node.resobs = resectionNodeModel.ResectionObsModels.Select(ParseResectionObs).ToList();
            return node;
        }

        /// <summary>
        /// Copies the header fields and converts the coordinate and its sd coordinate through the
        /// CoordinateModel overload.
        /// </summary>
        private static resecheaderrec Parse(ResectionHeaderRecord resectionHeaderRecord)
        {
            return new resecheaderrec
            {
                algname = resectionHeaderRecord.AlgName,
                c = Parse(resectionHeaderRecord.Coordinate),
                c_sd = Parse(resectionHeaderRecord.CoordinateSd),
                calctype = resectionHeaderRecord.CalcType,
                coordvalid = resectionHeaderRecord.CoordinateValid,
                freescale = resectionHeaderRecord.FreeScale,
                Isplacement = resectionHeaderRecord.IsPlacement,
                orientation = resectionHeaderRecord.Orientation,
                orientation_sd = resectionHeaderRecord.OrientationSd,
                scale_factor = resectionHeaderRecord.ScaleFactor,
                scale_factor_sd = resectionHeaderRecord.ScaleFactorSd,
                theoht = resectionHeaderRecord.TheOht,
                Version = resectionHeaderRecord.Version
            };
        }

        /// <summary>
        /// Same fill-or-create pattern as the GNSS converter. A null target gets a fresh
        /// totstnnode, while a supplied one, such as a verifytotstnnode, is filled in place and
        /// returned, so its runtime type survives.
        /// </summary>
        public static totstnnode Parse(TotalStationNodeModel totalStationNodeModel, totstnnode totstnnode = null)
        {
            // Skipped when the verify converter has already built the derived node with its base
            // fields.
            totstnnode ??= Parse<totstnnode>((BaseNodeModel)totalStationNodeModel);
            totstnnode.d = totalStationNodeModel.D;
            totstnnode.h = totalStationNodeModel.H;
            totstnnode.staffht = totalStationNodeModel.StaffHt;
            totstnnode.inst_nodeindex = totalStationNodeModel.InstNodeIndex;
            totstnnode.lr = totalStationNodeModel.Lr;
            totstnnode.obex_ind = totalStationNodeModel.ObexInd;
            totstnnode.v = totalStationNodeModel.V;
            totstnnode.fb = totalStationNodeModel.Fb;
            return totstnnode;
        }

        /// <summary>
        /// Creates a verifygpsnode with the base fields, then lets the GNSS converter fill its
        /// gpsrec. The final cast works because the converter returns the object it was given.
        /// </summary>
        public static verifygpsnode Parse(VerifyGnssNodeModel verifyGnssNodeModel)
        {
            return (verifygpsnode)Parse(
                (GnssNodeModel)verifyGnssNodeModel,
                Parse<verifygpsnode>((BaseNodeModel)verifyGnssNodeModel));
        }

        /// <summary>
        /// Same approach for total-station verify nodes: pre-build the derived node, then fill it
        /// through the total-station converter.
        /// </summary>
        public static verifytotstnnode Parse(VerifyTotalStationNodeModel verifyTotalStationNodeModel)
        {
            return (verifytotstnnode)Parse((TotalStationNodeModel)verifyTotalStationNodeModel,
                Parse<verifytotstnnode>((BaseNodeModel)verifyTotalStationNodeModel));
        }

        /// <summary>
        /// Copies the four track values into a new trackrec.
        /// </summary>
        private static trackrec Parse(TrackRecord trackRecord)
        {
            return new trackrec
            {
                magvar = trackRecord.MagVar,
                trackbearing = trackRecord.TrackBearing,
                trackspeed = trackRecord.TrackSpeed,
                utctime = trackRecord.UtcTime
            };
        }

        /// <summary>
        /// A null tilt record yields a default tiltrec, not null, so grec.tilt is always set.
        /// Otherwise each value is copied, and the WGS84 phase goes through the earth-coordinate
        /// overload.
        /// </summary>
        private static tiltrec Parse(TiltRecord tiltRecord)
        {
            return tiltRecord is null
                ? new tiltrec()
                : new tiltrec
                {
                    wgs84Phase = Parse(tiltRecord.Wgs84Phase),
                    hPrecisionPhase = tiltRecord.HorizontalPrecisionPhase,
                    vPrecisionPhase = tiltRecord.VerticalPrecisionPhase,
                    Roll = tiltRecord.Roll,
                    Pitch = tiltRecord.Pitch,
                    Yaw = tiltRecord.Yaw,
                    sRoll = tiltRecord.SRoll,
                    sPitch = tiltRecord.SPitch,
                    sYaw = tiltRecord.SYaw,
                    MagneticDisturbanceDir = tiltRecord.MagneticDisturbanceDir,
                    MagneticDisturbanceStr = tiltRecord.MagneticDisturbanceStr
                };
        }

        /// <summary>
        /// Reverse node dispatcher using type patterns. A null node matches no case and returns
        /// null, as do node types not listed.
        /// </summary>
        public static BaseNodeModel Parse(basenode basenode)
        {
            switch (basenode)
            {
                case bearingnode bearingnode:
                    return Parse(bearingnode);
                case bilatnode bilatnode:
                    return Parse(bilatnode);
                case chainnode chainnode:
                    return Parse(chainnode);
                case normalnode normalnode:
                    return Parse(normalnode);
                case extendnode extendnode:
                    return Parse(extendnode);
                case hiddenpointnode hiddenpointnode:
                    return Parse(hiddenpointnode);
                case freenode freenode:
                    return Parse(freenode);
                // verifygpsnode is accepted where a gpsnode is expected, so its case has to come
                // before the gpsnode case, or verify nodes would be handled as plain GNSS nodes
                // and the compiler would reject the later case.
                case verifygpsnode verifygpsnode:
                    return Parse(verifygpsnode);
                case gpsnode gpsnode:
                    return Parse(gpsnode);
                case resnode resnode:
                    return Parse(resnode);
                // The same ordering rule puts verifytotstnnode ahead of totstnnode.
                case verifytotstnnode verifytotstnnode:
                    return Parse(verifytotstnnode);
                case totstnnode totstnnode:
                    return Parse(totstnnode);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Generic first step for node-to-model conversion, mirroring the one above: common_index
        /// goes to Index, and guid and TimeStamp are copied.
        /// </summary>
        public static T Parse<T>(basenode basenode)
            where T : BaseNodeModel, new()
        {
            T baseNodeModel = new();
            baseNodeModel.Index = basenode.common_index;
            baseNodeModel.Guid = basenode.guid;
            baseNodeModel.TimeStamp = basenode.TimeStamp;
            return baseNodeModel;
        }

        /// <summary>
        /// Copies the numbered single-base fields back into Base, Distance, Vang, Azimuth and
        /// InstrumentHeight.
        /// </summary>
        public static BearingNodeModel Parse(bearingnode bearingnode)
        {
            var baseNodeModel = Parse<BearingNodeModel>(bearingnode);
            baseNodeModel.Base = bearingnode.base1;
            baseNodeModel.Distance = bearingnode.dist1;
            baseNodeModel.Vang = bearingnode.vang1;
            baseNodeModel.Azimuth = bearingnode.azimuth1;
            baseNodeModel.InstrumentHeight = bearingnode.instrHt;
            return baseNodeModel;
        }

        /// <summary>
        /// Copies the two bases, two distances and the side flag onto the model.
        /// </summary>
        public static BilaterationNodeModel Parse(bilatnode bilatnode)
        {
            var baseNodeModel = Parse<BilaterationNodeModel>(bilatnode);
            baseNodeModel.Base1 = bilatnode.base1;
            baseNodeModel.Base2 = bilatnode.base2;
            baseNodeModel.Distance1 = bilatnode.dist1;
            baseNodeModel.Distance2 = bilatnode.dist2;
            baseNodeModel.LeftHandSide = bilatnode.lefthandside;

            return baseNodeModel;
        }

        /// <summary>
        /// The five bilateration fields are written through the BilaterationNodeModel view of the
        /// new chain model, and measure is set on the chain model itself.
        /// </summary>
        public static ChainAndOffsetNodeModel Parse(chainnode chainnode)
        {
            var baseNodeModel = Parse<ChainAndOffsetNodeModel>(chainnode);
            ((BilaterationNodeModel)baseNodeModel).Base1 = chainnode.base1;
            ((BilaterationNodeModel)baseNodeModel).Base2 = chainnode.base2;
            ((BilaterationNodeModel)baseNodeModel).Distance1 = chainnode.dist1;
            ((BilaterationNodeModel)baseNodeModel).Distance2 = chainnode.dist2;
            ((BilaterationNodeModel)baseNodeModel).LeftHandSide = chainnode.lefthandside;
            baseNodeModel.Measure = chainnode.measure;

            return baseNodeModel;
        }

        /// <summary>
        /// Copies both bases and refrnce back into Reference.
        /// </summary>
        public static NormalNodeModel Parse(normalnode normalnode)
        {
            var baseNodeModel = Parse<NormalNodeModel>(normalnode);
            baseNodeModel.Base1 = normalnode.base1;
            baseNodeModel.Base2 = normalnode.base2;
            baseNodeModel.Reference = normalnode.refrnce;

            return baseNodeModel;
        }

        /// <summary>
        /// Copies both bases, extend and slope back onto the model.
        /// </summary>
        public static ExtendNodeModel Parse(extendnode extendnode)
        {
            var baseNodeModel = Parse<ExtendNodeModel>(extendnode);
            baseNodeModel.Base1 = extendnode.base1;
            baseNodeModel.Base2 = extendnode.base2;
            baseNodeModel.Extend = extendnode.extend;
            baseNodeModel.Slope = extendnode.slope;

            return baseNodeModel;
        }

        /// <summary>
        /// Copies the four bases, extend, the three consecutive distances and the instrument node
        /// index.
        /// </summary>
        public static HiddenNodeModel Parse(hiddenpointnode hiddenpointnode)
        {
            var baseNodeModel = Parse<HiddenNodeModel>(hiddenpointnode);
            baseNodeModel.Base1 = hiddenpointnode.Base1;
            baseNodeModel.Base2 = hiddenpointnode.Base2;
            baseNodeModel.Base3 = hiddenpointnode.Base3;
            baseNodeModel.Base4 = hiddenpointnode.Base4;
            baseNodeModel.Extend = hiddenpointnode.Extend;
            baseNodeModel.Distance12 = hiddenpointnode.Dist12;
            baseNodeModel.Distance23 = hiddenpointnode.Dist23;
            baseNodeModel.Distance34 = hiddenpointnode.Dist34;
            baseNodeModel.InstNodeIndex = hiddenpointnode.inst_nodeindex;

            return baseNodeModel;
        }

        /// <summary>
        /// Converts both coordinates back through the coord overload; mytype is not read, so the
        /// model's coordinate type comes from c alone.
        /// </summary>
        public static FreeNodeModel Parse(freenode freenode)
        {
            var baseNodeModel = Parse<FreeNodeModel>(freenode);
            baseNodeModel.Flags = freenode.flags;
            baseNodeModel.ExtraIndex = freenode.extra_index;
            baseNodeModel.PnrIndex = freenode.pnr_index;
            baseNodeModel.Coordinate = Parse(freenode.c);
            baseNodeModel.PinCoordinate = Parse(freenode.pincoord);
            baseNodeModel.VerRad = freenode.verrad;
            baseNodeModel.ResectionIndex = freenode.resection_index;
            return baseNodeModel;
        }

        /// <summary>
        /// Mirror of the GNSS converter in the other direction. With a model passed in, it is
        /// filled and returned, which is how VerifyGnssNodeModel keeps its type; otherwise a
        /// GnssNodeModel is built from the base fields.
        /// </summary>
        public static GnssNodeModel Parse(gpsnode gpsnode, GnssNodeModel gnssNodeModel = null)
        {
            // Creates the model only when the caller did not supply one.
            gnssNodeModel ??= Parse<GnssNodeModel>(gpsnode);
            // GnssRecord is rebuilt on every call. The integer collection mode is cast back to the
            // CollectionMode enum, and nested coordinates, track and tilt use their own overloads.
            gnssNodeModel.GnssRecord = new GnssRecord
            {
                ProjectionProcessor = gpsnode.grec.projproc,
                AgeOk = gpsnode.grec.ageok,
                AntennaHeight = gpsnode.grec.antht,
                AntennaVerticalOffset = gpsnode.grec.antvoff,
                BaseCoordinate = Parse(gpsnode.grec.basecoord),
                BaseHeight = gpsnode.grec.baseht,
                BaseId = gpsnode.grec.baseid,
                BaseNodeIndex = gpsnode.grec.basenodeindex,
                CollectionMode = (CollectionMode)gpsnode.grec.collectionmode,
                Datum = gpsnode.grec.datum,
                FixType = gpsnode.grec.fixtype,
                GeoIdSep = gpsnode.grec.geoidsep,
                Hrms = gpsnode.grec.hrms,
                NewCoordinate = Parse(gpsnode.grec.newc),
                NewObs = Parse(gpsnode.grec.newobs),
                ObCount = gpsnode.grec.obcount,
                Preset = gpsnode.grec.preset,
                ProjectionType = gpsnode.grec.projection,
                Quality = gpsnode.grec.quality,
                ResId = Parse(gpsnode.grec.resid),
                Rms2D = gpsnode.grec.rms2D,
                Rms3D = gpsnode.grec.rms3D,
                RmsType = gpsnode.grec.rmstype,
                SvsGlosUsed = gpsnode.grec.svsglosused,
                SvsUsed = gpsnode.grec.svsused,
                TrackRecord = Parse(gpsnode.grec.track),
                UtcTime = gpsnode.grec.UTCtime,
                ValidCoordinate = gpsnode.grec.validcoord,
                Rms1D = gpsnode.grec.rms1D,
                Wgs84 = Parse(gpsnode.grec.wgs84),
                SdLatitude = gpsnode.grec.sdlat,
                SdLongitude = gpsnode.grec.sdlon,
                SdAltitude = gpsnode.grec.sdalt,
                SdTot = gpsnode.grec.sdtot,
                Pdop = gpsnode.grec.pdop,
                SensorUse = gpsnode.grec.sensor_use,
                SensorAddOffset = gpsnode.grec.sensor_addoffset,
                SensorOffset = gpsnode.grec.sensor_offset,
                SensorUseReference = gpsnode.grec.sensor_useref,
                SensorReferenceLevel = gpsnode.grec.sensor_reflevel,
                Tilt = Parse(gpsnode.grec.tilt),
                CorrectionMode = gpsnode.grec.CorrectionMode,
                AntLrOffset = gpsnode.grec.ant_LRoffset,
                PreviousNodeIndex = gpsnode.grec.previousNode,
                NextNodeIndex = gpsnode.grec.nextNode,
                ObsExtraIndex = gpsnode.grec.obsextra_index
            };
            return gnssNodeModel;
        }
        
        /// <summary>
        /// Copies the four track values into a new TrackRecord.
        /// </summary>
        private static TrackRecord Parse(trackrec grecTrack)
        {
            return new TrackRecord
            {
                MagVar = grecTrack.magvar,
                TrackBearing = grecTrack.trackbearing,
                TrackSpeed = grecTrack.trackspeed,
                UtcTime = grecTrack.utctime
            };
        }

        /// <summary>
        /// A null tiltrec yields a default TiltRecord rather than null, matching the other
        /// direction.
        /// </summary>
        private static TiltRecord Parse(tiltrec graphicsDraw)
        {
            return graphicsDraw is null
                ? new TiltRecord()
                : new TiltRecord
                {
                    Wgs84Phase = Parse(graphicsDraw.wgs84Phase),
                    HorizontalPrecisionPhase = graphicsDraw.hPrecisionPhase,
                    VerticalPrecisionPhase = graphicsDraw.vPrecisionPhase,
                    Roll = graphicsDraw.Roll,
                    Pitch = graphicsDraw.Pitch,
                    Yaw = graphicsDraw.Yaw,
                    SRoll = graphicsDraw.sRoll,
                    SPitch = graphicsDraw.sPitch,
                    SYaw = graphicsDraw.sYaw,
                    MagneticDisturbanceDir = graphicsDraw.MagneticDisturbanceDir,
                    MagneticDisturbanceStr = graphicsDraw.MagneticDisturbanceStr
                };
        }

        /// <summary>
        /// Converts the header and rebuilds each observation in order, converting c, d and nach
        /// through the coordinate overloads and copying the remaining flags and values as they are.
        /// </summary>
        public static ResectionNodeModel Parse(resnode resnode)
        {
            var baseNodeModel = Parse<ResectionNodeModel>(resnode);
            baseNodeModel.ResectionHeaderRecord = Parse(resnode.resheader);
            // A null resobs would make Select throw ArgumentNullException; an empty list gives an
            // empty ResectionObsModels list.
            baseNodeModel.ResectionObsModels =
                resnode.resobs.Select
                (
                    record => new ResectionObsModel
                    {
                        C = Parse(record.c),
                        D = Parse(record.d),
                        DIgnore = record.dignore,
                        Dist = record.Dist,
                        DxyStatus = record.dxystatus,
                        DzStatus = record.dzstatus,
                        FbOffset = record.fboffset,
                        HzAng = record.Hz_Ang,
                        HzFrozen = record.Hz_Frozen,
                        LevelFrozen = record.Level_Frozen,
                        LrOffset = record.lroffset,
                        MainIndex = record.mainindex,
                        Nach = Parse(record.nach),
                        ObsExtraIndex = record.obsextra_index,
                        Staffht = record.Staffht,
                        TargetNumber = record.target_number,
                        VAng = record.V_Ang,
                        Valid = record.valid
                    }
                ).ToList();
            return baseNodeModel;
        }

        /// <summary>
        /// Copies the header values back and converts both coordinates through the coord overload.
        /// </summary>
        private static ResectionHeaderRecord Parse(resecheaderrec resecheaderrec)
        {
            return new ResectionHeaderRecord
            {
                AlgName = resecheaderrec.algname,
                Coordinate = Parse(resecheaderrec.c),
                CoordinateSd = Parse(resecheaderrec.c_sd),
                CalcType = resecheaderrec.calctype,
                CoordinateValid = resecheaderrec.coordvalid,
                FreeScale = resecheaderrec.freescale,
                IsPlacement = resecheaderrec.Isplacement,
                Orientation = resecheaderrec.orientation,
                OrientationSd = resecheaderrec.orientation_sd,
                ScaleFactor = resecheaderrec.scale_factor,
                ScaleFactorSd = resecheaderrec.scale_factor_sd,
                TheOht = resecheaderrec.theoht,
                Version = resecheaderrec.Version
            };
        }

        /// <summary>
        /// Fill-or-create counterpart for total-station models; eight measurement and index fields
        /// are copied after the base fields are set.
        /// </summary>
        public static TotalStationNodeModel Parse(totstnnode totstnnode, TotalStationNodeModel totalStationNodeModel = null)
        {
            // A supplied model keeps the base fields its creator already set.
            totalStationNodeModel ??= Parse<TotalStationNodeModel>(totstnnode);
            totalStationNodeModel.D = totstnnode.d;
            totalStationNodeModel.H = totstnnode.h;
            totalStationNodeModel.StaffHt = totstnnode.staffht;
            totalStationNodeModel.InstNodeIndex = totstnnode.inst_nodeindex;
            totalStationNodeModel.Lr = totstnnode.lr;
            totalStationNodeModel.ObexInd = totstnnode.obex_ind;
            totalStationNodeModel.V = totstnnode.v;
            totalStationNodeModel.Fb = totstnnode.fb;
            return totalStationNodeModel;
        }

        /// <summary>
        /// Builds a VerifyGnssNodeModel with the base fields, then has the GNSS converter add
        /// GnssRecord. The cast to basenode picks the generic node-to-model copier.
        /// </summary>
        public static VerifyGnssNodeModel Parse(verifygpsnode verifygpsnode)
        {
            return (VerifyGnssNodeModel)Parse(
                verifygpsnode,
                Parse<VerifyGnssNodeModel>((basenode)verifygpsnode));
        }

        /// <summary>
        /// Same pre-build-then-fill pattern for total-station verify models; the cast back holds
        /// because the filled object is returned.
        /// </summary>
        public static VerifyTotalStationNodeModel Parse(verifytotstnnode verifytotstnnode)
        {
            return (VerifyTotalStationNodeModel)Parse(verifytotstnnode,
                Parse<VerifyTotalStationNodeModel>((basenode)verifytotstnnode));
        }

        #endregion

        #region basic coordinate parser

        /// <summary>
        /// Extension that converts a list of lists by mapping each inner list through the
        /// single-list overload, so the nesting and order are kept; a null outer or inner list
        /// throws from Select.
        /// </summary>
        public static List<List<coord>> Parse(this List<List<CoordinateModel>> coordinateModelList)
        {
            return coordinateModelList.Select(Parse).ToList();
        }

        /// <summary>
        /// Maps each CoordinateModel to a coord in order; an empty list gives an empty list.
        /// </summary>
        public static List<coord> Parse(this List<CoordinateModel> coordinateModelList)
        {
            return coordinateModelList.Select(Parse).ToList();
        }

        /// <summary>
        /// Passes X, Y, Z and Type to the coord constructor in that order.
        /// </summary>
        public static coord Parse(this CoordinateModel coordinateModel)
        {
            return new coord(coordinateModel.X, coordinateModel.Y, coordinateModel.Z, coordinateModel.Type);
        }

        /// <summary>
        /// Nested-list counterpart in the coord-to-model direction, keeping nesting and order.
        /// </summary>
        public static List<List<CoordinateModel>> Parse(this List<List<coord>> coords)
        {
            return coords.Select(Parse).ToList();
        }

        /// <summary>
        /// Maps each coord to a CoordinateModel in order.
        /// </summary>
        public static List<CoordinateModel> Parse(this List<coord> coords)
        {
            return coords.Select(Parse).ToList();
        }

        /// <summary>
        /// Copies x, y, z and type into a new CoordinateModel.
        /// </summary>
        public static CoordinateModel Parse(this coord coord)
        {
            return new CoordinateModel
            {
                X = coord.x,
                Y = coord.y,
                Z = coord.z,
                Type = coord.type
            };
        }

        /// <summary>
        /// Passes latitude, longitude and altitude to the earthcoord constructor in that order.
        /// </summary>
        public static earthcoord Parse(this EarthCoordinateModel earthCoordinateModel)
        {
            return
                new earthcoord(earthCoordinateModel.Latitude, earthCoordinateModel.Longitude,
                    earthCoordinateModel.Altitude);
        }

        /// <summary>
        /// Copies lat, lon and alt into a new EarthCoordinateModel.
        /// </summary>
        public static EarthCoordinateModel Parse(this earthcoord earthcoord)
        {
            return new EarthCoordinateModel()
            {
                Latitude = earthcoord.lat, Longitude = earthcoord.lon, Altitude = earthcoord.alt
            };
        }

        /// <summary>
        /// Copies the macro rectangle's name, size, rotation and both alignments, mapping Height to
        /// ht and Width to wd.
        /// </summary>
        public static macrorec Parse(this MacroRectangleModel macroRectangleModel)
        {
            return new macrorec()
            {
                name = macroRectangleModel.Name,
                ht = macroRectangleModel.Height,
                wd = macroRectangleModel.Width,
                rot = macroRectangleModel.Rotation,
                xalign = macroRectangleModel.XAlignment,
                yalign = macroRectangleModel.YAlignment
            };
        }

        /// <summary>
        /// Reverse of the macro rectangle mapping, field for field.
        /// </summary>
        public static MacroRectangleModel Parse(this macrorec macrorec)
        {
            return new MacroRectangleModel()
            {
                Name = macrorec.name,
                Height = macrorec.ht,
                Width = macrorec.wd,
                Rotation = macrorec.rot,
                XAlignment = macrorec.xalign,
                YAlignment = macrorec.yalign
            };
        }

        /// <summary>
        /// Converts both corner coordinates of the box through the coordinate overload; the generic
        /// graphic copier uses this for bound.
        /// </summary>
        public static rboxrec Parse(this RectangleBoxModel rectangleBoxModel)
        {
            return new rboxrec()
            {
                maxcoord = Parse(rectangleBoxModel.MaximumCoordinateModel),
                mincoord = Parse(rectangleBoxModel.MinimumCoordinateModel)
            };
        }

        /// <summary>
        /// Converts both corners back; BoxRectangle in the graphic-to-model copier comes from here.
        /// </summary>
        public static RectangleBoxModel Parse(this rboxrec rboxrec)
        {
            return new RectangleBoxModel()
            {
                MinimumCoordinateModel = Parse(rboxrec.mincoord),
                MaximumCoordinateModel = Parse(rboxrec.maxcoord)
            };
        }

        /// <summary>
        /// Copies the observation extra properties into an obsextra. Most names map case for case,
        /// with a few renamed: EdmScale to EDMscale, NeighborExponent to NachbarExponent,
        /// UseNeighbor to usenachbar, and the device and driver names to the _TS and _GNSS fields.
        /// </summary>
        public static obsextra Parse(ObservationExtraPropertyModel observationExtraProperty)
        {
            // The object initializer runs after the constructor, so every field listed here
            // overwrites whatever the constructor called with true had set.
            return new obsextra(true)
            {
                angwt = observationExtraProperty.AngWt,
                aveobs = observationExtraProperty.AveObs,
                caliblimit = observationExtraProperty.CalibLimit,
                centwt = observationExtraProperty.CentWt,
                checkvalorder = observationExtraProperty.CheckValOrder,
                colerror = observationExtraProperty.ColError,
                constdistwt = observationExtraProperty.ConstDistWt,
                curvature = observationExtraProperty.Curvature,
                EDMscale = observationExtraProperty.EdmScale,
                gpssetoutlimit = observationExtraProperty.GpsSetOutLimit,
                indexcorr = observationExtraProperty.IndexCorr,
                levelconst = observationExtraProperty.LevelConst,
                lineardistwt = observationExtraProperty.LinearDistWt,
                mslht = observationExtraProperty.MslHt,
                NachbarExponent = observationExtraProperty.NeighborExponent,
                orientcheckval = observationExtraProperty.OrientCheckVal,
                orientfirstflag = observationExtraProperty.OrientFirstFlag,
                orientlimit = observationExtraProperty.OrientLimit,
                pres = observationExtraProperty.Pres,
                prismoffset = observationExtraProperty.PrismOffset,
                radius = observationExtraProperty.Radius,
                scale = observationExtraProperty.Scale,
                sqrdistwt = observationExtraProperty.SqrDistWt,
                sqrtdistwt = observationExtraProperty.SqrtDistWt,
                stationcall = observationExtraProperty.StationCall,
                temp = observationExtraProperty.Temp,
                testverlimit = observationExtraProperty.TestVerLimit,
                UseErrors = observationExtraProperty.UseErrors,
                usenachbar = observationExtraProperty.UseNeighbor,
                useorientlimit = observationExtraProperty.UseOrientLimit,
                vaf = observationExtraProperty.Vaf,
                vax = observationExtraProperty.Vax,
                verlimit = observationExtraProperty.VerLimit,
                vlf = observationExtraProperty.Vlf,
                vlx = observationExtraProperty.Vlx,
                vqf = observationExtraProperty.Vqf,
                vqx = observationExtraProperty.Vqx,
                CarrierWavelength = observationExtraProperty.CarrierWavelength,
                RefractionIndex = observationExtraProperty.RefractionIndex,
                weathermodel = observationExtraProperty.WeatherModel,
                driverID_TS = observationExtraProperty.DriverIdTs,
                deviceEDM_TS = observationExtraProperty.DeviceEdmTs,
                deviceName_TS = observationExtraProperty.DeviceNameTs,
                driverID_GNSS = observationExtraProperty.DriverIdGnss,
                deviceAntennaID_GNSS = observationExtraProperty.DeviceAntennaIdGnss,
                deviceName_GNSS = observationExtraProperty.DeviceNameGnss
            };
        }

        /// <summary>
        /// Copies the pin flag and node index, and turns each check record into a verifycheckrec in
        /// order, with Mode stored as acceptmode. A null VerifyCheckRecordModels list makes Select
        /// throw.
        /// </summary>
        public static verifyobject Parse(VerifyObjectModel verifyObjectModel)
        {
            return new verifyobject
            {
                includepin = verifyObjectModel.IncludePin,
                nodeindex = verifyObjectModel.NodeIndex,
                checks = verifyObjectModel.VerifyCheckRecordModels.Select(au => new verifycheckrec
                {
                    a1 = au.A1,
                    a2 = au.A2,
                    b = au.B,
                    c = au.C,
                    flagtype = au.FlagType,
                    include = au.Include,
                    nodeindex = au.NodeIndex,
                    acceptmode = au.Mode
                }).ToList()
            };
        }

        /// <summary>
        /// Builds a gpscalibrec from the calibration record in one nested initializer.
        /// GnssCalculationRecord and its GnssCheckRecord are dereferenced directly, so both must be
        /// non-null. Coordinates go through the coordinate overloads, and the collections
        /// CheckData, Parameters, SdParameters and each observation's Wgs84Quality become new
        /// arrays through ToArray.
        /// </summary>
        public static gpscalibrec Parse(GnssCalibrationRecordModel gnssCalibrationRecordModel)
        {
            // Each calibration observation becomes a calibobsrec in list order. Its adjusted,
            // plane, local, WGS84 and residual coordinates are converted through the Parse
            // overloads that match their types, and CalibratoinType maps to ctype.
            return new gpscalibrec
            {
                gcal = new gpscalculationrec
                {
                    basecoord = Parse(gnssCalibrationRecordModel.GnssCalculationRecord.BaseCoordinate),
                    baselocal = Parse(gnssCalibrationRecordModel.GnssCalculationRecord.BaseLocal),
                    basepos = gnssCalibrationRecordModel.GnssCalculationRecord.BasePosition,
                    calcht = gnssCalibrationRecordModel.GnssCalculationRecord.Calcht,
                    centroid = Parse(gnssCalibrationRecordModel.GnssCalculationRecord.Centroid),
                    chkdata = gnssCalibrationRecordModel.GnssCalculationRecord.CheckData.ToArray(),
                    ctype = gnssCalibrationRecordModel.GnssCalculationRecord.CalibrationType,
                    currentsessionindex = gnssCalibrationRecordModel.GnssCalculationRecord.CurrentSessionIndex,
                    exponent = gnssCalibrationRecordModel.GnssCalculationRecord.Exponent,
                    geoidhtapprox = gnssCalibrationRecordModel.GnssCalculationRecord.GeoidHeightApprox,
                    geoidstatus = gnssCalibrationRecordModel.GnssCalculationRecord.GeoidStatus,
                    gpscheck = new gpscheckrec
                    {
                        actcoord = Parse(gnssCalibrationRecordModel.GnssCalculationRecord.GnssCheckRecord.ActCoordinate),
                        actualcheck = gnssCalibrationRecordModel.GnssCalculationRecord.GnssCheckRecord.ActualCheck,
                        avebas = gnssCalibrationRecordModel.GnssCalculationRecord.GnssCheckRecord.AveBas,
                        aveob = gnssCalibrationRecordModel.GnssCalculationRecord.GnssCheckRecord.AveOb,
                        chkcoord = Parse(gnssCalibrationRecordModel.GnssCalculationRecord.GnssCheckRecord.ChkCoordinate),
                        hasactpos = gnssCalibrationRecordModel.GnssCalculationRecord.GnssCheckRecord.HasActPos,
                        haschkpos = gnssCalibrationRecordModel.GnssCalculationRecord.GnssCheckRecord.HasChkPos,
                        maxcheck = gnssCalibrationRecordModel.GnssCalculationRecord.GnssCheckRecord.MaxCheck,
                        startsession = gnssCalibrationRecordModel.GnssCalculationRecord.GnssCheckRecord.StartSession
                    },
                    nachbar = gnssCalibrationRecordModel.GnssCalculationRecord.Nachbar,
                    name = gnssCalibrationRecordModel.GnssCalculationRecord.Name,
                    pars = gnssCalibrationRecordModel.GnssCalculationRecord.Parameters.ToArray(),
                    s0 = gnssCalibrationRecordModel.GnssCalculationRecord.S0,
                    sdpars = gnssCalibrationRecordModel.GnssCalculationRecord.SdParameters.ToArray(),
                    usedefht = gnssCalibrationRecordModel.GnssCalculationRecord.UserDefinedHeight,
                    validparams = gnssCalibrationRecordModel.GnssCalculationRecord.ValidParameters
                },
                obs = gnssCalibrationRecordModel.CalibrationObsRecords.Select(av => new calibobsrec
                {
                    adjustcoord = Parse(av.AdjustCoordinate),
                    adjustcoordcal = Parse(av.AdjustCoordinateCal),
                    antht = av.AntennaHeight,
                    ctype = av.CalibratoinType,
                    E = av.E,
                    idtype = av.IdType,
                    localell = Parse(av.LocalEll),
                    localgeo = Parse(av.LocalGeo),
                    name = av.Name,
                    planecoord = Parse(av.PlaneCoordinate),
                    planecoordcal = Parse(av.PlaneCoordinateCal),
                    planecoordindex = av.PlaneCoordinateIndex,
                    residual = Parse(av.Residual),
                    wgs84ell = Parse(av.Wgs84Ell),
                    wgs84geo = Parse(av.Wgs84Geo),
                    wgs84qual = av.Wgs84Quality.ToArray(),
                    wt = av.Wt,
                    measuredcoordindex = av.MeasuredCoordinateIndex
                }).ToList()
            };
        }

        #endregion
    }
}
