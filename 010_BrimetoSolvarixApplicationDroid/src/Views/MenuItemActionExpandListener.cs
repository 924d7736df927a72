/*
 * Controls expand and collapse for two menu action items, told apart by item id; only those two
 * may expand. Collapsing the first id also sends a SearchViewCollapsed signal. If NotifyOnCollapse
 * is set and ActionCollapsed has subscribers, they get code 0 and the collapse goes ahead.
 */
namespace Brimeto.Solvarix.Application.Droid.Views {
    internal class MenuItemActionExpandListener : Java.Lang.Object, Android.Views.IMenuItemOnActionExpandListener {
        public bool NotifyOnCollapse {
            get {
                return this.notifyOnCollapse;
            }
            set {
                this.notifyOnCollapse = value;
            }
        }
        public event System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> ActionCollapsed;
        public bool OnMenuItemActionCollapse(Android.Views.IMenuItem item) {
            int itemId = item.ItemId;
            if (itemId == 2131231139) {
                Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix.SendGeneralSignalPlus(this, Brimeto.Solvarix.Core.Model.GeneralSignalPlus.SearchViewCollapsed, null);
            } else if (itemId != 2131231795) {
                return false;
            }
            // NotifyOnCollapse starts true. When it is false, or nobody subscribes, the code falls
            // through to the mode check below.
            if (this.ActionCollapsed != null && this.NotifyOnCollapse) {
                this.ActionCollapsed.Invoke(this, new Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs(true, 0));
                return true;
            }
            // In EditGeometricObject or CustomPoint mode, subscribers get code 1, even when
            // NotifyOnCollapse is false. Returning false keeps the item expanded; in any other
            // mode it collapses silently.
            if (Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.mainButtonMode == Brimeto.Solvarix.Core.Model.TypesAndEnums.MainButtonMode.EditGeometricObject
                || Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.mainButtonMode == Brimeto.Solvarix.Core.Model.TypesAndEnums.MainButtonMode.CustomPoint) {
                this.ActionCollapsed?.Invoke(this, new Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs(true, 1));
                return false;
            }
            return true;
        }
        public bool OnMenuItemActionExpand(Android.Views.IMenuItem item) {
            return item.ItemId == 2131231795 || item.ItemId == 2131231139;
        }
        private bool notifyOnCollapse = true;
        public MenuItemActionExpandListener() {
        }
    }
}
