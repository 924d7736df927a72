/*
 * Rule model whose GisName is a list of strings rather than the single string of the same name in
 * RuleGisTypeListDataModel.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Rules
{
    /// <summary>
    /// RuleMultiGisDataModel
    /// </summary>
    public class RuleMultiGisDataModel : RuleDataModel
    {
        private List<string> gisName;

        public List<string> GisName { get => this.gisName; set => this.gisName = value; }
    }
}
