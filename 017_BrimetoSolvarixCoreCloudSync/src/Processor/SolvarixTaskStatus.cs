/*
 * Reports the state of a processing task as four serializable strings: a status text, the name and
 * identifier of an output file, and an error message. Each is a DataMember property over a private
 * field with no checks, so any of them may be null.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.Processor
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Only DataMember properties are serialized, each under its own property name, so renaming one
    /// changes the serialized form.
    /// </summary>
    [DataContract]
    public class SolvarixTaskStatus
    {
        private string status;
        private string outputFileName;
        private string outputFileId;
        private string errorMessage;

        [DataMember]
        public string Status 
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        [DataMember]
        public string OutputFileName 
        {
            get
            {
                return outputFileName;
            }
            set
            {
                outputFileName = value;
            }
        }

        [DataMember]
        public string OutputFileId 
        {
            get
            {
                return outputFileId;
            }
            set
            {
                outputFileId = value;
            }
        }

        [DataMember]
        public string ErrorMessage 
        {
            get
            {
                return errorMessage;
            }
            set
            {
                errorMessage = value;
            }
        }
    }
}
