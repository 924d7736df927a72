namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    /// <summary>
    /// Base model class for styles.
    /// </summary>
    public abstract class StyleModel
    {
        /// <summary>
        /// Initialized to an empty string so a new style never reports a null ExternalId.
        /// </summary>
        private string externalId = string.Empty;

        /// <summary>
        /// ExternalId
        /// </summary>
        public string ExternalId { get => this.externalId; set => this.externalId = value; }

        /// <summary>
        /// Starts empty rather than null, like ExternalId.
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get => this.name; set => this.name = value; }
    }
}
