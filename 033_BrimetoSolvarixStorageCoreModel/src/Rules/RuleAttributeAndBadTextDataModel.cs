/*
 * Rule model that extends RuleDataModel with a list of attribute names and a list of bad strings.
 * Both lists start null and are kept by reference, with no check for duplicate or empty entries.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Rules
{
    /// <summary>
    /// RuleAttributeAndBadTextDataModel
    /// </summary>
    public class RuleAttributeAndBadTextDataModel : RuleDataModel
    {
        private List<string> attributeList;

        /// <summary>
        /// AttributeList
        /// </summary>
        public List<string> AttributeList { get => this.attributeList; set => this.attributeList = value; }

        private List<string> badStringList;

        /// <summary>
        /// BadStringList
        /// </summary>
        public List<string> BadStringList { get => this.badStringList; set => this.badStringList = value; }
    }
}
