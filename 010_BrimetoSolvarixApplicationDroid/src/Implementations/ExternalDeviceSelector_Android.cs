/*
 * Lets the user pick a TCP, Bluetooth or Wi-Fi device through a dialog on the current activity,
 * then hands the choice to the matching communicator provider. Each request method builds a dialog
 * around a callback and shows it. The provider is initialized only when the dialog invokes that
 * callback.
 */
using System;
using Android.Bluetooth;
using Android.Net.Wifi;
using AndroidX.Fragment.App;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Driver.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
	  public class ExternalDeviceSelector_Android : IExternalDeviceSelector
	  {

			private readonly IDiagnostics.IDiagnostics _syDiagnostics;
			public ExternalDeviceSelector_Android(IDiagnostics.IDiagnostics diagnostics)
			{
				  _syDiagnostics = diagnostics;
			}

			/// <summary>
			/// A new transaction is begun on every read, so each Show call gets its own transaction
			/// from whichever activity is current at that moment.
			/// </summary>
			private FragmentTransaction FragmentTransaction => SolvarixApplication.CurrentActivity.SupportFragmentManager.BeginTransaction();

			public void OnTCPDeviceRequest(TCPCommunicatorProvider tcpCommunicatorProvider)
			{
				  TCPInputDialog tcpInputDialog = new TCPInputDialog((device_ip, device_port) =>
				  {

						tcpCommunicatorProvider.IntializeCommunicator(device_ip, device_port);
				  });

				  tcpInputDialog.Show(FragmentTransaction, "TCP_Select");
			}

			public void OnBluetoothDeviceRequest(BluetoothCommunicatorProvider bluetoothCommunicatorProvider)
			{
				  BluetoothSelectDialog bluetoothDialog = new BluetoothSelectDialog(device =>
				  {
						bluetoothCommunicatorProvider.IntializeCommunicator(device, SolvarixApplication.CurrentActivity);
				  });

				  // If showing the Bluetooth dialog fails, the error is reported to diagnostics at
				  // Minimal level and not rethrown. The provider then stays uninitialized.
				  try
				  {
						bluetoothDialog.Show(FragmentTransaction, "Bluetooth_Select");

				  }
				  catch (Exception e)
				  {
						_syDiagnostics.CommonDiagnostics(e, "OnBluetoothDeviceRequest fails: Data:" + e.Data, DiagnosticsLevel.Minimal);

				  }

			}

			public void OnWIFIDeviceRequest(WiFiCommunicatorProvider wiFiCommunicatorProvider)
			{

				  WiFiSelectDialog wifiDialog = new WiFiSelectDialog((wifiDevice) =>
				  {
						// The Wi-Fi manager is looked up when the user picks a device, not when
						// the dialog opens.
						var wifiManager = (WifiManager)SolvarixApplication.CurrentActivity.GetSystemService("wifi");
						wiFiCommunicatorProvider.IntializeCommunicator(wifiDevice, wifiManager, SolvarixApplication.CurrentActivity);
				  });

				  wifiDialog.Show(FragmentTransaction, "Wifi_Select");
			}
	  }
}
