/*
 * Groups feature pairs into new, changed and deleted lists. Each list starts empty, so a freshly
 * created container can be checked with Any() before anything is assigned.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
    public class UpdateContainer
    {
        #region Properties 
        /// <summary>
        /// A setter replaces the list object itself; a caller still holding the old list no longer
        /// sees what the container holds.
        /// </summary>
        private List<SolvarixFeaturePair> _newFeatures = new List<SolvarixFeaturePair>();
        public List<SolvarixFeaturePair> NewFeatures
        {
            get
            {
                return _newFeatures;
            }
            set
            {
                _newFeatures = value;
            }
        }

        private List<SolvarixFeaturePair> _changedFeatures = new List<SolvarixFeaturePair>();
        public List<SolvarixFeaturePair> ChangedFeatures
        {
            get
            {
                return _changedFeatures;
            }
            set
            {
                _changedFeatures = value;
            }
        }

        private List<SolvarixFeaturePair> _deletedFeatures = new List<SolvarixFeaturePair>();
        public List<SolvarixFeaturePair> DeletedFeatures
        {
            get
            {
                return _deletedFeatures;
            }
            set
            {
                _deletedFeatures = value;
            }
        }
        #endregion
    }
}
