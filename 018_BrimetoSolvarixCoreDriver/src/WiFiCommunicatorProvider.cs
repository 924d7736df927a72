/*
 * Lets callers pick a Wi-Fi device and then talk to it over a TCP socket. The provider builds one
 * WiFiCommunicator up front and passes itself to an injected device selector.
 * IntializeCommunicator stores the scan result, Wi-Fi manager and context on that same
 * communicator and raises CommunicatorReady. Connect joins open networks, waits for connectivity,
 * opens a socket to the DHCP server address on Port and starts a listener thread that raises
 * MessageReceived for each read. PushMessage writes to that socket on the caller's thread, and
 * Disconnect stops the listener and closes the socket.
 */
namespace Brimeto.Solvarix.Core.Driver
{
    using System;
    using Android.Content;
    using Android.Net;
    using Android.Net.Wifi;
    using Java.IO;
    using Java.Net;
    using Brimeto.Solvarix.IDiagnostics;
    using Brimeto.Solvarix.Core.Driver.Interfaces;
    using Brimeto.Solvarix.DependencyInjection;
    using System.Threading;
    using Brimeto.Ssi.Connection;
    using Brimeto.Solvarix.Core.Driver.Droid;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Holds a single communicator for its whole lifetime; each IntializeCommunicator call
    /// reconfigures that instance instead of creating a new one.
    /// </summary>
    public class WiFiCommunicatorProvider : ICommunicatorProvider
    {
        /// <summary>
        /// Resolved once through DependencyManager, so the selector must be registered before the
        /// provider is constructed.
        /// </summary>
        private readonly IExternalDeviceSelector _externalDeviceSelector;
        /// <summary>
        /// Created in the constructor with the parameterless overload, so Manager, ScanResult and
        /// Context stay null and Port stays 0 until someone sets them.
        /// </summary>
        private WiFiCommunicator _communicator;
        private EventHandler<CommunicatorArgs> _communicatorReady;
        private ConnectionType _connectionType;

        public WiFiCommunicatorProvider()
        {
            this._externalDeviceSelector = DependencyManager.Get<IExternalDeviceSelector>();
            this._communicator = new WiFiCommunicator();
        }
    
        public void SelectDevice()
        {
            // Only hands this provider to the selector; the communicator is configured and
            // announced later, when IntializeCommunicator runs.
            this._externalDeviceSelector.OnWIFIDeviceRequest(this);
        }

        /// <summary>
        /// A plain delegate property rather than an event, so assigning a handler replaces any
        /// handler set before.
        /// </summary>
        public  EventHandler<CommunicatorArgs> CommunicatorReady { get { return _communicatorReady; } set { _communicatorReady = value; } }

        public ICommunicator Communicator { get { return _communicator; } }

        public ConnectionType ConnectionType { get { return _connectionType; } private set { _connectionType = value; } }		

      

        /// <summary>
        /// Port is not touched here, so the communicator keeps whatever port it already had, 0
        /// unless a caller set it.
        /// </summary>
        public void IntializeCommunicator(ScanResult scanResult, WifiManager manager, Context context)
        {
            _communicator.Manager = manager;
            
           
            // The Android ScanResult is wrapped in a SolvarixScanResult before it is stored.
            _communicator.ScanResult = new SolvarixScanResult(scanResult);
            _communicator.Context = context;

            // Raised synchronously on the calling thread, passing the same instance that the
            // Communicator property returns.
            this.CommunicatorReady(this, new CommunicatorArgs(this._communicator));
        }

        /// <summary>
        /// Owns one TCP socket and one listener thread; Manager, ScanResult, Context and Port must
        /// all be set before Connect is called.
        /// </summary>
        public class WiFiCommunicator : IWiFiCommunicator
        {
            private readonly IDiagnostics _diagnostics;
            
            private SolvarixScanResult _scanResult;

            private WifiManager _manager;
             
            private Context _context;

            /// <summary>
            /// Shared by Connect, the listener thread, PushMessage, Disconnect and Dispose.
            /// </summary>
            private Socket _socket;
            private Thread _listenerThread;
            /// <summary>
            /// Volatile so that the listener thread sees the flag Disconnect sets without caching a
            /// stale value.
            /// </summary>
            private volatile bool _wiFiListenerThreadCanceled;
            private ConnectionState _connectionState;
            private EventHandler<MessageReceivedArgs> _messageReceived;
            private EventHandler<ConnectionStateChangedEventArgs> _connectionStateChanged;
            
            private int _port;
            /// <summary>
            /// Same as the next overload, except that the raw Android scan result is wrapped first.
            /// </summary>
            public WiFiCommunicator(ScanResult scanResult, WifiManager manager, Context context, int port)
            {
                _diagnostics = DependencyManager.Get<IDiagnostics>();
                this.Manager = manager;
                this.ScanResult = new SolvarixScanResult(scanResult);
                this.Context = context;
                this.Port = port;
            }

            public WiFiCommunicator(SolvarixScanResult scanResult, WifiManager manager, Context context, int port)
            {
                _diagnostics = DependencyManager.Get<IDiagnostics>();
                this.Manager = manager;
                this.ScanResult = scanResult;
                this.Context = context;
                this.Port = port;
            }

            /// <summary>
            /// Leaves every connection setting unset, so the properties must be filled before
            /// Connect.
            /// </summary>
            public WiFiCommunicator()
            {
                _diagnostics = DependencyManager.Get<IDiagnostics>();
            }
            #region ITCPCommunicator members

            /// <summary>
            /// Blocks the caller for at least 5 seconds and up to about 15 more while polling
            /// connectivity. Returns true only when a connected socket exists and the listener
            /// thread has started. Every exception is logged and turns into false.
            /// </summary>
            public bool Connect()
            {
                bool result = false;                
                try
                {
                    // Only networks with no WEP, PSK or EAP marker get a configuration added here;
                    // for the others the method goes straight to the wait and the socket attempt.
                    if (getNetworkSecurityStateFor(ScanResult).Equals("OPEN", StringComparison.OrdinalIgnoreCase))
                    {
                        WifiConfiguration wifiConfig = new WifiConfiguration();
                        wifiConfig.Bssid = ScanResult.Bssid; 
                        // WifiConfiguration expects an ASCII SSID wrapped in double quotes.
                        wifiConfig.Ssid = "\"" + ScanResult.Ssid + "\"";
                        wifiConfig.Priority = 1;
                        wifiConfig.AllowedAuthAlgorithms.Set((int)AuthAlgorithmType.Open); 
                        wifiConfig.AllowedKeyManagement.Set((int)KeyManagementType.None);
                        wifiConfig.AllowedGroupCiphers.Set((int)GroupCipherType.Ccmp);
                        wifiConfig.AllowedGroupCiphers.Set((int)GroupCipherType.Tkip);

                        // Failures of Disconnect, EnableNetwork and Reconnect are only logged; the
                        // method carries on either way.
                        if (!Manager.Disconnect())
                            _diagnostics.GNSSDiagnostics("WiFiCommunication", "disconnect failed");

                        var networkID = Manager.AddNetwork(wifiConfig);

                        if (!Manager.EnableNetwork(networkID, true))
                            _diagnostics.GNSSDiagnostics("WiFiCommunication", "connect failed");

                        if (!Manager.Reconnect())
                            _diagnostics.GNSSDiagnostics("WiFiCommunication", "reconnect failed");
                    }

                    // Gives the association a fixed head start before the connection info is read
                    // and logged.
                    System.Threading.Thread.Sleep(5000);

                    var wifi_info = Manager.ConnectionInfo;

                    _diagnostics.GNSSDiagnostics("WiFiCommunication", " " + wifi_info);
                    _diagnostics.GNSSDiagnostics("WIFI supplicant state", wifi_info.SupplicantState==null?"": wifi_info.SupplicantState.ToString());

                    if (!Manager.IsWifiEnabled)
                        _diagnostics.GNSSDiagnostics("WiFiCommunication", "PingSupplicant failure");

                    int counter = 0;
                    // Polls every 100 ms for at most 150 rounds, about 15 seconds, and stops early
                    // once the active network is connected. If it never connects, the socket
                    // attempt still goes ahead.
                    while (!pingSupplicant() && (counter < 150))
                    {
                        Thread.Sleep(100);
                        counter++;
                    }

                    // Create socket.
                    try
                    {
                        // The Java Socket constructor connects immediately. An IOException is only
                        // printed, so this call leaves _socket unassigned and the null check below
                        // reports failure.
                        _socket = new Socket(getBroadcastAddress(), Port);
                       
                        _diagnostics.GNSSDiagnostics("WiFiCommunication", "Ip: "+_socket.InetAddress);
                    }
                    catch (IOException e)
                    {
                        e.PrintStackTrace();
                    }
                    
                    // Start listener thread.
                    if (_socket == null)
                    {
                        result = false;
                        _diagnostics.GNSSDiagnostics("WiFiCommunication", "Creating socket failed!");
                    }
                    else if (_socket.IsConnected)
                    {
                        // Cleared before the thread starts so that a flag left set by an earlier
                        // Disconnect does not end the new listener at once.
                        _wiFiListenerThreadCanceled = false;
                        _listenerThread = new Thread(this.WiFiListener);
                        _listenerThread.Start();
                        result = true;
                    }
                }
                catch (Exception excp)
                {
                    _diagnostics.GNSSDiagnostics(excp, "");
                }
                
                return result;
            }


            /// <summary>
            /// Despite its name, asks ConnectivityManager whether the active network exists and is
            /// connected; it never queries the supplicant.
            /// </summary>
            private bool pingSupplicant()
            {
                var connManager = (ConnectivityManager)Context.GetSystemService(Context.ConnectivityService);
                var networkInfo = connManager.ActiveNetworkInfo;
                return networkInfo != null && networkInfo.IsConnected;
            }

            /// <summary>
            /// Get the address of the DHCP server.
            /// </summary>
            /// <returns></returns>
            private InetAddress getBroadcastAddress()
            {
                // DhcpInfo packs the address into an int with the first octet in the low byte. For
                // example, 0x0101A8C0 gives quads C0, A8, 01, 01, which is 192.168.1.1.
                byte[] quads = null;
                int k = 0;
                var dhcp = Manager.DhcpInfo;
                if (dhcp != null)
                {
                    int broadcast = dhcp.ServerAddress;

                    quads = new byte[4];
                    // Shifts by 0, 8, 16 and 24 bits and masks each time, so quads comes out in
                    // network order.
                    for (k = 0; k < 4; k++)
                    {
                        quads[k] = (byte)((broadcast >> k * 8) & 0xFF);
                    }

                    return InetAddress.GetByAddress(quads);
                }

                return InetAddress.GetByAddress(null);
            }

            /// <summary>
            /// Message receiver.
            /// </summary>
            private void WiFiListener()
            {
                _diagnostics.GNSSDiagnostics("WiFiCommunication", "brimeto.jssi.android.communicators.WIFICommunicator.wifiListener.new Runnable() {...}.run()");

                const int prefixLen = 0;

                byte[] bytes = new byte[1024 + prefixLen];
                int noOfReadBytes = 0;

                // Makes sure the loop-entry message is logged only on the first pass.
                bool local = true;

                while (!_wiFiListenerThreadCanceled)
                {
                    if (local)
                    {
                        _diagnostics.GNSSDiagnostics("WiFiCommunication", "while (!_wiFiListenerThreadCanceled)");
                        local = false;
                    }

                    try
                    {
                        if (_socket.IsConnected)
                        {
                            if (_socket.InputStream != null)
                            {
                                // Blocks until data arrives, the peer closes the stream (-1) or
                                // the socket is shut down or closed.
                                noOfReadBytes = _socket.InputStream.Read(bytes, 0, bytes.Length);

                                // Dispatch the message if something is read.
                                if (-1 != noOfReadBytes)
                                {
                                    if (MessageReceived != null)
                                    {
                                        // Handler exceptions are caught per message, so a failing
                                        // subscriber does not stop the loop.
                                        try
                                        {
                                            MessageReceived(this /* sender */, new MessageReceivedArgs(bytes, noOfReadBytes));
                                        }
                                        catch (Exception e)
                                        {
                                            _diagnostics.GNSSDiagnostics(e, "");
                                        }
                                    }
                                }
                                else
                                {
                                    // -1 means the peer closed its side. Error is raised only when
                                    // the stop was not asked for, so a deliberate Disconnect does
                                    // not report a fault.
                                    _diagnostics.GNSSDiagnostics("WiFiCommunication", "_socket.InputStream.read = -1");
                                    if (!_wiFiListenerThreadCanceled)
                                        ConnectionState = ConnectionState.Error;
                                    break;
                                }
                            }
                            else
                                break;
                        }
                        else
                            break;
                    }
                    catch (Java.Net.SocketTimeoutException timeoutExcep)
                    {
                        // A read timeout is logged and the loop keeps reading, because the
                        // connection may still be alive.
                        _diagnostics.GNSSDiagnostics(timeoutExcep, "");
                        timeoutExcep.PrintStackTrace();
                        /* In Java SocketTimeoutException extends InterruptedIOException not IOException.
                         * InterruptedIOException is thrown when an operation performed on the socket was interrupted before completion.
                         * Note that this exception need not necessarily mean that the connection is lost. */
                    }
                    catch (Exception excp)
                    {
                        // Disconnect closes the socket while Read is blocked, which makes Read
                        // throw; the cancel flag tells that expected exit apart from a real loss.
                        if (!_wiFiListenerThreadCanceled)
                        {
                            _diagnostics.GNSSDiagnostics(excp, "");
                            /* In Android the read throws IOException when connection is lost. */
                            ConnectionState = ConnectionState.Error;
                        }
                        break;
                    }
                }

                _diagnostics.GNSSDiagnostics("WiFiCommunication", "Listener loop exited.");
            }
            
            /// <summary>
            /// Tests the modes from last to first (EAP, then PSK, then WEP) and returns the first
            /// one found. Capabilities of "[WPA2-PSK-CCMP][ESS]" give "PSK", and "[ESS]" gives
            /// "OPEN".
            /// </summary>
            private string getNetworkSecurityStateFor(SolvarixScanResult scanResult)
            {
                string result = scanResult.Capabilities;
                string[] securityModes = { "WEP", "PSK", "EAP" };

                for (int i = securityModes.Length - 1; i >= 0; --i)
                {
                    if (result.Contains(securityModes[i]))
                    {
                        return securityModes[i];
                    }
                }
                return "OPEN";
            }

            /// <summary>
            /// Same teardown as Disconnect; no separate cancellation of an in-progress Connect
            /// exists.
            /// </summary>
            public bool CancelConnect()
            {
                return this.Disconnect();
            }
            
            /// <summary>
            /// The flag is set first so that the exceptions a closing socket causes in the listener
            /// are not reported as Error. Then the socket is shut down and closed, the listener
            /// joined, and Wi-Fi disconnected.
            /// </summary>
            public bool Disconnect()
            {
                bool result = false;
                
                _wiFiListenerThreadCanceled = true;

                /** 
                 * The exception thrown in Xamarin =>
                 * System.Net.Sockets.SocketException: A blocking operation was interrupted by a call to WSACancelBlockingCall
                 * System.Net.Sockets.Socket.Close (Int32 timeout)
                 * 
                 * We have to call ShutdownInput and ShutdownOutput before closing
                 * — otherwise a TCP RST packet will be sent when the test application terminates.
                 * The SocketException arises due to this RST being sent when the _listenerThread is blocked on read function.
                 * TCP RST cause both read() or write() to immediately fail.
                 * */

                if (_socket != null)
                {
                    // A failed shutdown is only printed, and closing is still attempted below.
                    try
                    {
                        _socket.ShutdownInput();
                        _socket.ShutdownOutput();
                    }
                    catch (IOException excep)
                    {
                        excep.PrintStackTrace();
                    }
                }

                if (_socket != null)
                {
                    try
                    {
                        // Closes this socket and releases allocated resources. Also closes the associated Input and Output Streams
                        _socket.Close();
                        _socket = null;
                    }
                    catch (IOException excep)
                    {
                        excep.PrintStackTrace();
                    }
                }

                try
                {
                    // Waits at most 3 seconds, and result becomes true even if the thread is still
                    // running then. If Connect never started a listener, _listenerThread is null,
                    // the exception is logged and the method returns false.
                    _listenerThread.Join(3000);
                    _listenerThread = null;
                    result = true;
                }
                catch (Exception excp)
                {
                    _diagnostics.GNSSDiagnostics(excp, "");
                }

                // Runs whatever happened above, dropping the Wi-Fi association as well as the
                // socket.
                Manager.Disconnect();

                return result;
            }
            
            /// <summary>
            /// Writes synchronously on the caller's thread and does nothing when no socket exists.
            /// Write and Flush errors are not caught here and reach the caller.
            /// </summary>
            public void PushMessage(Byte[] message)
            {
                // Send message only if the sender has started.
                if (_socket != null)
                {
                    if (null != _socket.OutputStream)
                    {
                        _socket.OutputStream.Write(message, 0, message.Length);
                        _socket.OutputStream.Flush();
                    }
                }
            }

            #endregion

            #region IProvider members

            /// <summary>
            /// A plain delegate property, so assigning a handler replaces the current one rather
            /// than adding to it.
            /// </summary>
            public EventHandler<MessageReceivedArgs> MessageReceived { get { return _messageReceived; } set { _messageReceived = value; } }

            #endregion

            public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged
            {
                // A lock-free add: it combines the handler with a snapshot and retries if another
                // thread changed the field before CompareExchange swapped it in.
                add
                {
                    EventHandler<ConnectionStateChangedEventArgs> initialConnectionStateChanged;
                    EventHandler<ConnectionStateChangedEventArgs> desiredConnectionStateChanged;
                    do
                    {
                        initialConnectionStateChanged = _connectionStateChanged;
                        desiredConnectionStateChanged = (EventHandler<ConnectionStateChangedEventArgs>)Delegate.Combine(initialConnectionStateChanged, value);
                    }
                    while (initialConnectionStateChanged != Interlocked.CompareExchange(ref _connectionStateChanged, desiredConnectionStateChanged, initialConnectionStateChanged));
                }
                // Same retry pattern as add, using Delegate.Remove, so concurrent subscribe and
                // unsubscribe calls do not lose each other's changes.
                remove
                {
                    EventHandler<ConnectionStateChangedEventArgs> initialConnectionStateChanged;
                    EventHandler<ConnectionStateChangedEventArgs> desiredConnectionStateChanged;
                    do
                    {
                        initialConnectionStateChanged = _connectionStateChanged;
                        desiredConnectionStateChanged = (EventHandler<ConnectionStateChangedEventArgs>)Delegate.Remove(initialConnectionStateChanged, value);
                    }
                    while (initialConnectionStateChanged != Interlocked.CompareExchange(ref _connectionStateChanged, desiredConnectionStateChanged, initialConnectionStateChanged));
                }
            }

            /// <summary>
            /// Every assignment raises ConnectionStateChanged, even when the value is unchanged,
            /// and passes null as the sensor.
            /// </summary>
            public ConnectionState ConnectionState { get { return _connectionState; } private set { _connectionState = value; if (this._connectionStateChanged != null) this._connectionStateChanged(this, new ConnectionStateChangedEventArgs(null /* sensor */, value)); } }

            public int Port { get { return _port; } set { _port = value; } }

            #region IWiFiCommunicator members

            public SolvarixScanResult ScanResult { get { return _scanResult; } set { _scanResult = value; } }

            public WifiManager Manager { get { return _manager; } set { _manager = value; } }

            public Context Context { get { return _context; } set { _context = value; } }

           
            /// <summary>
            /// Not supported by this communicator.
            /// </summary>
            public String IpAddress
            {
                get
                {
                    throw new NotSupportedException();
                }
                set
                {
                    throw new NotSupportedException();
                }
            }

            #endregion

            /// <summary>
            /// Copies _socket into a local before testing it, so the null check and Dispose act on
            /// the same reference even if another thread clears the field.
            /// </summary>
            public void Dispose()
            {
                Socket obj = _socket;
                if (obj == null)
                {
                    return;
                }

                (obj).Dispose();
            }


        }




       
    }
}
