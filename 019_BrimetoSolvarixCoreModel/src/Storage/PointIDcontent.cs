namespace Brimeto.Solvarix.Core.Model.Storage
{
    /// <summary>
    /// tells what data to display in a point ID where relevant
    /// </summary>
    public enum pointIDcontent
    {
        
        /// <summary>
        /// The explicit values 0 to 3 are likely stored, so renumbering would change saved
        /// settings.
        /// </summary>
        blank = 0,
        numbersonly = 1,
        alphaonly = 2,
        alphaplusnumbers = 3
    }
}
