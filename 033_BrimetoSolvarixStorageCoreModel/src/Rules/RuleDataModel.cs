/*
 * Base rule model for every rule class in this folder, which derive from it directly or through
 * RuleCompareDataModel. Its three strings start null. RulesModel stores rules as this type, so a
 * reader must type-test an entry to reach a subclass's fields.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Rules
{
    public class RuleDataModel
    {
        private string ownerGisName;
        
        /// <summary>
        /// OwnerGisName
        /// </summary>
        public string OwnerGisName { get => this.ownerGisName; set => this.ownerGisName = value; }
        
        private string testCode;

        /// <summary>
        /// TestCode
        /// </summary>
        public string TestCode { get => this.testCode; set => this.testCode = value; }
        
        private string errorName;

        /// <summary>
        /// ErrorName
        /// </summary>
        public string ErrorName { get => this.errorName; set => this.errorName = value; }
    }
}
