/*
 * Holds one static escode definition bank reference, initially null.
 */
using Brimeto.Solvarix.Core.Model.Escode;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class iFeatureEdit_Statics
    {
        public static EscodeDefinitionBank CodebankCopy = null;

    }
}
