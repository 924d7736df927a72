/*
 * Carries an untyped payload and its sender as public fields, both stored unchecked by the
 * constructor.
 */
using System;

namespace Brimeto.Solvarix.Core.Model
{
    public class DataEventArgs : EventArgs
    {
        public object data;
        public object sender;

        public DataEventArgs(object sender, object data)
        {
            this.data = data;
            this.sender = sender;
        }
    }
}
