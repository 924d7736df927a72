/*
 * A dialog fragment that lists Bluetooth devices and hands the one the user taps to the callback
 * given to the constructor. A scan (from the scan toggle or a returning enable-Bluetooth request)
 * first asks to enable Bluetooth if needed, then adds paired devices, then checks the GPS setting
 * before starting discovery. The handler for broadcast intents adds devices as they are found,
 * keeps the scan toggle in step with discovery state, and can schedule one more scan pass on a
 * timer. All device additions go through a single address-based de-duplication step, so the list
 * never holds the same address twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using static Android.Bluetooth.BluetoothAdapter;
using AppResources = Brimeto.Solvarix.Application.GUI.Droid.Resource;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	public class BluetoothSelectDialog : InSphereDialogFragment
	{
		private class BroadcastReceiver : global::Android.Content.BroadcastReceiver
		{
			private readonly Action<BroadcastReceiver, Context, Intent> _del;

			protected internal BroadcastReceiver(Action<BroadcastReceiver, Context, Intent> del)
			{
				_del = del;
			}

			public override void OnReceive(Context context, Intent intent)
			{
				_del(this, context, intent);
			}
		}

		/// <summary>
		/// Backs the list view with a plain device list that the dialog mutates directly, then
		/// calls NotifyDataSetChanged itself.
		/// </summary>
		private class ListView_DeviceListAdapter : BaseAdapter<BluetoothDevice>
		{
			private readonly Activity _parent;

			private readonly List<BluetoothDevice> _deviceList = new List<BluetoothDevice>();

			private Activity Activity => _parent;

			public List<BluetoothDevice> DeviceList => _deviceList;

			public ListView_DeviceListAdapter(Activity activity)
			{
				_parent = activity;
			}

			/// <summary>
			/// The item id is just the row index, so ids are not stable across list changes.
			/// </summary>
			public override long GetItemId(int position)
			{
				return position;
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				BluetoothDevice bluetoothDevice = DeviceList[position];
				if (bluetoothDevice == null)
				{
					return null;
				}
				// Reuses a recycled row when one is given; otherwise it inflates a new row. Any
				// row that is not a TextView yields null instead of a view.
				View view = convertView ?? (Activity.LayoutInflater.Inflate(AppResources.Layout.SimpleListItem, parent, attachToRoot: false) as TextView);
				if (!(view is TextView textView))
				{
					return null;
				}
				textView.Text = bluetoothDevice.Name;
				return textView;
			}

			public override int Count => DeviceList.Count;

			public override BluetoothDevice this[int position] => DeviceList[position];
		}

		private const int REQUEST_ENABLE_BT = 1;

		private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diag = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

		private readonly ILocationSettingManager _locationSettingManager = DependencyManager.Get<ILocationSettingManager>();

		private readonly Action<BluetoothDevice> _deviceSelectCB;

		private ToggleButton _toggleButtonBtScan;

		private ToggleButton _toggleButtonCancel;

		private ListView _deviceListView;

		private BluetoothAdapter _btAdapter;

		private BroadcastReceiver _receiver;

		private ListView_DeviceListAdapter _adapter;

		private View _view;

		private System.Timers.Timer _timer;

		/// <summary>
		/// Counts scan passes, starting at 1. The handler uses the value 2 to recognise the
		/// discovery started by the first pass.
		/// </summary>
		private int _pass = 1;

		/// <summary>
		/// Set once the GPS-settings prompt has been shown in the current scan, so a second GPS
		/// check dismisses the dialog instead of prompting again.
		/// </summary>
		private bool _enableGps;

		public BluetoothSelectDialog(Action<BluetoothDevice> action)
		{
			_deviceSelectCB = action;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			Dialog.SetTitle(Resources.GetString(Brimeto.Solvarix.Application.GUI.Droid.Resource.String.bt_device_select));
			_view = inflater.Inflate(Brimeto.Solvarix.Application.GUI.Droid.Resource.Layout.BluetoothSelect, container, attachToRoot: false);
			if (_view == null)
			{
				throw new Java.Lang.NullPointerException();
			}
			_toggleButtonBtScan = _view.FindViewById<ToggleButton>(Brimeto.Solvarix.Application.GUI.Droid.Resource.Id.BluetoothDeviceSelect_Scan);
			if (_toggleButtonBtScan != null)
			{
				_toggleButtonBtScan.Click += ToggleButtonBtScan_Click;
			}
			_toggleButtonCancel = _view.FindViewById<ToggleButton>(Brimeto.Solvarix.Application.GUI.Droid.Resource.Id.BluetoothDeviceSelect_Cancel);
			if (_toggleButtonCancel != null)
			{
				_toggleButtonCancel.Click += ToggleButtonCancel_Click;
			}
			_adapter = new ListView_DeviceListAdapter(Activity);
			_deviceListView = _view.FindViewById<ListView>(Brimeto.Solvarix.Application.GUI.Droid.Resource.Id.DeviceListView);
			if (_deviceListView != null)
			{
				ListView deviceListView = _deviceListView;
				deviceListView.Adapter = (IListAdapter)(object)_adapter;
				deviceListView.ItemClick += DeviceListView_ItemClick;
			}
			// Takes the system default adapter. It can be null, which DoDeviceScan treats like
			// disabled Bluetooth.
			_btAdapter = DefaultAdapter;
			_pass = 1;
			return _view;
		}

		public override void OnPause()
		{
			base.OnPause();
			if (_receiver != null)
			{
				try
				{
					Activity.UnregisterReceiver(_receiver);
					_receiver = null;
				}
				catch (Exception ex)
				{
					_diag.CommonDiagnostics(ex);
				}
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			try
			{
				if (_timer != null)
				{
					_timer.Stop();
					_timer.Dispose();
					_timer = null;
				}
				if (_btAdapter == null)
				{
					return;
				}
				if (_btAdapter.IsDiscovering)
				{
					_btAdapter.CancelDiscovery();
				}
				if (_receiver != null)
				{
					Activity.UnregisterReceiver(_receiver);
				}
			}
			catch (Exception ex)
			{
				_diag.CommonDiagnostics(ex);
			}
		}

		public override void OnStart()
		{
			base.OnStart();
			FragmentActivity activity = base.Activity;
			DisplayMetrics displayMetrics = ((activity != null) ? activity.ApplicationContext?.Resources?.DisplayMetrics : null);
			if (displayMetrics != null)
			{
				// Sizes the dialog as a square at 90% of the screen width, but only when 90% of
				// the height is larger. For example, 1080x2340 gives 972, and 2106 > 972, so the
				// dialog is set to 972x972; in landscape the layout is left alone.
				int dialogSize = displayMetrics.WidthPixels * 9 / 10;
				if (displayMetrics.HeightPixels * 9 / 10 > dialogSize)
				{
					Window window = Dialog.Window;
					if (window != null)
					{
						window.SetLayout(dialogSize, dialogSize);
						window.SetGravity(GravityFlags.Center);
					}
				}
			}
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			// -1 is the Android OK result. The scan is skipped only when the enable-Bluetooth
			// request (code 1) came back with anything else; every other case rescans.
			if (!(requestCode != 1) && -1 != resultCode)
			{
				return;
			}
			try
			{
				DoDeviceScan();
			}
			catch
			{
				//ignored
			}
		}

		public override void ReferenceStrings()
		{
		}

		private void DeviceListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// Stops any running discovery before the callback runs, so the chosen device is handed
			// over with the adapter no longer scanning.
			if (_btAdapter.IsDiscovering)
			{
				_btAdapter.CancelDiscovery();
			}

			var btDevice = _adapter.DeviceList[e.Position];
			_deviceSelectCB?.Invoke(btDevice);
			Dismiss();
		}

		private void ToggleButtonBtScan_Click(object sender, EventArgs e)
		{
			if (_toggleButtonBtScan.Checked)
			{
				// A scan already in progress is left to continue. Otherwise the list, the pass
				// counter and the GPS-prompt flag are all reset before a fresh scan.
				if (_btAdapter.IsDiscovering)
				{
					return;
				}

				_adapter.DeviceList.Clear();
				((BaseAdapter)(object)_adapter).NotifyDataSetChanged();
				_pass = 1;
				_enableGps = false;
				DoDeviceScan();
				return;
			}
			if (_btAdapter.IsDiscovering)
			{
				_btAdapter.CancelDiscovery();
			}
		}

		private void ToggleButtonCancel_Click(object sender, EventArgs e)
		{
			if (_btAdapter != null && _btAdapter.IsDiscovering)
			{
				_btAdapter.CancelDiscovery();
			}
			Dismiss();
		}

		private void DoDeviceScan()
		{
			Intent intent = null;
			if (_btAdapter == null || !_btAdapter.IsEnabled)
			{
				// Asks the system to turn on Bluetooth. The result returns through
				// OnActivityResult with request code 1, which calls this method again.
				intent = new Intent("android.bluetooth.adapter.action.REQUEST_ENABLE");
				StartActivityForResult(intent, 1);
			}
			else
			{
				if (_btAdapter.BondedDevices == null)
				{
					return;
				}
				// Paired devices are listed straight away, before the GPS check, so they show up
				// even if discovery never starts.
				foreach (BluetoothDevice bondedDevice in _btAdapter.BondedDevices)
				{
					AddUnique(bondedDevice);
				}
				if (!CheckGps())
				{
					return;
				}
				_diag.GNSSDiagnostics("DoDeviceScan", "Pass " + _pass);
				_toggleButtonBtScan.Checked = true;
				if (_btAdapter.IsDiscovering)
				{
					_btAdapter.CancelDiscovery();
				}
				// Discovery is restarted from scratch, with one immediate retry if the first start
				// reports failure.
				if (!_btAdapter.StartDiscovery())
				{
					_btAdapter.StartDiscovery();
				}
				_pass++;
			}
		}

		private bool CheckGps()
		{
			// Returns true only when the GPS setting is already on. Otherwise it returns false and
			// this scan stops here.
			if (_locationSettingManager.GpsSettingEnabled)
			{
				return true;
			}

			if (_enableGps)
			{
				// The user was already prompted once and GPS is still off. The dialog closes only
				// if the list holds no device at all; any paired or found device keeps it open.
				if (!Enumerable.Any<BluetoothDevice>((IEnumerable<BluetoothDevice>)_adapter.DeviceList, (Func<BluetoothDevice, bool>)((BluetoothDevice btDevice) => btDevice != null)))
				{
					Dismiss();
				}
				return false;
			}
			_enableGps = true;
			// Shows the GPS prompt with DoDeviceScan as its callback, so the scan can run again
			// after the prompt.
			_locationSettingManager.ShowGpsSettingsAlert(DoDeviceScan, true);
			return false;
		}

		private void ReceiverHandler(BroadcastReceiver sender, Context context, Intent intent)
		{
			string action = intent.Action;
			_diag.GNSSDiagnostics("BluetoothSelectDialog: OnReceive " + action);
			if (action == "android.bluetooth.device.action.FOUND")
			{
				if (!(intent.GetParcelableExtra("android.bluetooth.device.extra.DEVICE") is BluetoothDevice bluetoothDevice))
				{
					return;
				}
				AddUnique(bluetoothDevice);
			}
			else if ("android.bluetooth.adapter.action.DISCOVERY_FINISHED" == action)
			{
				// Discovery ended, so the scan toggle is unchecked to match.
				if (_toggleButtonBtScan.Checked)
				{
					_toggleButtonBtScan.Checked = false;
				}
			}
			else
			{
				// Only a discovery start that arrives while the toggle is unchecked is handled
				// past this point.
				if ("android.bluetooth.adapter.action.DISCOVERY_STARTED" != action || _toggleButtonBtScan.Checked)
				{
					return;
				}
				_toggleButtonBtScan.Checked = true;
				// After the first pass, DoDeviceScan has raised _pass to 2. In that case one more
				// scan is scheduled 10 seconds later, run on the UI thread because the timer fires
				// on a worker thread.
				if (_pass != 2)
				{
					return;
				}
				_timer = new System.Timers.Timer(10000.0);
				_timer.AutoReset = false;
				_timer.Elapsed += delegate
				{
					Activity?.RunOnUiThread(DoDeviceScan);
				};
				_timer.Enabled = true;
			}
		}

		private void AddUnique(BluetoothDevice device)
		{
			// Devices are matched by address, so the same device reported by both the paired set
			// and discovery appears only once.
			if (!Enumerable.Any<BluetoothDevice>((IEnumerable<BluetoothDevice>)_adapter.DeviceList, (Func<BluetoothDevice, bool>)((BluetoothDevice listItem) => string.Equals(listItem.Address, device.Address))))
			{
				_adapter.DeviceList.Add(device);
				((BaseAdapter)(object)_adapter).NotifyDataSetChanged();
			}
		}
	}
}
