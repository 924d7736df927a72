/*
 * Holds one configurable button bar entry: the function it triggers, a key, a position, and image
 * and text resource ids. Each public property reads and writes a private lower-case auto-property
 * of the same name.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.ButtonBar
{
    public class ButtonConfigurationModel
    {
        private M_buttonbarfunc buttonbarFunc;
        public M_buttonbarfunc MButtonBarFunction
        {
            get
            {
                return buttonbarFunc;
            }
            set
            {
                buttonbarFunc = value;
            }
        }
        private string key { get; set; }
        public string Key { get => key; set => key = value; }

        /// <summary>
        /// The public wrappers add no checks, so a null string or any int, including negatives, is
        /// stored as given.
        /// </summary>
        private int postition { get; set; }
        public int Postition { get => postition; set => postition = value; }
        private string image { get; set; }
        /// <summary>
        /// Resource id
        /// </summary>
        public string Image { get => image; set => image = value; }
        private string text { get; set; }
        /// <summary>
        /// Resource string id
        /// </summary>
        public string Text { get => text; set => text = value; }
    }
}
