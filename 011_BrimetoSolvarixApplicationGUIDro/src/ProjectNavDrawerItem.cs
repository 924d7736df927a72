/*
 * Models one navigation-drawer entry, which carries a usage id plus either service and user text,
 * or a label with an optional icon resource. Instances come only from the three Create overloads,
 * and each overload sets a different subset of fields. Fields an overload does not set keep
 * String.Empty, or 0 for the drawable id. getType derives the row kind from the usage id.
 */
using System;
using Android.Graphics;

namespace Brimeto.Solvarix.Application.GUI.Droid {
    public class ProjectNavDrawerItem : IProjectNavDrawerItem {

        String mService = String.Empty;
        String mUser = String.Empty;
        String mLabel = String.Empty;
        Id mUsage;
        Int32 mDrawableId;

        /// <summary>
        /// Service/user variant: the label stays empty and the drawable id stays 0.
        /// </summary>
        public static ProjectNavDrawerItem Create(Id id, string service, string user) {
            var drawerItem = new ProjectNavDrawerItem();
            drawerItem.setUsage(id);
            drawerItem.setService(service);
            drawerItem.setUser(user);
            return drawerItem;
        }

        /// <summary>
        /// Label-and-icon variant: service and user stay String.Empty.
        /// </summary>
        public static ProjectNavDrawerItem Create(Id id, string label, int drawableId) {
            var drawerItem = new ProjectNavDrawerItem();
            drawerItem.setUsage(id);
            drawerItem.setLabel(label);
            drawerItem.setDrawableId(drawableId);
            return drawerItem;
        }

        /// <summary>
        /// Label-only variant: the drawable id stays 0, not -1 as sections and dividers return.
        /// </summary>
        public static ProjectNavDrawerItem Create(Id id, string label) {
            var drawerItem = new ProjectNavDrawerItem();
            drawerItem.setUsage(id);
            drawerItem.setLabel(label);
            return drawerItem;
        }

        void setService(String service) {
            mService = service;
        }

        public String getService() {
            return mService;
        }

        void setUser(String user) {
            mUser = user;
        }

        public String getUser() {
            return mUser;
        }

        void setLabel(String label) {
            mLabel = label;
        }

        public String getLabel() {
            return mLabel;
        }

        /// <summary>
        /// Public, unlike the other setters, so a caller can swap the icon after Create.
        /// </summary>
        public void setDrawableId(int id) {
            mDrawableId = id;
        }

        public int getDrawableId() {
            return mDrawableId;
        }

        void setUsage(Id id) {
            mUsage = id;
        }

        public Id getUsage() {
            return mUsage;
        }

        /// <summary>
        /// Only Id.UserAdministration gets its own row type. Every other usage, Id.None included,
        /// yields a plain Item.
        /// </summary>
        public NavMenuItemType getType() {
            if (mUsage == Id.UserAdministration) {
                return NavMenuItemType.UserAdministration;
            }
            return NavMenuItemType.Item;
        }
    }
}
