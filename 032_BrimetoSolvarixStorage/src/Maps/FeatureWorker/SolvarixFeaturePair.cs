/*
 * Holds one feature's local GIS record together with its optional graphic, a Feature and an eTag
 * string; these pairs fill the new, changed and deleted lists that CollectSyncContainer passes on
 * to add, change or delete.
 */
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using FenraLor.Features.API;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
    public class SolvarixFeaturePair
    {
        #region Properties 
        private string _eTag;
        public string eTag { get => _eTag; set => _eTag = value; }

        private Feature feature;
        public Feature Feature { get => feature; set => feature = value; }

        private GisRecordModel gisModel;
        public GisRecordModel GisModel { get => gisModel; set => gisModel = value; }

        private BaseGraphicModel graphicModel;
        public BaseGraphicModel GraphicModel { get => graphicModel; set => graphicModel = value; }

        #endregion

        #region Constructors 

        public SolvarixFeaturePair(GisRecordModel model)
        {
            GisModel = model;
        }

        /// <summary>
        /// Chains to the one-argument constructor, so GisModel is set before GraphicModel; Feature
        /// and eTag stay null until assigned.
        /// </summary>
        public SolvarixFeaturePair(GisRecordModel gisModel, BaseGraphicModel graphicModel) : this(gisModel)
        {
            GraphicModel = graphicModel;
        }

        #endregion
    }
}
