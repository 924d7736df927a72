/*
 * Holds the data for an alert: its title, message and cancel text, plus a list of choice texts and
 * a list of choice actions.
 */
using System;
using System.Collections.Generic;

namespace Brimeto.Solvarix.TypesAndEnums
{
    public class ActionAlertModel
    {
        public String Title { get; set; }
        public String Message { get; set; }
        public List<String> ChoicesText { get; set; }
        public List<Action> ChoicesActions { get; set; }
        public String Cancel { get; set; }
    }
}
