/*
 * Rule model that holds a CompareMode and two double values. How the mode uses the values is not
 * decided in this class.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Rules
{
    /// <summary>
    /// RuleCompareDataModel
    /// </summary>
    public class RuleCompareDataModel : RuleDataModel
    {
        private CompareMode compareMode;

        /// <summary>
        /// CompareMode
        /// </summary>
        public CompareMode CompareMode { get => this.compareMode; set => this.compareMode = value; }

        /// <summary>
        /// Both values start at 0.0 and accept any double, including NaN or infinity. No order
        /// between Value1 and Value2 is enforced.
        /// </summary>
        private double value1;
        
        /// <summary>
        /// Value1
        /// </summary>
        public double Value1 { get => this.value1; set => this.value1 = value; }
        
        private double value2;
        
        /// <summary>
        /// Value2
        /// </summary>
        public double Value2 { get => this.value2; set => this.value2 = value; }
    }
}
