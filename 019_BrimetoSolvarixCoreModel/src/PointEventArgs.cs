/*
 * Event data for a point that holds either a number with a comment, or, in code mode, a code
 * stored in the comment field with an empty number.
 */
#region Includes

using System;

#endregion

namespace Brimeto.Solvarix.Core.Model
{
    public class PointEventArgs : EventArgs
    {
        #region Fields

        public string number = string.Empty;
        public string comment = string.Empty;

        public bool newcodemode;

        #endregion

        #region Constructors

        public PointEventArgs(string Number, string Comment)
        {
            number = Number;
            comment = Comment;
        }

        /// <summary>
        /// Sets newcodemode true to mark that comment holds a code, while the two-argument
        /// constructor leaves it false.
        /// </summary>
        public PointEventArgs(string code)
        {
            number = string.Empty;
            newcodemode = true;
            comment = code;
        }

        #endregion
    }
}
