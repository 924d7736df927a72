using System;

namespace Brimeto.Solvarix.Core.Cloud.Exceptions
{
    /// <summary>
    /// A cloud operation that failed, with a message for the user.
    /// </summary>
    public class SolvarixException : Exception
    {
        public SolvarixException(string message) : base(message)
        {
        }

        public SolvarixException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
