/*
 * Describes a navigation drawer entry through getters for its label, drawable id, service, user,
 * usage and menu kind, and declares the two enums those getters return.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Application.GUI.Droid
{
    public interface IProjectNavDrawerItem
    {
        string getLabel();

        int getDrawableId();

        string getService();

        string getUser();

        /// <summary>
        /// Default enum value is 0, so an unset Id reads as None.
        /// </summary>
        Id getUsage();

        NavMenuItemType getType();
    }

    public enum Id
    {
        /// <summary>
        /// Explicit numbers stay fixed if members move.
        /// </summary>
        None = 0,
        UserAdministration = 1,
        Synchronize = 2,
        About = 3,
        LogIn = 4,
        System = 5,
        General = 6,
        SyncTemplates = 7,
        Help = 8,
        /** Project List */
        ProjectList = 9,
        /** Sign Out */
        SignOut = 10,
        /** Entry Screen */
        EntryScreen = 11,
        // The project-selection menu's entries (010), which stood under no name here.
        LoginOptions = 12,
        Options = 13,
        CloudProject = 14,
        DataCollection = 15,
        FileKml = 16,
        Upgrade = 17,
        EntryPage = 18,
        CompleteCoordSetup = 19,
        Documentation = 20,
        Logout = 21,
        Exit = 22
    }

    /// <summary>
    /// Unnumbered, so members count 0 to 4 in order; inserting one renumbers those after it.
    /// </summary>
    public enum NavMenuItemType
    {
        Section,
        Item,
        Divider,
        UserAdministration,
        ProjectName,
    }
}
