using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Feature
{
    /// <summary>
    /// Named group of features. Both fields start non-null: Name as an empty string and the list as
    /// an empty list. The setters still accept null.
    /// </summary>
    public class FeatureGroupModel
    {
        /// <summary>
        /// Identity of the entry while the app runs (a new one per instance, kept by copies), so
        /// an entry can be found again whatever its name.
        /// </summary>
        public string Guid { get; set; } = System.Guid.NewGuid().ToString();

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// The group and the caller share this list instance, so edits through either one affect
        /// both.
        /// </summary>
        public List<FeatureModel> FeatureModelList
        {
            get
            {
                return featureModelList;
            }
            set
            {
                featureModelList = value;
            }
        }

        private string name = string.Empty;
        private List<FeatureModel> featureModelList = new List<FeatureModel>();
    }
}
