/*
 * Extends the AppCompat drawer toggle so other code can subscribe to drawer close, open, slide and
 * state changes as C# events. Each override raises its event first and then calls the base
 * implementation. The base call keeps ActionBarDrawerToggle's own handling of the drawer.
 */
using Android.App;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;

namespace Brimeto.Solvarix.Application.GUI.Droid {
    public class SolvarixActionBarDrawerToggle : ActionBarDrawerToggle {
        /// <summary>
        /// Calls the base overload that takes the activity, the drawer layout and two string
        /// resources for the open and close content descriptions.
        /// </summary>
        public SolvarixActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes) : base(activity, drawerLayout, openDrawerContentDescRes, closeDrawerContentDescRes) {
        }

        public event ActionBarDrawerChangedEventHandler DrawerClosed;
        public event ActionBarDrawerChangedEventHandler DrawerOpened;
        public event ActionBarDrawerChangedEventHandler DrawerSlide;
        public event ActionBarDrawerChangedEventHandler DrawerStateChanged;

        public override void OnDrawerClosed(View drawerView) {
            // The null check skips raising the event when no handler is subscribed.
            if (DrawerClosed != null) {
                DrawerClosed(this, new ActionBarDrawerEventArgs() {DrawerView = drawerView});
            }
            // Calling base after the event keeps the toggle's own close handling, such as updating
            // its indicator.
            base.OnDrawerClosed(drawerView);
        }

        public override void OnDrawerOpened(View drawerView) {
            if (DrawerOpened != null) {
                DrawerOpened(this, new ActionBarDrawerEventArgs() {DrawerView = drawerView});
            }
            base.OnDrawerOpened(drawerView);
        }

        /// <summary>
        /// Called repeatedly during a drag. slideOffset runs from 0 when closed to 1 when fully
        /// open, so handlers should stay cheap.
        /// </summary>
        public override void OnDrawerSlide(View drawerView, float slideOffset) {
            if (DrawerSlide != null) {
                DrawerSlide(this, new ActionBarDrawerEventArgs() {DrawerView = drawerView, SlideOffset = slideOffset});
            }
            base.OnDrawerSlide(drawerView, slideOffset);
        }

        /// <summary>
        /// newState is one of DrawerLayout's idle, dragging or settling constants. DrawerView stays
        /// unset because this callback supplies no view.
        /// </summary>
        public override void OnDrawerStateChanged(int newState) {
            if (DrawerStateChanged != null) {
                DrawerStateChanged(this, new ActionBarDrawerEventArgs() {NewState = newState});
            }
            base.OnDrawerStateChanged(newState);
        }
    }
}
