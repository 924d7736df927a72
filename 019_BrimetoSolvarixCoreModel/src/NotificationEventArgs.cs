/*
 * Carries a toast's text and ToastType to a handler; both are set only in the constructor.
 */
using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    public class NotificationEventArgs : EventArgs
    {
        public string Text { get; private set; }
        public ToastType Type { get; private set; }

        public NotificationEventArgs(string text, ToastType type)
        {
            Text = text;
            Type = type;
        }
    }
}
