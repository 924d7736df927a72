/*
 * Keeps a static ShowParseErrors flag shared by all instances, and each constructor call resets
 * that flag to false. HandleGPSbadCalc picks message text by source code in pairs: 1 or 2 for a
 * lookup error, 3 or 4 for an index error, and 7 or 8 for a missing OSTN02 file, each followed by
 * info. Any other source leaves the text empty.
 */
using Brimeto.Solvarix.Core.Utils;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class ErrorMessages
    {
        private static bool showParseErrors;

        public static bool ShowParseErrors
        {
            get
            {
                return ErrorMessages.showParseErrors;
            }
            set
            {
                ErrorMessages.showParseErrors = value;
            }
        }

        public void HandleGPSbadCalc(string info, int source)
        {
            string str = string.Empty;
            switch (source)
            {
                case 1:
                case 2:
                    str = "Transformation Look Up Error " + info;
                    break;
                case 3:
                case 4:
                    str = "Transformation Index Error " + info;
                    break;
                case 7:
                case 8:
                    str = "ERROR: Unable to find OSTN02 adjustment file: " + info;
                    break;
            }
        }

        /// <summary>
        /// Constructing any instance overwrites the shared flag, so an earlier ShowParseErrors =
        /// true is lost.
        /// </summary>
        public ErrorMessages()
        {
            ErrorMessages.ShowParseErrors = false;
        }
    }
}
