using System;
using System.Globalization;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Tools
{
    public static class TimeBomb
    {
        private const int RemindBombDays = 30;
        private const string CONST_EXPIRY_DATE = "2023-11-13";

        /// <summary>
        /// Parsed with the invariant culture so the fixed date reads the same on every device
        /// locale.
        /// </summary>
        private static DateTime DeathDate => DateTime.ParseExact(CONST_EXPIRY_DATE, "yyyy-MM-dd", CultureInfo.InvariantCulture);

        /// <summary>
        /// Returns true if app has expired
        /// Returns false if app is still good
        /// </summary>
        public static bool Expired()
        {
            var deathDate = DeathDate;
            var today = DateTime.UtcNow;

            //Grace period after the expiry date
            deathDate = deathDate.AddDays(RemindBombDays);

            //Show a reminder during the last days before expiry
            if (deathDate > today)
            {
                // Whole days only, so 10 days 23 hours counts as 10; the dialog shows from 10 down
                // to 0.
                var daysLeft = (deathDate - today).Days;
                if (daysLeft <= 10)
                {
                    // Shown on every call made inside the window, not once per day.
                    DependencyManager.Get<INavigationManager>().ShowTimeBombDialog(daysLeft);
                }

                return false;
            }

            return true;
        }
    }
}
