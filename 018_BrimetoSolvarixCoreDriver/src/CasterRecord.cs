using System;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// Caster record built from a list of split fields. It can be written back as a CAS line and
    /// sorts by country code, then by caster name.
    /// </summary>
    public class CasterRecord :IComparable
    {
        public CasterRecord() 
        {
        }

        public CasterRecord(ref System.Collections.Generic.List<string> list)
        {
            string text;


            if (list != null)
            {
                // At least 8 fields are needed for the main block. If there are fewer, every field
                // keeps its empty default.
                if (list.Count > 7)
                {

                    this.DomainIP = list[0];
                    this.PortNumber = list[1];
                    this.CasterName = list[2];
                    this.Operator = list[3];


                    text = list[4];
                    // Any '1' anywhere in the field counts as true, so "0" or an empty field gives
                    // false.
                    this.UsesGGA = (text.IndexOf('1') >= 0);
                    this.CountryCode = list[5];
                    this.LatNorth = list[6];
                    this.LonEast = list[7];
                }
                    // The fallback fields are read on their own check, so a list of 10 or more
                    // always fills them.
                    if (list.Count > 9) {
                        
                    this.FallbackDomainIP = list[8];
                    this.FallbackPortNumber = list[9];
                }
                
            }

        }


        /// <summary>
        /// The domain of the caster minus the leading //
        /// </summary>
        public string DomainIP = "";
        /// <summary>
        /// The port number of the caster
        /// </summary>
        public string PortNumber = "";
        /// <summary>
        /// list[2] the caster name
        /// </summary>
        public string CasterName = "";
        /// <summary>
        /// list[3] the name of the entity providing the caster, if available
        /// </summary>
        public string Operator = "";
        /// <summary>
        /// list[4] indicates if thsi caster uses the user- provided position in the GGA string (not currently used by EMPOWER.NET)
        /// </summary>
        public bool UsesGGA;
        /// <summary>
        /// list[5] country code, not currently used
        /// </summary>
        public string CountryCode = "";
        /// <summary>
        /// list[6] closest latitude to the caster (not currently used)
        /// </summary>
        public string LatNorth = "";
        /// <summary>
        /// list[7] closest longitude to the caster (not currently used)
        /// </summary>
        public string LonEast = "";
        /// <summary>
        /// list[8] fallback domain IP address for the caster, not currently used by EMPOWER.NET
        /// </summary>
        public string FallbackDomainIP = "";
        /// <summary>
        /// list[9] fallback port number, not currently used by EMPOWER.NET
        /// </summary>
        public string FallbackPortNumber = "";
        /// <summary>
        /// Provides a way to save the stream type across sessions of the caster toolbox
        /// </summary>
        public streamtype Stream;
        /// <summary>
        /// Provides a way to determine if the caster is user-created or created by NTRIP, and allows editing if the caster is user-created
        /// </summary>
        public bool UserDefined;


        public string CasterLine()
        {
            string result;
            // Fields are joined with ';' and nothing is escaped, so a ';' inside a value shifts
            // every later field when the line is split again.
            result = "CAS;" + DomainIP + ";" + PortNumber + ";" + CasterName + ";" + Operator + ";" + (this.UsesGGA ? "1" : "0") +
                         ";" + CountryCode + ";" + LatNorth + ";" + LonEast + ";" + FallbackDomainIP + ";" + FallbackPortNumber;
            return result;
        }


        /// <summary>
        /// Stream and UserDefined are copied too, even though CasterLine does not write them.
        /// </summary>
        public void copyfrom(CasterRecord cr)
        {
            DomainIP = cr.DomainIP;
            PortNumber = cr.PortNumber;
            CasterName = cr.CasterName;
            Operator = cr.Operator;
            UsesGGA = cr.UsesGGA;
            CountryCode = cr.CountryCode;
            LatNorth = cr.LatNorth;
            LonEast = cr.LonEast;
            FallbackDomainIP = cr.FallbackDomainIP;
            FallbackPortNumber = cr.FallbackPortNumber;
            Stream = cr.Stream;
            UserDefined = cr.UserDefined;

        }

        public int CompareTo(object obj)
        {
            if (obj is CasterRecord)
            {
                CasterRecord otherCaster = (CasterRecord)obj;
                // Comparison ignores case through ToUpper and uses the current culture. A null
                // CountryCode or CasterName throws.
                int nCountryCompare = this.CountryCode.ToUpper().CompareTo(otherCaster.CountryCode.ToUpper());
                if (nCountryCompare != 0)
                    return nCountryCompare;
                else
                    return this.CasterName.ToUpper().CompareTo(otherCaster.CasterName.ToUpper());
            }
            else
                throw new ArgumentException("object is not a CasterRecord!!!");
        }

    }
}
