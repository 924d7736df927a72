/*
 * Stores a user name that starts empty and a public tidUserChanged flag; setting TidUserName does
 * not set the flag, so callers update both.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class LicensingManager
    {
        public string TidUserName
        {
            get
            {
                return tidUserName;
            }
            set
            {
                tidUserName = value;
            }
        }

        private string tidUserName = string.Empty;

        public bool tidUserChanged;
    }
}
