/*
 * One choice offered for an upload, with its name, identifier, file name and upload type.
 */
namespace Brimeto.Solvarix.Core.Cloud.Model
{
    public class UploadOptionModel
    {
        public string Name { get; set; }

        public string Identifier { get; set; }

        public string FileName { get; set; }

        public UploadType Type { get; set; }

        /// <summary>
        /// The Name serves as display text, and is null if unset.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
