/*
 * Event data for a message box with title, subtitle, report texts, an icon name, a percentage and
 * a close flag, filled by the one constructor.
 */
using System;

namespace Brimeto.Solvarix.Core.Model
{
    public class MessBoxSlaveEventArgs
    {
        public String Title = "";
        public String SubTitle = "";
        public String Report = "";
        public String SubReport = "";
        public String IconName = "";
        public int percentage = -1;
        public bool Close;
        /// <summary>
        /// ShowNumbers and ShowPercent are not set by the constructor and start false.
        /// </summary>
        public bool ShowNumbers;
        public bool ShowPercent;

        public MessBoxSlaveEventArgs(String message, String title, String report, String subreport, String iconname, int percent, bool close)
        {
            Title = title;
            percentage = percent;
            Close = close;
            Report = report;
            SubReport = subreport;
            // The message argument is stored in SubTitle, since there is no separate message
            // field.
            SubTitle = message;
            IconName = iconname;
        }
    }
}
