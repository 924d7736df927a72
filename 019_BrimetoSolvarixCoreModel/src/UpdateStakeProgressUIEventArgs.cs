/*
 * Carries a button label, a measured value, its error limit and a button-bar function to a
 * stakeout progress handler.
 */
using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
namespace Brimeto.Solvarix.Core.Model
{

    public class UpdateStakeProgressUIEventArgs : EventArgs
    {


        public String text = "";
        public double value = 0;
        /// <summary>
        /// Holds the enum's zero value until the constructor overwrites it.
        /// </summary>
        public M_buttonbarfunc function = 0;
        public double errorlimit = 0;
        public UpdateStakeProgressUIEventArgs(String buttontext, double actualvalue, double errorLimit , M_buttonbarfunc buttonfunc )
        {
            text = buttontext;
            errorlimit = errorLimit;
            value = actualvalue;
            function = buttonfunc;
        }
    }
}
