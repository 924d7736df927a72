/*
 * Extends the compare rule with one attribute name, so an instance also carries CompareMode,
 * Value1, Value2 and the three RuleDataModel strings.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Rules
{
    /// <summary>
    /// RuleCompareAndAttributeDataModel
    /// </summary>
    public class RuleCompareAndAttributeDataModel : RuleCompareDataModel
    {
        private string attribute;

        /// <summary>
        /// Attribute
        /// </summary>
        public string Attribute { get => this.attribute; set => this.attribute = value; }
    }
}
