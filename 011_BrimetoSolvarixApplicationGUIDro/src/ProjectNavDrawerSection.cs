/*
 * Represents a section heading in the drawer. Only the label holds data; the other interface
 * getters return fixed values. This lets the adapter treat it like any item while getType reports
 * Section.
 */
using System;

namespace Brimeto.Solvarix.Application.GUI.Droid {
    public class ProjectNavDrawerSection : IProjectNavDrawerItem {

        String title;

        public static ProjectNavDrawerSection Create(String label) {
            var section = new ProjectNavDrawerSection();
            section.setLabel(label);
            return section;
        }

        public void setLabel(String label) {
            title = label;
        }

        public String getLabel() {
            return title;
        }

        /// <summary>
        /// Returns -1 instead of a resource id, the same value dividers return.
        /// </summary>
        public int getDrawableId() {
            return -1;
        }

        public string getService() {
            return "";
        }

        public string getUser() {
            return "";
        }

        /// <summary>
        /// Returns Id.None, so it never equals a usage id such as Id.UserAdministration.
        /// </summary>
        public Id getUsage() {
            return Id.None;
        }

        public NavMenuItemType getType() {
            return NavMenuItemType.Section;
        }
    }
}
