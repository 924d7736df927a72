/*
 * Passes a ProjectUiCall to a UI handler, with an optional flag and text.
 */
using System;

namespace Brimeto.Solvarix.Core.Model
{
    public class ProjectUiEventArgs : EventArgs
    {
        public ProjectUiCall call;
        public bool boolean;
        /// <summary>
        /// Starts empty rather than null, so the shorter constructors leave a usable string.
        /// </summary>
        public string text = "" ;

        /// <summary>
        /// The shorter overloads leave boolean false and text empty.
        /// </summary>
        public ProjectUiEventArgs(ProjectUiCall c)
        {
            call = c;
        }
        public ProjectUiEventArgs(ProjectUiCall c, bool b)
        {
            call = c;
            boolean = b;
        }
        public ProjectUiEventArgs(ProjectUiCall c, bool b, string t)
        {
            call = c;
            boolean = b;
            text = t;
        }
    }
}
