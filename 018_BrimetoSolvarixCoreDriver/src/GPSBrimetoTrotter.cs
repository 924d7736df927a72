/*
 * Fixes the capability flags of the inherited precision SDK driver (no GSM, GPRS or radio link,
 * but a source table) and returns a fixed SSI driver library name.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Portable;
using Brimeto.Ssi.Interfaces.Gnss.Portable;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// Abstract and without state of its own, so a concrete subclass must supply the rest.
    /// </summary>
    public abstract class GPSBrimetoTrotter : GPS_Dev_BrimetoPrecisionSDKParent
    {

        /// <summary>
        /// Passes all three arguments straight to the base constructor.
        /// </summary>
        protected GPSBrimetoTrotter(ISolvarix iface, StakeoutModel stakeout, Model.TypesAndEnums.ApplicationManager application) : base(iface, stakeout, application)
        {
        }


        /// <summary>
        /// Constant false, like supportsGPRS and supportsRADIO below.
        /// </summary>
        public override bool supportsGSM
        {
            get
            {
                return false;
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// The only flag here that returns true.
        /// </summary>
        public override bool givesSourceTable
        {
            get
            {
                return true;
            }
        }

        public override bool supportsRADIO
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Constant, so every subclass reports this library unless it overrides the property again.
        /// </summary>
        protected override string SsiDriverDLL
        {
            get
            {
                return "Brimeto.Ssi.Driver.CarpoBased.SP80.Android";
            }
        }
    }
}
