/*
 * Groups one rule run: options, three limit rules for X, Y and Z, and a general rule list. The
 * limit slots and list entries are typed as RuleDataModel, so any subclass fits and must be cast
 * back to read its own fields. Every reference starts null, including the options and the list.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Rules
{
    public class RulesModel
    {
        private RuleOptionModel ruleOptionModel;

        /// <summary>
        /// RuleOptionModel
        /// </summary>
        public RuleOptionModel RuleOptionModel { get => this.ruleOptionModel; set => this.ruleOptionModel = value; }

        /// <summary>
        /// The X, Y and Z slots are filled independently, so any of them may stay null while the
        /// others are set.
        /// </summary>
        private RuleDataModel ruleValidationLimitModelX;

        /// <summary>
        /// RuleValidationLimitModelX
        /// </summary>
        public RuleDataModel RuleValidationLimitModelX { get => this.ruleValidationLimitModelX; set => this.ruleValidationLimitModelX = value; }

        private RuleDataModel ruleValidationLimitModelY;

        /// <summary>
        /// RuleValidationLimitModelY
        /// </summary>
        public RuleDataModel RuleValidationLimitModelY { get => this.ruleValidationLimitModelY; set => this.ruleValidationLimitModelY = value; }

        private RuleDataModel ruleValidationLimitModelZ;

        /// <summary>
        /// RuleValidationLimitModelZ
        /// </summary>
        public RuleDataModel RuleValidationLimitModelZ { get => this.ruleValidationLimitModelZ; set => this.ruleValidationLimitModelZ = value; }

        /// <summary>
        /// The list may hold the same instance twice, or the same objects as the X, Y and Z slots,
        /// since nothing here prevents it.
        /// </summary>
        private List<RuleDataModel> ruleDataModelList;

        /// <summary>
        /// RuleDataModelList
        /// </summary>
        public List<RuleDataModel> RuleDataModelList { get => this.ruleDataModelList; set => this.ruleDataModelList = value; }
    }
}
