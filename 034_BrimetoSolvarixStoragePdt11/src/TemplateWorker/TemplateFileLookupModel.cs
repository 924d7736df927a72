namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    /// <summary>
    /// Model that associates version of template with its files
    /// </summary>
    public class TemplateFileLookupModel
    {
        /// <summary>
        /// A version of PDT template
        /// <remarks>Now only supported for version 1.0.11</remarks>
        /// </summary>
        public Core.Types.TemplateVersion TemplateVersion { get; set; } = Core.Types.TemplateVersion.Pdt11;

        /// <summary>
        /// Gets or sets Name of the file that contains the name of template
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets symbol editor file name
        /// </summary>
        public string Symbol { get; set; }

        /// <summary>
        /// Gets or sets GIS editor file name
        /// </summary>
        public string Gis { get; set; }

        /// <summary>
        /// Gets or sets GIS editor's display file name
        /// </summary>
        public string GisDisplay { get; set; }

        /// <summary>
        /// Gets or sets GIS editor's rules file name
        /// </summary>
        public string Rules { get; set; }

        /// <summary>
        /// Gets or sets GIS editor's search settings file name
        /// </summary>
        public string GisSearch { get; set; }

        /// <summary>
        /// Gets or sets feature editor's file name
        /// </summary>
        public string Feature { get; set; }

        /// <summary>
        /// Like the other file name properties except LanguageLocal, Xtt has no initializer, so it
        /// stays null until it is set. Code that reads it should allow for null rather than expect
        /// an empty string.
        /// </summary>
        public string Xtt { get; set; }

        /// <summary>
        /// Gets or sets state of continuity file name
        /// </summary>
        public string Sof { get; set; }

        /// <summary>
        /// Gets or sets layer editor's file name
        /// </summary>
        public string Layer { get; set; }

        /// <summary>
        /// Gets or sets point editor's file name
        /// </summary>
        public string Point { get; set; }

        /// <summary>
        /// Gets or sets line editor's file name
        /// </summary>
        public string Line { get; set; }

        /// <summary>
        /// Gets or sets line-style editor's file name
        /// </summary>
        public string Lsg { get; set; }

        /// <summary>
        /// Gets or sets local language editor file name
        /// </summary>
        public string LanguageLocal { get; set; } = string.Empty;
    }
}
