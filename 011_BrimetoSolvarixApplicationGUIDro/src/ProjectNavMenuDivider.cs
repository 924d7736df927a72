/*
 * Represents a divider row in the drawer. Create is the only way to get one, because the
 * constructor is private. Every getter returns a constant, and getType reports Divider.
 */
using System;

namespace Brimeto.Solvarix.Application.GUI.Droid {
    public class ProjectNavMenuDivider : IProjectNavDrawerItem {

        readonly Id mId;
        readonly string mLabel;
        readonly bool mIsDeviceAdministrator;

        ProjectNavMenuDivider() {
        }

        public static ProjectNavMenuDivider Create() {
            return new ProjectNavMenuDivider();
        }

        public String getLabel() {
            return mLabel;
        }

        /// <summary>
        /// Returns -1 instead of a resource id, as sections do.
        /// </summary>
        public int getDrawableId() {
            return -1;
        }

        public NavMenuItemType getType() {
            return NavMenuItemType.Divider;
        }

        public string getService() {
            return "";
        }

        public string getUser() {
            return "";
        }

        /// <summary>
        /// Returns Id.None, so it never matches a usage id such as Id.UserAdministration.
        /// </summary>
        public Id getUsage() {
            return Id.None;
        }
    }
}
