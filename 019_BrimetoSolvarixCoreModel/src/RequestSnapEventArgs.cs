/*
 * Event data pairing a message id with a snap mode, both set by the constructor and exposed as
 * public fields.
 */
#region

using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

#endregion

namespace Brimeto.Solvarix.Core.Model
{
    public class RequestSnapEventArgs : EventArgs
    {
        public messageid messageID;
        public snapPointMode snapMode;

        public RequestSnapEventArgs(messageid messageid, snapPointMode snap)
        {
            this.messageID = messageid;
            snapMode = snap;
        }
    }
}
