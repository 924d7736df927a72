/*
 * Holds a result built from one file name, with a to-delete list that starts empty and a saved
 * flag that starts false.
 */
namespace Brimeto.Solvarix.Storage.Pdt11
{
    using System.Collections.Generic;

    public class Many2OneResult
    {
        public Many2OneResult(string pdtFileName)
        {
            PdtName = pdtFileName;
            ToDeleteList = new List<string>();
            SavedOk = false;
        }

        public string PdtName { get; }
        /// <summary>
        /// Callers add entries to this list, since the getter-only property cannot be reassigned.
        /// </summary>
        public List<string> ToDeleteList { get; }
        public bool SavedOk { get; set; }
    }
}
