/*
 * Rule model that adds one list of attribute names to RuleDataModel. The list starts null, and
 * duplicates are kept.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Rules
{
    public class RuleAttributeDataModel : RuleDataModel
    {
        private List<string> attributeNameList;

        /// <summary>
        /// AttributeNameList
        /// </summary>
        public List<string> AttributeNameList { get => this.attributeNameList; set => this.attributeNameList = value; }
    }
}
