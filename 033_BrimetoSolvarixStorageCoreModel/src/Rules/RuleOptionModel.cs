/*
 * Four independent boolean options for rule runs, all false until set. The class does not check
 * combinations, so all sixteen settings are accepted.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Rules
{
    /// <summary>
    /// RuleOptionModel
    /// </summary>
    public class RuleOptionModel
    {
        /// <summary>
        /// A plain flag that has no effect on the other three options here.
        /// </summary>
        private bool onlyNewChanged;
        
        /// <summary>
        /// OnlyNewChanged
        /// </summary>
        public bool OnlyNewChanged { get => this.onlyNewChanged; set => this.onlyNewChanged = value; }
        
        private bool checkLimits;
        
        /// <summary>
        /// CheckLimits
        /// </summary>
        public bool CheckLimits { get => this.checkLimits; set => this.checkLimits = value; }
        
        private bool faster;
        
        /// <summary>
        /// Faster
        /// </summary>
        public bool Faster { get => this.faster; set => this.faster = value; }
        
        private bool stoppable;
        
        /// <summary>
        /// Stoppable
        /// </summary>
        public bool Stoppable { get => this.stoppable; set => this.stoppable = value; }
    }
}
