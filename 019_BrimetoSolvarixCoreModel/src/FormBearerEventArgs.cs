/*
 * Event data carrying an interface reference and a bearer parameter set, where the constructor
 * builds a new GPRS_BEARER_params from the one passed in.
 */
using System;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Mathematics;

namespace Brimeto.Solvarix.Core.Model
{
    public class FormBearerEventArgs : EventArgs
    {
        public bool ReturnCode;
        public GPRS_BEARER_params BearerParams;
        public ISolvarix Intface;

        public FormBearerEventArgs(ISolvarix intface, GPRS_BEARER_params bearerParams)
        {
            Intface = intface;
            // On null input BearerParams stays null and ReturnCode is false, so handlers must
            // check BearerParams before use.
            if (null == bearerParams)
                ReturnCode = false;
            else
                BearerParams = new GPRS_BEARER_params(bearerParams);
        }
    }
}
