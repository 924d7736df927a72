/*
 * Starts a satellite receiver through an SDK driver and decides whether it may later be shut down.
 * StartGPS picks a licensed driver for the configured receiver model, creates a new sensor from
 * it, checks that the sensor exists and is in state 0, subscribes to its connection state events,
 * and starts an asynchronous connect through Connect and BeginConnect. EndConnect runs as the
 * connect callback: it finishes the connection, then loads the configuration, runs
 * Sequence_StartGNSS and Sequence_ConfigGNSS, and moves the progress banner forward. Both methods
 * share the flags Running, instart, startFailed, getInfo, IsBusy and InInit. CanStopGps reads
 * Running, getInfo and the sensor state to decide whether the receiver can be disconnected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverManagement;
using Brimeto.Ssi.DriverMessages;
using Brimeto.Solvarix.Tools;
using Xamarin.Essentials;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Licensing.Portable;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// Brings up the satellite receiver through the Brimeto Precision SDK and returns whether
        /// it ends up running. Banner progress goes 1, 10, 30, 40, 50, 70, 90, 100, and the banner
        /// is removed on every return path that gets past the connect attempt.
        /// </summary>
        public override bool StartGPS()
        {
            string text = "";
            startFailed = false;
            int num;
            // num is 0 when the EM100 test setting is off and 1 when it is on, so the next check
            // hands an Empower Marine receiver to the base class only when that test setting is
            // off.
            if (!Model.Model.Instance.ApplicationManager.TestConfig.useReceiverEM100)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }

            if (num == 0 && base.GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.GNSS_SSI_Empower_Marine)
            {
                return base.StartGPS();
            }

            // From here on the receiver is driven through the SDK, which includes an Empower
            // Marine receiver when the EM100 test setting is on.
            diagnostics.GNSSDiagnostics("*****StartGPS TPSDK******");

            // Per-start flags are cleared here so values left by an earlier start do not carry
            // over into this one.
            _intaface.AndroidMockLocationConnected = false;
            to = false;
            tp = false;
            tn = false;
            correctionsRestartRequested = false;
            text = LanguageManager.GetTrText("_PleaseWait");

            // The model check here can only succeed when the EM100 test setting is on, because
            // with it off an Empower Marine model has already returned above.
            if (!getInfo && base.GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.GNSS_SSI_Empower_Marine)
            {
                text = LanguageManager.GetTrText("EM100_InitMess");
            }

            PresentBanner(LanguageManager.GetTrText("_connectTS"), text, 1);
            instop = false;
            instart = true;
            int num3;
            // num3 is 0 when the receiver is already running, and then the method returns true
            // without choosing a driver, connecting or initialising again.
            if (Running)
            {
                num3 = 0;
            }
            else
            {
                num3 = 1;
            }

            if (num3 == 0)
            {
                return true;
            }

            // Quality values and the antenna height flag are reset before any driver is chosen, so
            // they are reset even if the start fails later.
            ResetQualityValues(true);
            antennaHeightConfigured = false;

            IDriver driver = null;
            // The first driver whose license name fits the selected model wins, and the loop stops
            // there. TERRA needs a BlueBottle or Catalyst license. The SPS86X, SPS964, TERRA_500
            // and TERRA_700 group and SPS856 need GarviRoGNSS. Every other model needs
            // RSeries.
            foreach (IDriver drivers in _gnssDriverModel.Drivers)
            {
                if (base.GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.GPS_TERRA650)
                {
                    if (!drivers.Information.LicenseName.Contains("BrimetoBlueBottle") && !drivers.Information.LicenseName.Contains("Catalyst"))
                    {
                        continue;
                    }

                    driver = drivers;
                    brimetoParams.Connection = TrmConnectionType.COACT_DEVICE;
                    to = true;
                    break;
                }

                if (base.GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.GNSS_SSI_SPS986 || base.GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.SPS964 || base.GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.TERRA_500 || base.GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.TERRA_700)
                {
                    if (!drivers.Information.LicenseName.Contains("GarviRoGNSS"))
                    {
                        continue;
                    }

                    driver = drivers;
                    brimetoParams.Connection = TrmConnectionType.GARVIRO;
                    tp = true;
                    break;
                }

                if (base.GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.SPS856)
                {
                    if (!drivers.Information.LicenseName.Contains("GarviRoGNSS"))
                    {
                        continue;
                    }

                    driver = drivers;
                    brimetoParams.Connection = TrmConnectionType.MONITORING;
                    break;
                }

                if (!drivers.Information.LicenseName.Contains("BrimetoRSeries"))
                {
                    continue;
                }

                // If a driver is already set and its license name differs from this RSeries
                // candidate, the loop stops with nothing chosen, and the current driver and sensor
                // stay in place.
                if (this.Driver != null && this.Driver.Information.LicenseName != drivers.Information.LicenseName)
                {
                    break;
                }

                driver = drivers;
                to = false;
                break;
            }

            // Only a newly chosen driver replaces the current one, and the sensor created from
            // this.Driver replaces the old sensor after it is disposed.
            if (driver != null)
            {
                this.driver = driver;
                ((IDisposable)sensor).Dispose();
                // The new sensor comes from the Driver property and is built right after the old
                // sensor is disposed.
                sensor = this.Driver.CreateSensor();
            }

            // A non-empty startErrorMessage aborts the start. Its text is shown once, then cleared so the
            // next attempt does not stop on the same message.
            if (startErrorMessage != "")
            {
                ShowMessageBox("Brimeto Precision SDK", startErrorMessage + "!");
                Running = false;
                startErrorMessage = "";
                instart = false;
                startFailed = true;
                return Running;
            }

            // For these two models the timer first calls LicenseTimerCallback after 10000 ms and
            // then every 10000 ms. It is created before the sensor checks, so it is created even
            // if one of those checks fails.
            if (base.GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.GNSS_SSI_Minimal || base.GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.GPS_TERRA650)
            {
                TimerCallback callback = LicenseTimerCallback;
                catalystOnDemandTimer = new Timer(callback, null, 10000, 10000);
            }

            if (Sensor == null)
            {
                ShowMessageBox("Brimeto Precision SDK", "Brimeto Precision SDK not found!");
                Running = false;
                instart = false;
                startFailed = true;
                return Running;
            }

            // A sensor state other than 0 ends the start with the "Port is already open" message.
            // Here Running is set true rather than false, although startFailed is still set.
            if (Sensor.ConnectionState != 0)
            {
                ShowMessageBox("Brimeto Precision SDK", "Port is already open!");
                Running = true;
                instart = false;
                startFailed = true;
                return Running;
            }

            // These lines only write version details to the diagnostics log. Any exception they
            // raise is ignored, so a failed lookup cannot stop the start.
            try
            {
                ApplicationManager applicationManager = Solvarix.Core.Model.Model.Instance.ApplicationManager;
                diagnostics.GNSSDiagnostics($" Driver version: {applicationManager.TPSDKVersion}");
                diagnostics.GNSSDiagnostics($" Driver name:    {this.Driver.Information.DisplayName}");
                diagnostics.GNSSDiagnostics($" TGL version:    {applicationManager.TGLVersion}");
            }
            catch
            {
            }

           // The Bluetooth default is what the catch branch prints as the connection type when
           // Connect throws before it returns any settings.
           ConnectionSettings connectionSettings = new ConnectionSettings(ConnectionType.BlueTooth);
           try
            {
                UpdateBanner(LanguageManager.GetTrText("_connectTS"), text, 10);
                // The state handler is subscribed before the connect begins so that state changes
                // during the connect reach it. Each failure path below unsubscribes it again.
                Sensor.ConnectionStateChanged += Sensor_ConnectionStateChanged;

             connectionSettings = Connect(Sensor);
                // A null result means GetConnectionSettings built no settings and no connect was
                // started, so the banner is removed and false is returned.
                if (connectionSettings == null)
                {
                    KillBanner();
                    instart = false;
                    return false;
                }

                // Calls the state handler once on the main thread with null event arguments, so it
                // handles the current sensor state without waiting for a real change event.
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(delegate { Sensor_ConnectionStateChanged(Sensor, null); });

                // The true result only means that the connect has started. EndConnect later
                // finishes it and sets Running.
                return true;
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "StartGPS connect failed");
                // flag2 decides whether the exception aborts the start. The numeric codes are
                // matched as decimal text inside the exception message, so for example 1038
                // matches the substring "1038".
                bool flag2 = true;
                string exception = ex.Message;
                KillBanner();
                if (connectionSettings == null)
                {
                    ShowMessageBox(LanguageManager.GetTrText("_gl_Exception"), exception);
                }
                else if (exception.Contains(5007.ToString("d")))
                {
                    _intaface.messx_SimpleWarning("This Brimeto GNSS is not available/installed on this computer.", LanguageManager.GetTrText("$_aa_Error"));
                }
                else if (exception.Contains(1038.ToString("d")))
                {
                    _intaface.messx_SimpleWarning(LanguageManager.GetTrText("_messBx113"), LanguageManager.GetTrText("$_aa_Error"));
                }
                else if (exception.Contains(1037.ToString("d")))
                {
                    _intaface.messx_SimpleWarning(LanguageManager.GetTrText("BlueBottleService"), LanguageManager.GetTrText("$_aa_Error"));
                }
                else if (exception.Contains("Sensor must be disconnected to connect"))
                {
                    // The "Sensor must be disconnected" error is the only case that does not
                    // abort. Because the try block returns on every path, the code from the next
                    // state check onward runs only after this exception.
                    flag2 = false;
                }
                else
                {
                    ShowMessageBox(LanguageManager.GetTrText("_gl_Exception"), connectionSettings.ConnectionType.ToString() + "\n" + exception);
                }

                if (flag2)
                {
                    Sensor.ConnectionStateChanged -= Sensor_ConnectionStateChanged;
                    Running = false;
                    startFailed = true;
                    return Running;
                }
            }

            // After that exception, a sensor state other than 0 still ends the start. In that case
            // the handler is unsubscribed and startFailed is set.
            if (Sensor.ConnectionState != 0)
            {
                Sensor.ConnectionStateChanged -= Sensor_ConnectionStateChanged;
                KillBanner();
                Running = false;
                startFailed = true;
                return Running;
            }

            // On this path the receiver is initialised in this method instead of in EndConnect.
            // Running has just been set true, so the initialisation steps in the next block run.
            Running = true;
            diagnostics.GNSSDiagnostics("StartGPS connecting: " + DateTime.Now.ToString());
            string message = LanguageManager.GetTrText("$_aa_ISU");
            string title = LanguageManager.GetTrText("_S9_Init");
            int num4;
            if (Running)
            {
                num4 = 0;
            }
            else
            {
                num4 = 1;
            }

            if (num4 == 0)
            {
                UpdateBanner(title, message, 30);
                LoadConfig();
                UpdateBanner(title, message, 40);
                IsBusy = true;
                InInit = true;
                forcedStopRTK = true;
                allowTiltCalibration = true;
                forceStatusFlags(false, false);
                UpdateBanner(title, message, 50);
                // Running takes the result of Sequence_StartGNSS, so a failed start sequence sends
                // a normal start to StopGPS below instead of to the configuration step.
                Running = Sequence_StartGNSS();
                UpdateBanner(title, message, 70);
            }

            if (!getInfo)
            {
                int num6;
                if (Running)
                {
                    num6 = 0;
                }
                else
                {
                    num6 = 1;
                }

                if (num6 == 0)
                {
                    silentDisconnect = true;
                    Sequence_ConfigGNSS();
                    silentDisconnect = false;
                    UpdateBanner(title, message, 90);
                    CheckCurrentDataCorrection();
                }
                else
                {
                    emergencyStop = true;
                    StopGPS(false);
                }
            }

            UpdateBanner(title, message, 100);
            diagnostics.GNSSDiagnostics("StartGPS connected: " + Running + " " + DateTime.Now.ToString());
            // The skyplot is shown only while a sensor start is in progress and the driver model
            // is not in base mode.
            if (_intaface.GNSSSensorStarting)
            {
                if (!_gnssDriverModel.BaseMode)
                {
                    diagnostics.GNSSDiagnostics("SendShowSkyplot: " + Running + " " + DateTime.Now.ToString());
                    _intaface.SendShowSkyplot(Running);
                }
            }

            InInit = false;
            IsBusy = false;

            KillBanner();
            return Running;
        }

        /// <summary>
        /// Builds the connection settings for the configured connection type and starts the
        /// connect; EndConnect completes it. Returns null, without connecting, when no settings
        /// can be built (GetConnectionSettings has told the user why).
        /// </summary>
        private ConnectionSettings Connect(ISensor sensor)
        {
            // GetConnectionSettings uses the sensor it is given. BeginConnect, however, always
            // connects the Sensor property.
            ConnectionSettings connectionSettings = GetConnectionSettings(sensor);
            if (connectionSettings == null)
            {
                return null;
            }

            diagnostics.GNSSDiagnostics("Connect: " + connectionSettings.ConnectionType.ToString());
            BeginConnect(connectionSettings, EndConnect);
            return connectionSettings;
        }

        private void BeginConnect(ConnectionSettings c, AsyncCallback ac)
        {
            Sensor.BeginConnect(c, ac);
        }

        private void EndConnect(IAsyncResult ar)
        {
            // EndConnect is the callback of Sensor.BeginConnect. It clears startFailed first, and
            // its catch block sets startFailed again if finishing the connect or the
            // initialisation throws.
            startFailed = false;
            string message = LanguageManager.GetTrText("$_aa_ISU");
            string title = LanguageManager.GetTrText("_S9_Init");
            try
            {
                // EndConnect throws if the connect failed. Control then goes to the catch block,
                // and none of the initialisation steps run.
                Sensor.EndConnect(ar);
                diagnostics.GNSSDiagnostics("Connection OK");
                Running = true;
                instart = false;
                diagnostics.GNSSDiagnostics("StartGPS connecting: " + DateTime.Now.ToString());
                if (Running)
                {
                    UpdateBanner(title, message, 30);
                    LoadConfig();
                    UpdateBanner(title, message, 40);
                    IsBusy = true;
                    InInit = true;
                    forcedStopRTK = true;
                    allowTiltCalibration = true;
                    forceStatusFlags(false, false);
                    UpdateBanner(title, message, 50);
                    Running = Sequence_StartGNSS();
                    UpdateBanner(title, message, 70);
                }

                if (!getInfo)
                {
                    // StartCheckCurrentDataCorrection is called before the configuration step and
                    // is called even when the start sequence failed and StopGPS follows.
                    StartCheckCurrentDataCorrection();
                    if (Running)
                    {
                        silentDisconnect = true;
                        Sequence_ConfigGNSS();
                        silentDisconnect = false;
                        UpdateBanner(title, message, 90);
                    }
                    else
                    {
                        emergencyStop = true;
                        StopGPS(false);
                    }
                }
                else
                {
                    // For an info request the GNSS is neither configured nor stopped. Only the
                    // device information is passed to the info dialog.
                    SendDeviceInfoToInfoDialog();
                }

                diagnostics.GNSSDiagnostics("StartGPS connected: " + Running + " " + DateTime.Now.ToString());
                KillBanner();
                if (Running)
                {
                    UpdateSatCount(0);
                    // The driver details are logged on a worker thread, so logging does not hold
                    // up this callback.
                    Task.Run(LogDriverInformations);
                }

                if (Running)
                {
                    // A running receiver in base mode, outside an info request, brings the main
                    // screen to the front and returns early. It skips the skyplot, but the finally
                    // block still runs.
                    if (_gnssDriverModel.BaseMode)
                    {
                        if (!getInfo)
                        {
                            _intaface.SendGeneralSignal(this, GeneralSignal.forcemainfront);
                            return;
                        }
                    }
                }

                if (_intaface.GNSSSensorStarting)
                {
                    if (!getInfo)
                    {
                        diagnostics.GNSSDiagnostics("SendShowSkyplot: " + Running + " " + DateTime.Now.ToString());
                        _intaface.SendShowSkyplot(Running);
                    }
                }
            }
            catch (Exception ex)
            {
                Sensor.ConnectionStateChanged -= Sensor_ConnectionStateChanged;
                startFailed = true;
                Running = false;
                instart = false;
                // A failed connect sets the satellite count to -1, while a successful one sets it
                // to 0. The banner shows the error and the thread sleeps 3000 ms before the
                // finally block removes the banner.
                UpdateSatCount(-1);
                UpdateBanner(title, LanguageManager.GetTrText("_S9_lost") + ", " + ex.Message, 100);
                Thread.Sleep(3000);
                diagnostics.GNSSDiagnostics(ex, "Connection Failed");
            }
            finally
            {
                // waitEvent is set on both success and failure, so anything waiting on it is
                // released in either case.
                waitEvent.Set();
                InInit = false;
                IsBusy = false;
                // getInfo is cleared only if wasSensorBeforeInfoConnected was already true. On the
                // first completed connect that flag is still false, so getInfo keeps its value and
                // the flag is then set true for later connects.
                if (wasSensorBeforeInfoConnected)
                {
                    if (getInfo)
                    {
                        getInfo = false;
                    }
                }

                wasSensorBeforeInfoConnected = true;
                KillBanner();
            }
        }

        /// <summary>
        /// Returns true only when all of these hold: the receiver is running, the sensor state is 0
        /// or 4, it is not an info request, to is false, the shutdown prompt is enabled, the sensor
        /// supports DisconnectMode.Disconnect, and the manufacturer is Brimeto or
        /// GarviRo.
        /// </summary>
        public override bool CanStopGps()
        {
            bool flag = false;
            int num;
            // num is 1 when running and 0 otherwise, so a stopped receiver always returns false.
            if (Running)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }

            if (num == 0)
            {
                return false;
            }

            ConnectionState connectionState = Sensor.ConnectionState;
            int num2;
            // num2 is 1 only for state 0. A state of 0 or 4 passes this check, and any other state
            // returns false; for example, state 2 fails both tests and returns false.
            if (connectionState != 0)
            {
                num2 = 0;
            }
            else
            {
                num2 = 1;
            }

            if (num2 == 0 && (int)Sensor.ConnectionState != 4)
            {
                return false;
            }

            int num3;
            // num3 is 1 during an info request, and the receiver then cannot be stopped.
            if (getInfo)
            {
                num3 = 1;
            }
            else
            {
                num3 = 0;
            }

            if (num3 != 0)
            {
                return false;
            }

            if (to)
            {
                return false;
            }

            try
            {
                // An exception while listing the supported disconnect modes is logged and returns
                // false, so a failing sensor query never allows the stop.
                IEnumerable<DisconnectMode> enumerable = Sensor.ListSupportedDisconnectModes();
                if (!ShowMessageShutDownReceiver || !enumerable.Contains(DisconnectMode.Disconnect))
                {
                    flag = false;
                }
                else if (GPS_manufacturer() == gpsmanufacturer.brimeto)
                {
                    flag = true;
                }
                else if (GPS_manufacturer() == gpsmanufacturer.garviRo)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            catch (Exception exception)
            {
                diagnostics.GNSSDiagnostics(exception, "");
                return false;
            }

            return flag;
        }
    }
}
