/*
 * Shows a dialog that turns Wi-Fi on if it is off, starts a scan and lists the access points whose
 * SSID contains "GNSS". Tapping one passes its ScanResult to the constructor's callback and closes
 * the dialog. A broadcast receiver, active between OnResume and OnPause, calls UpdateAdapter each
 * time scan results arrive; that refills the list and unchecks the on/off toggle, and checking the
 * toggle again starts a new scan. UpdateAdapter relies on the adapter, Wi-Fi manager and toggle
 * that OnCreateView sets up.
 */
using System;
using Android.Content;
using Android.Net.Wifi;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class WiFiSelectDialog : InSphereDialogFragment
    {
        /// <summary>
        /// Diagnostics sink from DependencyManager; it logs exceptions in ReferenceStrings and
        /// failed scan requests.
        /// </summary>
        Brimeto.Solvarix.IDiagnostics.IDiagnostics i;

        private View view;
        private ToggleButton onOff;
        private ToggleButton search;
        private ListView wifiLst;
        WifiManager wifiManager;

        public const string WifiDevice = "WifiDevice";

        private readonly BroadcastReceiverHandler broadcastReceiverHandler;
        private wifiAdapter adapter;

        /// <summary>
        /// Gets the chosen access point; it may be null because it is invoked with ?.
        /// </summary>
        readonly Action<ScanResult> action;

        public WiFiSelectDialog(Action<ScanResult> action)
        {
            i = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

            // Created once so that the same instance registered in OnResume can be unregistered in
            // OnPause.
            broadcastReceiverHandler = new BroadcastReceiverHandler(UpdateAdapter);

            this.action = action;
        }

        private void UpdateAdapter()
        {
            // Clearing first makes each broadcast replace the list instead of appending entries
            // from earlier scans.
            adapter.Clear();

            foreach (var q in wifiManager.ScanResults)
            {
                // String.Contains is ordinal and case-sensitive, so "GNSS-Rover" is listed but
                // "gnss-rover" is not.
                if (q.Ssid.Contains("GNSS"))
                {
                    adapter.Add(q);
                }
            }

            // Unchecking shows the scan has delivered results; checking the toggle again triggers
            // OnOffClick to rescan.
            onOff.Checked = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = base.OnCreateView(inflater, container, savedInstanceState);

            // The inflated layout replaces whatever the base class returned.
            view = inflater.Inflate(Resource.Layout.DialogWiFiSelect, container, false);

            Dialog.SetTitle(GetString(Resource.String.wifi_select_select_a_network));


            wifiManager = (global::Android.Net.Wifi.WifiManager)Activity.GetSystemService(global::Android.Content.Context.WifiService);
            // Wi-Fi must be on before the StartScan call below can produce results.
            if (!wifiManager.IsWifiEnabled)
                wifiManager.SetWifiEnabled(true);

            adapter = new wifiAdapter(Activity, Resource.Layout.ListItemDevice);


            search = (ToggleButton)view.FindViewById(Resource.Id.toggle1);
            onOff = (ToggleButton)view.FindViewById(Resource.Id.togglebutton);
            onOff.Click += OnOffClick;
            search.Click += SearchClick;

            // Starts checked to match the scan started a few lines below.
            onOff.Checked = true;
            wifiLst = (ListView)view.FindViewById(Resource.Id.list);
            wifiLst.Adapter = adapter;
            wifiLst.ItemClick += OnItemClick;
            // Results arrive later, through the broadcast receiver rather than a return value.
            wifiManager.StartScan();

            return view;
        }

        public override void ReferenceStrings()
        {
            try
            {
                ((TextView)view.FindViewById<ToggleButton>(Resource.Id.togglebutton)).Text = GetString(Resource.String.general_on);
                // A ToggleButton shows TextOn or TextOff by state, so setting both to one string
                // keeps the label fixed when it toggles.
                view.FindViewById<ToggleButton>(Resource.Id.togglebutton).TextOn = GetString(Resource.String.general_on);
                view.FindViewById<ToggleButton>(Resource.Id.togglebutton).TextOff = GetString(Resource.String.general_on);
                ((TextView)view.FindViewById<ToggleButton>(Resource.Id.toggle1)).Text = GetString(Resource.String.connect_wifi_search);
                view.FindViewById<ToggleButton>(Resource.Id.toggle1).TextOn = GetString(Resource.String.connect_wifi_search);
                view.FindViewById<ToggleButton>(Resource.Id.toggle1).TextOff = GetString(Resource.String.connect_wifi_search);
            }
            catch (Exception ex)
            {
                // Any failure here, such as a missing view, is logged instead of thrown.
                i.CommonDiagnostics(ex);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Pairing this with OnPause keeps the receiver running only while the dialog is in the
            // foreground.
            Activity.RegisterReceiver(broadcastReceiverHandler, new IntentFilter(WifiManager.ScanResultsAvailableAction));
        }

        public override void OnPause()
        {
            base.OnPause();
            Activity.UnregisterReceiver(broadcastReceiverHandler);
        }

        public override void OnStart()
        {
            base.OnStart();  // Important, call the base method

            // 90 percent of the screen width  :
            DisplayMetrics dm = Activity.ApplicationContext.Resources.DisplayMetrics;
            // Integer math: a width of 1080 px gives 1080 * 9 / 10 = 972.
            var width = dm.WidthPixels * 9 / 10;

            // Only when 90% of the height exceeds 90% of the width is the window made square; for
            // 1080×2340, 2106 > 972 gives 972×972, otherwise the default size stays.
            if (dm.HeightPixels * 9 / 10 > width)
            {
                var window = Dialog.Window;
                window.SetLayout(width, width);
                window.SetGravity(GravityFlags.Center); // To set the dialog in the center of the screen.
            }
        }

        private void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes the adapter's latest filtered list.
            var w = adapter.GetItem(e.Position);
            action?.Invoke(w);
            Dismiss();
        }

        private void OnOffClick(object sender, EventArgs e)
        {
            if (onOff.Checked == true)
            {
                // False means the scan request was refused; it is logged at High level and the
                // toggle stays checked.
                if (wifiManager.StartScan() == false)
                    i.CommonDiagnostics("WIFI", $"start scan failed", DiagnosticsLevel.High);
            }
        }




        /// <summary>
        /// Closes the dialog without a selection, so the callback is not invoked.
        /// </summary>
        void SearchClick(object sender, EventArgs e)
        {
            Dismiss();
        }

        // Handles Wi-Fi intent
        private class BroadcastReceiverHandler : BroadcastReceiver
        {
            private readonly Action action;

            public BroadcastReceiverHandler(Action action)
            {
                this.action = action;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                // The intent is ignored; the callback reads WifiManager.ScanResults directly.
                action();
            }
        }

        // Adapter for Wi-Fi access points
        private class wifiAdapter : ArrayAdapter<ScanResult>
        {
            public wifiAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId)
            {

            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Reuses the recycled row if one is given; the cast expects the ListItemDevice
                // layout's root to be a TextView.
                var view = (TextView)convertView;
                if (view == null)
                {
                    view = (TextView)LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.ListItemDevice, null);
                }

                var element = GetItem(position);
                view.Text = element.Ssid;
                return view;
            }
        }
    }
}
