/*
 * Runs the GNSS settings screen: OnCreateView builds a helper from the parent fragment manager and
 * activity, inflates the layout and wires six buttons to click handlers. The quality, collection
 * mode and CRS handlers first check the VeKosNrw state on the injected ISolvarix and show a
 * not-supported message instead of calling the helper. RTK and receiver clicks go straight to the
 * helper. The CRS OK button calls the hosting activity through MainActivityCallback, which is
 * stored when the attaching context implements it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using GuiResource = Brimeto.Solvarix.Application.GUI.Droid.Resource;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public class GNSSFragment : SolvarixPropertyFragment
    {
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private readonly ISolvarix solvarix;
        /// <summary>
        /// Stays null when the attaching context does not implement MainActivityCallback; only
        /// CRSOkClick reads it.
        /// </summary>
        private MainActivityCallback mainActivityCallback;
        private View view;
        private GNSSPropertiesHelper propertiesHelper;

        public GNSSFragment()
        {
            // Both services are resolved once per fragment instance, at construction, so they are
            // ready before any lifecycle method or click handler runs.
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            solvarix = DependencyManager.Get<ISolvarix>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The helper is created here, before the handlers below are attached, so every handler
            // can use it.
            propertiesHelper = new GNSSPropertiesHelper(ParentFragmentManager, Activity);
            // The base result is replaced by the inflated layout two lines later; only that layout
            // is returned.
            view = base.OnCreateView(inflater, container, savedInstanceState);
            diagnostics.CommonDiagnostics("Fragment", "GNSS Properties started", DiagnosticsLevel.Info);
            view = inflater.Inflate(2131427487, container, false);

            // Exact type comparison, so a subclass of MainActivity gets no status and action bar
            // padding.
            if (Activity.GetType() == typeof(MainActivity))
            {
                view = StatusAndActionBarPadding(view);
            }

            ((View)view.FindViewById<SolvarixButton>(GuiResource.Id.GNSSQuality)).Click += new EventHandler(GNSSQualityClick);
            ((View)view.FindViewById<SolvarixButton>(GuiResource.Id.GNSSCollectionMode)).Click += new EventHandler(GNSSCollectionModeClick);
            ((View)view.FindViewById<SolvarixButton>(GuiResource.Id.GNSSrtk)).Click += new EventHandler(GNSSRTKClick);
            ((View)view.FindViewById<SolvarixButton>(GuiResource.Id.GNSScrs)).Click += new EventHandler(GNSSCRSClick);
            ((View)view.FindViewById<SolvarixButton>(GuiResource.Id.GNSSReceiver)).Click += new EventHandler(GNSSReceiverClick);
            ((View)view.FindViewById<SolvarixButton>(GuiResource.Id.CRS_OK)).Click += new EventHandler(CRSOkClick);
            return view;
        }

        public override void ReferenceStrings()
        {
        }

        public override void BackToScreen()
        {
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            // The Context overload below also sets the callback; this version check stops the
            // Activity overload from doing so on API levels above 22.
            if ((int)global::Android.OS.Build.VERSION.SdkInt <= 22)
            {
                this.SetMainActivityCallback(activity);
            }
        }

        public override void OnAttach(Context activity)
        {
            base.OnAttach(activity);
            this.SetMainActivityCallback(activity);
        }

        private void SetMainActivityCallback(Context context)
        {
            try
            {
                // The type test guards the cast, so a context that does not implement the
                // interface leaves the field unchanged.
                if (context is GNSSFragment.MainActivityCallback)
                {
                    this.mainActivityCallback = (context as GNSSFragment.MainActivityCallback);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged to GNSS diagnostics with an empty message and not rethrown,
                // so attaching goes on.
                this.diagnostics.GNSSDiagnostics(ex, "");
            }
        }

        private void GNSSQualityClick(object sender, EventArgs e)
        {
            // In VeKosNrw mode, quality, collection mode and CRS are blocked unless admin mode is
            // on. RTK and receiver settings are always allowed.
            if (this.solvarix.IsInVeKosNrw() && !this.solvarix.IsInVeKosNrwAdminMode())
            {
                this.solvarix.SendShowNotSupportedMessage();
                return;
            }
            this.propertiesHelper.GNSSQualityClicked();
        }

        private void GNSSCollectionModeClick(object sender, EventArgs e)
        {
            if (this.solvarix.IsInVeKosNrw() && !this.solvarix.IsInVeKosNrwAdminMode())
            {
                this.solvarix.SendShowNotSupportedMessage();
                return;
            }
            this.propertiesHelper.GNSSCollectModeClicked();
        }

        private void GNSSRTKClick(object sender, EventArgs e)
        {
            this.propertiesHelper.GNSSRTKClicked();
        }

        private void GNSSCRSClick(object sender, EventArgs e)
        {
            if (this.solvarix.IsInVeKosNrw() && !this.solvarix.IsInVeKosNrwAdminMode())
            {
                this.solvarix.SendShowNotSupportedMessage();
                return;
            }
            this.propertiesHelper.GNSSCRSClicked();
        }

        private void GNSSReceiverClick(object sender, EventArgs e)
        {
            this.propertiesHelper.GNSSReceiverClicked();
        }

        private void CRSOkClick(object sender, EventArgs e)
        {
            // Depends on the callback captured in SetMainActivityCallback during attach.
            this.mainActivityCallback.ShowMapView();
        }

        /// <summary>
        /// The hosting activity implements this so the fragment can ask it to switch to the map
        /// view.
        /// </summary>
        public interface MainActivityCallback
        {
            void ShowMapView();
        }
    }
}
