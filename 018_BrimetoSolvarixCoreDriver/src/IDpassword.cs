/*
 * Holds a user ID and password pair as strings that default to empty. The two-argument constructor
 * keeps those empty defaults for any null argument, but the property setters store whatever value
 * they are given, null included.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss;

namespace Brimeto.Solvarix.Core.Driver
{
    public class IDpassword
    {
        public IDpassword()
        {
        }

        public IDpassword(string ID, string password)
        {
            if ((ID != null))
                this.id = ID;


            if ((password != null))
                this.password = password;
        }



        private string id = "";
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private string password = "";
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }
    }
}
