/*
 * Rule model with three integer lists and one GIS name. CompTypeCodeList and CompareTypeCodeList
 * are separate fields, so setting one never changes the other.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Rules
{
    /// <summary>
    /// RuleGisTypeListDataModel
    /// </summary>
    public class RuleGisTypeListDataModel : RuleDataModel
    {
        /// <summary>
        /// Like CompTypeCodeList and CompareTypeCodeList, this starts null and keeps duplicates.
        /// </summary>
        private List<int> sourceCodeTypeList;

        /// <summary>
        /// SourceCodeTypeList
        /// </summary>
        public List<int> SourceCodeTypeList { get => this.sourceCodeTypeList; set => this.sourceCodeTypeList = value; }

        private List<int> compTypeCodeList;

        /// <summary>
        /// CompTypeCodeList
        /// </summary>
        public List<int> CompTypeCodeList { get => this.compTypeCodeList; set => this.compTypeCodeList = value; }
        
        /// <summary>
        /// This single name is stored apart from the inherited OwnerGisName, and the two may hold
        /// different values.
        /// </summary>
        private string gisName;

        public string GisName { get => this.gisName; set => this.gisName = value; }

        private List<int> compareTypeCodeList;

        /// <summary>
        /// CompareTypeCodeList
        /// </summary>
        public List<int> CompareTypeCodeList { get => this.compareTypeCodeList; set => this.compareTypeCodeList = value; }
    }
}
