/*
 * Holds a symbol element as a SymbolElementModel of coordinates, an Id and a bounding box, and
 * turns it into transformed coordinate lists. Subclasses supply the shape through GeneratePoly,
 * and Explode runs that shape through TransformNodes. TransformNodes rebuilds TransformedBound on
 * every call, so it reflects only the latest transform. The model must be set, by the coordinate
 * constructor or a subclass, before Prime, Add or the model-based TransformNodes are used.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage.Symbol
{
    public class SymbolElement
    {
        private SymbolElementModel _symbolElementModel;
        private RectangleBoxModel _transformedBound;

        public SymbolElementModel SymbolElementModel {
            get { return _symbolElementModel; }
            protected set { _symbolElementModel = value; }
        }

        public RectangleBoxModel TransformedBound {
            get { return _transformedBound; }
            private set { _transformedBound = value; }
        }

        /// <summary>
        /// Leaves SymbolElementModel null, so subclasses that use this constructor assign the model
        /// themselves.
        /// </summary>
        public SymbolElement()
        {
        }

        /// <summary>
        /// Starts a model with one coordinate, sets Bound by widening the setboundbox box with that
        /// coordinate, and marks the bound valid.
        /// </summary>
        public SymbolElement(CoordinateModel coordinateModel, SymbolType id)
        {
            SymbolElementModel = new SymbolElementModel();
            SymbolElementModel.Id = id;
            SymbolElementModel.Coordinates = new List<CoordinateModel> {coordinateModel};
            SymbolElementModel.Bound = SolvarixCogo.setboundbox();
            SymbolElementModel.Bound = SolvarixCogo.updateboundbox(SymbolElementModel.Bound, coordinateModel);
            SymbolElementModel.ValidBound = true;
        }

        /// <summary>
        /// Copies s's Bound, Id and ValidBound into this model and gives it a new list holding s's
        /// coordinate entries, so later Add calls on either element don't change the other's list.
        /// </summary>
        public void Prime(SymbolElement s)
        {
            SymbolElementModel.Bound = s.SymbolElementModel.Bound;
            SymbolElementModel.Id = s.SymbolElementModel.Id;
            SymbolElementModel.ValidBound = s.SymbolElementModel.ValidBound;
            SymbolElementModel.Coordinates = new List<CoordinateModel>(s.SymbolElementModel.Coordinates);
        }

        /// <summary>
        /// Appends a coordinate and widens Bound to include it, leaving ValidBound as it was.
        /// </summary>
        public virtual void Add(CoordinateModel coordinateModel)
        {
            SymbolElementModel.Coordinates.Add(coordinateModel);
            SymbolElementModel.Bound = SolvarixCogo.updateboundbox(SymbolElementModel.Bound, coordinateModel);
        }

        /// <summary>
        /// Maps each coordinate of the given list, not the stored ones, through Transform2DCoord
        /// and rebuilds TransformedBound from the results. An empty list yields an empty result and
        /// the plain setboundbox box.
        /// </summary>
        public List<CoordinateModel> TransformNodes(TransformRecord transformationRec,
            List<CoordinateModel> coordinateModelList)
        {
            var transformedList = new List<CoordinateModel>();
            TransformedBound = SolvarixCogo.setboundbox();
            foreach (var coordinateModel in coordinateModelList) {
                var clone = SolvarixCogo.CloneCoordinateModel(coordinateModel);
                var t = SolvarixCogo.Transform2DCoord(transformationRec, clone);
                TransformedBound = SolvarixCogo.updateboundbox(TransformedBound, t);
                transformedList.Add(t);
            }

            return transformedList;
        }

        public List<CoordinateModel> TransformNodes(TransformRecord transformationRec)
        {
            var transformedList = new List<CoordinateModel>();
            TransformedBound = SolvarixCogo.setboundbox();
            foreach (var coordinateModel in SymbolElementModel.Coordinates) {
                var clone = SolvarixCogo.CloneCoordinateModel(coordinateModel);
                var t = SolvarixCogo.Transform2DCoord(transformationRec, clone);
                TransformedBound = SolvarixCogo.updateboundbox(TransformedBound, t);
                transformedList.Add(t);
            }

            return transformedList;
        }

        /// <summary>
        /// The base shape is empty, so base Explode returns a single empty list.
        /// </summary>
        public virtual List<CoordinateModel> GeneratePoly(TransformRecord tsym)
        {
            return new List<CoordinateModel>();
        }

        public virtual List<List<CoordinateModel>> Explode(TransformRecord tsym)
        {
            var returnList = new List<CoordinateModel>();
            var coordinateModelList = GeneratePoly(tsym);
            foreach (var tempCoordinates in TransformNodes(tsym, coordinateModelList))
                returnList.Add(tempCoordinates);
            return new List<List<CoordinateModel>> {returnList};
        }
    }
}
