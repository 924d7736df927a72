using System;
using System.Collections.Generic;

namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// An error result is flagged by IsError, and the messages for the user are carried in
    /// MessageList.
    /// </summary>
    public class LicensingResult
    {

        /// <summary>
        /// ignore/fail state of this request.  If this is TRUE, nasty font should be shown to user possibly.  In onStartTrial, license probably has already been sent so it is less of a concern.
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        /// Gets or sets the user info write a message (contains new line chars contains message).
        /// </summary>
        /// <value>The user info force write message.</value>
        public List<String> MessageList { get; set; }
    }
}
