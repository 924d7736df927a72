using System;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    public class CloudEventArgs : EventArgs
    {
        /// <summary>
        /// Action and Data have private setters and no constructor sets them, so they stay at their
        /// defaults.
        /// </summary>
        public CloudEvents Action { get; private set; }
        public object Data { get; private set; }
        /// <summary>
        /// Both callbacks default to null, so a handler must check before invoking them.
        /// </summary>
        public Action<int, string> UpdateTemplateCallback { get; set; } = null;
        public Action<int, IConnectInfo, string, string, string> UploadCallback { get; set; } = null;
        public IConnectInfo ConnectInfo { get; set; }
        public string FileName { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        // The button the upload was asked from, handed back to UploadCallback (read by the app, 010).
        public int ButtonId { get; set; }
    }
}
