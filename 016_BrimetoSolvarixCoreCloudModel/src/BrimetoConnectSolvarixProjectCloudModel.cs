/*
 * Cloud record for a project held on the connect service. Setting the project identifier also
 * writes the inherited Identifier, so generic code that reads only the base class sees the same
 * value.
 */
namespace Brimeto.Solvarix.Core.Cloud.Model
{
    public class BrimetoConnectSolvarixProjectCloudModel : SolvarixProjectCloudModel
    {
        private string _brimetoConnectProjectIdentifier;

        public string BrimetoConnectProjectIdentifier
        {
            get
            {
                return _brimetoConnectProjectIdentifier;
            }
            set
            {
                _brimetoConnectProjectIdentifier = value;
                // The copy goes one way only: a later direct write to Identifier leaves the
                // backing field unchanged, and the two values then differ.
                this.Identifier = value;
            }
        }

        public string BrimetoConnectTodoIdentifier { get; set; }

        public string BrimetoConnectFileIdentifier { get; set; }

        public string BrimetoConnectExportFolderIdentifier { get; set; }
    }
}
