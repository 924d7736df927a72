using System;
using System.Globalization;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// Country filter for the caster list: the casters file names countries by their three-letter
    /// ISO codes, the location service by two-letter ones.
    /// </summary>
    internal class RTKServiceFilter
    {
        /// <summary>
        /// The three-letter ISO code of a two-letter one ("DE" gives "DEU"); empty when the code is
        /// missing or unknown.
        /// </summary>
        public string ThreeLettersISOCountryCode(string twoLetterCode)
        {
            if (string.IsNullOrEmpty(twoLetterCode)) return string.Empty;
            try
            {
                return new RegionInfo(twoLetterCode).ThreeLetterISORegionName;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }
    }
}
