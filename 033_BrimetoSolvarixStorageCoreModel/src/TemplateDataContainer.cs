namespace Brimeto.Solvarix.Storage.Core.Model
{
    using Symbol;
    using System.Collections.Generic;
    using System.Linq;
    using Gis;
    using GisDisplay;
    using Group;
    using Layer;
    using Styles;
    using Feature;
    using Rules;
    using GisSearch;
    using JetBrains.Annotations;

    /// <summary>
    /// contain the imported value from the template
    /// </summary>
    public class TemplateDataContainer : ITemplateDataContainer
    {
        /// <summary>
        /// list of symbol
        /// </summary>
        private readonly List<BaseSymbolModel> symbolModelList = new List<BaseSymbolModel>();

        /// <summary>
        /// list of gids
        /// </summary>
        private List<GisDefinitionModel> gisDefinitionModelList = new List<GisDefinitionModel>();

        /// <summary>
        /// list of gisSearch
        /// </summary>
        private readonly List<GisSearchDefinitionModel> gisSearchDefinitionModelList = new List<GisSearchDefinitionModel>();

        /// <summary>
        /// list of gids
        /// </summary>
        private readonly List<GisDisplayModel> gisDisplayModelList = new List<GisDisplayModel>();

        /// <summary>
        /// handle the point styles
        /// </summary>
        private readonly List<StylePointDrawModel> stylePointDrawModelList = new List<StylePointDrawModel>();

        /// <summary>
        /// The list of line draw models
        /// </summary>
        private readonly List<StyleLineDrawModel> styleLineDrawModelList = new List<StyleLineDrawModel>();

        /// <summary>
        /// The list of group used by the graphic
        /// </summary>
        private readonly List<GroupModel> groupModelList = new List<GroupModel>();

        /// <summary>
        /// The layer list of the file
        /// </summary>
        private readonly List<LayerModel> layerModelList = new List<LayerModel>();

        /// <summary>
        /// The list of vector styles used by the graphic
        /// </summary>
        private readonly List<StyleModel> styleModelList = new List<StyleModel>();

        /// <summary>
        /// The FeatureGroupModel list used by the graphic
        /// </summary>
        private readonly List<FeatureGroupModel> featureGroupModelList = new List<FeatureGroupModel>();

        /// <summary>
        /// The rules model
        /// </summary>
        private RulesModel rulesModel;

        /// <summary>
        /// Gets the list of symbol
        /// </summary>
        public List<BaseSymbolModel> SymbolModelList
        {
            get
            {
                // Every getter returns the live list, so callers that add to it change this
                // container directly.
                return this.symbolModelList;
            }
        }

        /// <summary>
        /// Gets or sets the gids list
        /// </summary>
        public List<GisDefinitionModel> GisDefinitionModelList
        {
            get
            {
                return this.gisDefinitionModelList;
            }

            // Replaces the whole list, so any earlier reference taken from the getter no longer
            // sees later additions.
            set
            {
                this.gisDefinitionModelList = value;
            }
        }

        /// <summary>
        /// Gets the gids list
        /// </summary>
        public List<GisDisplayModel> GisDisplayModelList
        {
            get
            {
                return this.gisDisplayModelList;
            }
        }

        /// <summary>
        ///  Gets the list of draw styles
        /// </summary>
        public List<StylePointDrawModel> StylePointDrawModelList
        {
            get
            {
                return this.stylePointDrawModelList;
            }
        }

        /// <summary>
        ///  Gets the list of line draw styles
        /// </summary>
        public List<StyleLineDrawModel> StyleLineDrawModelList
        {
            get
            {
                return this.styleLineDrawModelList;
            }
        }

        /// <summary>
        /// Gets the group list of the file
        /// </summary>
        public List<GroupModel> GroupModelList
        {
            get
            {
                return this.groupModelList;
            }
        }

        /// <summary>
        /// Gets the layer list of the file
        /// </summary>
        public List<LayerModel> LayerModelList
        {
            get
            {
                return this.layerModelList;
            }
        }

        /// <summary>
        /// Gets the list of vector styles
        /// </summary>
        public List<StyleModel> StyleModelList
        {
            get
            {
                return this.styleModelList;
            }
        }

        /// <summary>
        /// Gets the list of FeatureGroupModel
        /// </summary>
        public List<FeatureGroupModel> FeatureGroupModelList
        {
            get
            {
                return this.featureGroupModelList;
            }
        }

        /// <summary>
        /// Gets or sets the rules value of the file
        /// </summary>
        public RulesModel RulesModel
        {
            get
            {
                return this.rulesModel;
            }

            // This may be left null, in which case Merge skips the rules.
            set
            {
                this.rulesModel = value;
            }
        }

        /// <summary>
        /// Gets the list of gis search
        /// </summary>
        public List<GisSearchDefinitionModel> GisSearchDefinitionModelList
        {
            get
            {
                return this.gisSearchDefinitionModelList;
            }
        }

        
        /// <summary>
        /// return the layer model using his id
        /// </summary>
        /// <param name="id">id of the layer</param>
        /// <returns>the layer model</returns>
        [CanBeNull]
        public LayerModel GetLayerModel(string id)
        {
            // The match uses ExternalId with ordinal, case-sensitive equality, not the layer name.
            // It returns the first match, or null when no layer has that id.
            return this.LayerModelList.FirstOrDefault(x => x.ExternalId == id);
        }

        /// <summary>
        ///  return the index  of the layer model using his id
        /// </summary>
        /// <param name="layerModel">the layer model</param>
        /// <returns>the layermodel index  of -1 if not found</returns>
        public int GetLayerModelIndex(LayerModel layerModel)
        {
            // IndexOf matches through the model's Equals and returns -1 when the layer is absent.
            return this.LayerModelList.IndexOf(layerModel);
        }

        /// <summary>
        /// return the style model using his name
        /// </summary>
        /// <param name="styleName">name of the style</param>
        /// <returns>the style model or null if not found</returns>
        [CanBeNull]
        public StyleModel GetStyleModel(string styleName)
        {
            // The match ignores case under the invariant culture, so "Road" and "ROAD" find the
            // same style. A style with a null Name throws here, and the first match in list order
            // wins.
            return this.StyleModelList.FirstOrDefault(y => y.Name.Equals(styleName, System.StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// add the selected style point draw if not already added
        /// </summary>
        /// <param name="styleModel">the style model to check</param>
        /// <returns>the index</returns>
        public int AddStyleModel(StyleModel styleModel)
        {
            // IndexOf matches through the model's Equals, not through the style name that
            // GetStyleModel uses.
            var index = this.StyleModelList.IndexOf(styleModel);
            // This loop body runs at most once because of the break, so it acts as an if: the
            // style is appended only when IndexOf did not find it.
            while (index <= -1)
            {
                this.StyleModelList.Add(styleModel);

                break;
            }

            // The list is searched again, so the result is the existing position or, after an
            // append, Count - 1. For example, adding a new style to a list of 3 returns 3.
            return this.StyleModelList.IndexOf(styleModel);
        }

        /// <summary>
        /// merge the value of the complete list
        /// </summary>
        /// <param name="value">the container to import</param>
        public void Merge(TemplateDataContainer value)
        {
            // The ToList call materialises each filtered set before AddRange, because the filter
            // reads the same list that AddRange grows and enumerating a List while it changes
            // throws. An incoming item is kept only when no item already in the list has the same
            // name.
            this.SymbolModelList.AddRange(value.SymbolModelList.Where(m => !this.SymbolModelList.Any(z => m.Name == z.Name)).ToList());
            this.GisDefinitionModelList.AddRange(value.GisDefinitionModelList.Where(n => !this.GisDefinitionModelList.Any(aa => n.Name == aa.Name)).ToList());
            // Display models are compared through their attribute name lists element by element
            // rather than by name.
            this.GisDisplayModelList.AddRange(value.GisDisplayModelList.Where(o => !this.GisDisplayModelList.Any(ac => o.AttributeNameList.SequenceEqual(ac.AttributeNameList))).ToList());
            this.StylePointDrawModelList.AddRange(value.StylePointDrawModelList.Where(p => !this.StylePointDrawModelList.Any(ad => p.Name == ad.Name)).ToList());
            this.StyleLineDrawModelList.AddRange(value.StyleLineDrawModelList.Where(q => !this.StyleLineDrawModelList.Any(ae => q.Name == ae.Name)).ToList());
            this.GroupModelList.AddRange(value.GroupModelList.Where(r => !this.GroupModelList.Any(af => r.Name == af.Name)).ToList());
            this.LayerModelList.AddRange(value.LayerModelList.Where(s => !this.LayerModelList.Any(ag => s.Name == ag.Name)).ToList());
            this.StyleModelList.AddRange(value.StyleModelList.Where(t => !this.StyleModelList.Any(ah => t.Name == ah.Name)).ToList());
            this.FeatureGroupModelList.AddRange(value.FeatureGroupModelList.Where(u => !this.FeatureGroupModelList.Any(ai => u.Name == ai.Name)).ToList());
            // Rules are compared by TestCode and OwnerGisName joined into one string. They are
            // merged only when RulesModel is set on both containers.
            if (this.RulesModel != null && value.RulesModel != null)
            {
                this.RulesModel.RuleDataModelList.AddRange(value.RulesModel.RuleDataModelList.Where(v => !this.RulesModel.RuleDataModelList.Any(aj => v.TestCode + v.OwnerGisName == aj.TestCode + aj.OwnerGisName)).ToList());
            }
            // Search definitions are compared by DefinitionName, not by Name.
            this.GisSearchDefinitionModelList.AddRange(value.GisSearchDefinitionModelList.Where(w => !this.GisSearchDefinitionModelList.Any(ab => w.DefinitionName == ab.DefinitionName)).ToList());
        }
    }
}
