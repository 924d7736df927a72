/*
 * Presents a FeatureGroupModel, reached through the base's This, as a list of EscodeDefinition
 * entries. Every read of List builds a new EscodeDefinition for each FeatureModel. Add, Insert and
 * RemoveAt write straight into the group's FeatureModelList and cast each definition to
 * FeatureModel. The Add overload with many parameters chooses an EscodeDefinition constructor from
 * the default graphic type, then stores the result through the single-definition Add.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Escode
{
    public class EscodeDefinitionList : NotificationBase<FeatureGroupModel>
    {
        public string Name => this.This.Name;

        /// <summary>
        /// Each get calls ByListStore, so it costs one new EscodeDefinition per feature, and two
        /// reads return different collection objects.
        /// </summary>
        public ReadOnlyCollection<EscodeDefinition> List
        {
            get
            {
                return this.ByListStore().AsReadOnly();
            }
        }

        public EscodeDefinitionList(FeatureGroupModel featureGroupModel)
            : base(featureGroupModel)
        {
        }

        /// <summary>
        /// Each definition receives the group's Name, so every entry carries the name of the list
        /// it came from.
        /// </summary>
        private List<EscodeDefinition> ByListStore()
        {
            List<EscodeDefinition> escodeDefinitionList = new List<EscodeDefinition>();
            foreach (FeatureModel feature in this.This.FeatureModelList)
                escodeDefinitionList.Add(new EscodeDefinition(feature, this.Name));
            return escodeDefinitionList;
        }

        /// <summary>
        /// The base receives null in place of a group model, and the name is then written to
        /// This.Name.
        /// </summary>
        public EscodeDefinitionList(string listName)
            : base((FeatureGroupModel)null)
        {
            this.This.Name = listName;
        }

        public void Add(
          string codeName,
          string codeLayer,
          string gisName,
          EscodeFeature featureType,
          EscodeType codeDefaultGraphic,
          string symbolName,
          double width,
          double height,
          double rotation,
          double radius,
          bool postAdj,
          string defaultpointcode)
        {
          // EscodeType.None adds nothing and returns without error.
          if (codeDefaultGraphic == EscodeType.None)
            return;
          EscodeDefinition escodeDefinition;
          // Each graphic type uses only some of the size arguments. Circle1 takes the radius, and
          // Symbol2 takes the symbol name, height, width, rotation and postAdj. Rectangle2 takes
          // height alone, and the rest take the symbol name.
          switch (codeDefaultGraphic)
          {
            case EscodeType.Circle1:
              escodeDefinition = new EscodeDefinition(codeName, codeLayer, gisName, featureType, radius, defaultpointcode);
              break;
            case EscodeType.Symbol2:
              escodeDefinition = new EscodeDefinition(codeName, codeLayer, gisName, featureType, symbolName, height, width, rotation, postAdj, defaultpointcode);
              break;
            case EscodeType.Symbol:
              // Width acts as a flag here: a width below -0.5, such as -1, passes true, while 0 or
              // 2.5 pass false.
              escodeDefinition = new EscodeDefinition(codeName, codeLayer, gisName, featureType, height, rotation, width < -0.5, postAdj, defaultpointcode);
              break;
            case EscodeType.Arc:
            case EscodeType.Circle:
              escodeDefinition = new EscodeDefinition(codeName, codeLayer, gisName, featureType, codeDefaultGraphic, symbolName, defaultpointcode);
              break;
            default:
              // Rectangle2 is the only type in the default branch with its own constructor; any
              // other unlisted type uses the same constructor as Arc and Circle.
              if (codeDefaultGraphic == EscodeType.Rectangle2)
                escodeDefinition = new EscodeDefinition(codeName, codeLayer, gisName, featureType, defaultpointcode, height);
              else
                escodeDefinition = new EscodeDefinition(codeName, codeLayer, gisName, featureType, codeDefaultGraphic, symbolName, defaultpointcode);
              break;
          }
          this.Add(escodeDefinition);
        }

        public void Add(EscodeDefinition escodeDefinition)
        {
            this.This.FeatureModelList.Add((FeatureModel)escodeDefinition);
        }

        /// <summary>
        /// Rebuilds the whole list on each call. An exception during the read, such as an index
        /// below 0 or at or past the count, returns null instead of propagating, so callers must
        /// check for null.
        /// </summary>
        public EscodeDefinition ItemAt(int index)
        {
            try
            {
                return this.List[index];
            }
            catch
            {
                return (EscodeDefinition)null;
            }
        }

        /// <summary>
        /// The index refers to FeatureModelList, and List follows the same order.
        /// </summary>
        public void Insert(int index, EscodeDefinition escodeDefinition)
        {
            this.This.FeatureModelList.Insert(index, (FeatureModel)escodeDefinition);
        }

        public void RemoveAt(int index)
        {
            this.This.FeatureModelList.RemoveAt(index);
        }
    }
}
