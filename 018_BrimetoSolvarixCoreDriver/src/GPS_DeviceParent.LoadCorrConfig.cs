/*
 * Reads and writes the real-time correction and GPRS bearer settings in the shared config store,
 * and forwards messages, message boxes and progress banners to the UI. LoadRealTimeConfig and
 * SaveRealTimeConfig build a per-slot key prefix from configprefix and a number, and
 * LoadCorrConfig then rebuilds a GPS_CorrCombined_params from entries named with that prefix. The
 * bearer methods use configprefix directly. Loading corrections also changes shared state: it
 * resets the coordinate system's time-dependent flag, pushes the RTCM transformation flag into the
 * interface store, and may rewrite and save the config file. UI calls either go to the main thread
 * through MainThread or raise events on the caller's thread.
 */
namespace Brimeto.Solvarix.Core.Driver;

using Model;
using Model.Interfaces;
using Model.Provider;
using Model.TypesAndEnums;
using Storage.Core.Types;
using System;
using Brimeto.Solvarix.Tools;
using Xamarin.Essentials;
using DeviceInfo = Brimeto.Solvarix.Core.Model.DeviceInfo;


/// <summary>
/// needs facility for displaying messageboxes, and stores and offers to ModelActions: configname
/// this part lets us move towards a single GPS Device Module for Xamarin.
/// </summary>
public partial class GPS_DeviceParent : IDisposable, IGNSSUnit, IObservable<GNSSPositionData>, IObservable<GNSSSatelliteData>, IObservable<DeviceInfo>
{
    #region ** UI service functions

    protected GPS_CorrCombined_params LoadCorrConfig(string configname)
    {
        // Starts as "unset" with mode None; the mode stays None when the Mode entry is missing or
        // holds a value no case below handles.
        GPS_CorrCombined_params n = new("unset", GpsCorrectionMode.None);

        int i = 0;
        string s = "";

        // Every correction load switches time-dependent transformation off on the interface's
        // coordinate system, whatever mode is found.
        var aa = _intaface.CoordinateSystem;
        aa.IsTimeDependentTransformation = false;

        // The mode is stored as an integer and cast to the enum; each handled value is logged and
        // copied, and any other value falls to the default case and is ignored.
        if (config.FindEntry(configname + "Mode", ref i))
        {
            switch ((GpsCorrectionMode)i)
            {
                case GpsCorrectionMode.NTRIP:
                    this._diagnostics.GNSSDiagnostics("*****PLACE 3 Setting to NTRIP  in LoadCorrConfig(" + configname + ")");
                    n.mode = GpsCorrectionMode.NTRIP;
                    break;
                case GpsCorrectionMode.DirectIp:
                    this._diagnostics.GNSSDiagnostics("*****PLACE 3 Setting to DirectIp  in LoadCorrConfig(" + configname + ")");
                    n.mode = GpsCorrectionMode.DirectIp;
                    break;
                case GpsCorrectionMode.Radio:
                    this._diagnostics.GNSSDiagnostics("*****PLACE 4 Setting to RADIO  in LoadCorrConfig(" + configname + ")");
                    n.mode = GpsCorrectionMode.Radio;
                    break;
                case GpsCorrectionMode.GSM:
                    this._diagnostics.GNSSDiagnostics("*****PLACE 5 Setting to GSM  in LoadCorrConfig(" + configname + ")");
                    n.mode = GpsCorrectionMode.GSM;
                    break;
                case GpsCorrectionMode.RTX:
                    this._diagnostics.GNSSDiagnostics("*****PLACE 5 Setting to RTX  in LoadCorrConfig(" + configname + ")");
                    n.mode = GpsCorrectionMode.RTX;
                    break;
                case GpsCorrectionMode.BrimetoHub:
                    this._diagnostics.GNSSDiagnostics("*****PLACE 5 Setting to BrimetoHub  in LoadCorrConfig(" + configname + ")");
                    n.mode = GpsCorrectionMode.BrimetoHub;
                    break;
                case GpsCorrectionMode.SBAS:
                    this._diagnostics.GNSSDiagnostics("*****PLACE 5 Setting to SBAS  in LoadCorrConfig(" + configname + ")");
                    n.mode = GpsCorrectionMode.SBAS;
                    break;
                default:
                    break;
            }
        }


        // load generic name
        config.FindEntry(configname + "name", ref n.CommonName);

        // load RADIO
        config.FindEntry(configname + "R_CHANNEL", ref n.RADIO.channel);

        // i is reset so the stream type is read fresh; if R_STREAM is missing, the stream is set
        // to none explicitly.
        i = 0;
        if (!config.FindEntry(configname + "R_STREAM", ref i))
        {
            n.RADIO.stream = streamtype.none;
        }
        else
        {
            n.RADIO.stream = (streamtype)i;
        }

        if (!config.FindEntry(configname + "R_UseInternal", ref n.RADIO.UseInternal))
        {
            n.RADIO.UseInternal = true;
        }

        // load NTRIP
        config.FindEntry(configname + "IN_CasterID", ref n.NTRIP.CasterID);
        config.FindEntry(configname + "IN_Port", ref n.NTRIP.Host.Port);
        config.FindEntry(configname + "IN_Address", ref n.NTRIP.Host.Address);
        config.FindEntry(configname + "IN_Mountpoint", ref n.NTRIP.MountPoint);
        config.FindEntry(configname + "IN_Format", ref n.NTRIP.Format);
        config.FindEntry(configname + "IN_UserID", ref n.NTRIP.UserID);
        // A plain-text password found in the config is moved to IN_PwHash, encrypted with the
        // UserID as key. The plain entry is then deleted and the file saved, so this runs at most
        // once per stored password.
        if (config.FindEntry(configname + "IN_Password", ref n.NTRIP.Password))
        {
            if (!string.IsNullOrEmpty(n.NTRIP.Password))
            {
                config.UpdateEntry(configname + "IN_PwHash", StringCipher.Encrypt(n.NTRIP.Password, n.NTRIP.UserID));
                config.DeleteEntry(configname + "IN_Password", false);
                config.saveconfigfile();
            }
        }

        // The encrypted entry is decrypted with the UserID read above, so UserID must be loaded
        // before this step and must match the value used to encrypt.
        string pwHash = string.Empty;
        if (config.FindEntry(configname + "IN_PwHash", ref pwHash))
        {
            if (!string.IsNullOrEmpty(pwHash))
            {
                n.NTRIP.Password = StringCipher.Decrypt(pwHash, n.NTRIP.UserID);
            }
        }

        config.FindEntry(configname + "IN_UID1", ref n.NTRIP.UID1);
        config.FindEntry(configname + "IN_UID2", ref n.NTRIP.UID2);
        config.FindEntry(configname + "IN_NMEA", ref n.NTRIP.SendNMEA);

        if (!config.FindEntry(configname + "IN_UseInternal", ref n.NTRIP.UseInternal))
        {
            n.NTRIP.UseInternal = true;
        }

        if (!config.FindEntry(configname + "IN_RTCMTrafo", ref n.NTRIP.UseRTCMOnlineTransformation))
        {
            n.NTRIP.UseRTCMOnlineTransformation = false;
        }
        // The loaded RTCM transformation flag, false when absent, is also written to the interface
        // store as a side effect of loading.
        this._intaface.Store.UseRTCMOnlineTrafo = n.NTRIP.UseRTCMOnlineTransformation;
        // load GSM
        config.FindEntry(configname + "GSM_Dial", ref n.GSM.Dial);
        config.FindEntry(configname + "GSM_Hangup", ref n.GSM.Hangup);
        config.FindEntry(configname + "GSM_Init2", ref n.GSM.Init2);
        config.FindEntry(configname + "GSM_Init1", ref n.GSM.Init1);
        config.FindEntry(configname + "GSM_Number", ref n.GSM.Number);
        config.FindEntry(configname + "GSM_PIN", ref n.GSM.PIN);

        // load GSM COMPARAMS: we crave sanity (use configure&save to create this)
        n.GSM.Init1 = n.GSM.Init1.Replace("~", "=");
        n.GSM.Init2 = n.GSM.Init2.Replace("~", "=");
        if (!config.FindEntry(configname + "GSM_UseInternal", ref n.GSM.UseInternal))
        {
            n.GSM.UseInternal = true;
        }

        config.FindEntry(configname + "GSM_NMEA", ref n.GSM.SendNMEA);

        config.FindEntry(configname + "GSM_Port", ref n.GSM.PortName);

        // An empty or missing value means Bluetooth. Any other text goes through bool.Parse, which
        // throws FormatException for anything but "true" or "false" in any letter case.
        config.FindEntry(configname + "GSM_Port_BT", ref s);
        if (s == "")
        {
            n.GSM.COMpar.bluetooth = true;
        }
        else
        {
            n.GSM.COMpar.bluetooth = bool.Parse(s);
        }

        config.FindEntry(configname + "GSM_Port_Baud", ref i);
        // Only the listed numeric rates are accepted; for example 9600 maps to br_9600, while
        // 31250 or a missing value falls to br_38400.
        switch (i)
        {
            case 1200:
                n.GSM.COMpar.baud = baudratemodes.br_1200;
                break;

            case 2400:
                n.GSM.COMpar.baud = baudratemodes.br_2400;
                break;

            case 4800:
                n.GSM.COMpar.baud = baudratemodes.br_4800;
                break;

            case 9600:
                n.GSM.COMpar.baud = baudratemodes.br_9600;
                break;

            case 14400:
                n.GSM.COMpar.baud = baudratemodes.br_14400;
                break;

            case 19200:
                n.GSM.COMpar.baud = baudratemodes.br_19200;
                break;

            case 38400:
                n.GSM.COMpar.baud = baudratemodes.br_38400;
                break;

            case 57600:
                n.GSM.COMpar.baud = baudratemodes.br_57600;
                break;

            case 115200:
                n.GSM.COMpar.baud = baudratemodes.br_115200;
                break;

            case 128000:
                n.GSM.COMpar.baud = baudratemodes.br_128000;
                break;

            case 230400:
                n.GSM.COMpar.baud = baudratemodes.br_230400;
                break;

            case 256000:
                n.GSM.COMpar.baud = baudratemodes.br_256000;
                break;

            default:
                n.GSM.COMpar.baud = baudratemodes.br_38400;
                break;
        }

        config.FindEntry(configname + "GSM_Port_Data", ref i);
        // Only 7 selects seven data bits; every other value, including 8 or none, gives eight
        // bits.
        switch (i)
        {
            case 7:
                n.GSM.COMpar.data = databitmodes.sevenbits;
                break;

            default:
                n.GSM.COMpar.data = databitmodes.eightbits;
                break;
        }

        config.FindEntry(configname + "GSM_Port_Stop", ref s);
        // The stop-bit text is compared exactly: "2" gives two bits, "1.5" gives one and a half,
        // and anything else gives one.
        if (s == "2")
        {
            n.GSM.COMpar.stop = stopbitmodes.twobit;
        }
        else if (s == "1.5")
        {
            n.GSM.COMpar.stop = stopbitmodes.onehalfbit;
        }
        else
        {
            n.GSM.COMpar.stop = stopbitmodes.onebit;
        }

        config.FindEntry(configname + "GSM_Port_Parity", ref s);
        // Parity is one case-sensitive letter (E, M, O or S); lowercase letters or any other text
        // mean no parity.
        if (s == "E")
        {
            n.GSM.COMpar.parity = paritymodes.parity_even;
        }
        else if (s == "M")
        {
            n.GSM.COMpar.parity = paritymodes.parity_mark;
        }
        else if (s == "O")
        {
            n.GSM.COMpar.parity = paritymodes.parity_odd;
        }
        else if (s == "S")
        {
            n.GSM.COMpar.parity = paritymodes.parity_space;
        }
        else
        {
            n.GSM.COMpar.parity = paritymodes.parity_none;
        }

        config.FindEntry(configname + "GSM_Port_Flow", ref s);
        // Flow control names must match exactly in upper case; an unknown name means no handshake.
        if (s == "CTSRTS")
        {
            n.GSM.COMpar.flow = handshakemodes.handshake_ctsrts;
        }
        else if (s == "DTRDSR")
        {
            n.GSM.COMpar.flow = handshakemodes.handshake_dtrdsr;
        }
        else if (s == "FULL")
        {
            n.GSM.COMpar.flow = handshakemodes.handshake_full;
        }
        else if (s == "XONXOFF")
        {
            n.GSM.COMpar.flow = handshakemodes.handshake_xonxoff;
        }
        else
        {
            n.GSM.COMpar.flow = handshakemodes.handshake_none;
        }

        config.FindEntry(configname + "GSM_EXTBT_Name", ref n.GSM.COMpar.name);
        config.FindEntry(configname + "GSM_EXTBT_Address", ref n.GSM.COMpar.address);
        config.FindEntry(configname + "GSM_EXEBT_Channel", ref n.GSM.COMpar.channel);

        // RTX uses the internal receiver unless the config says otherwise.
        if (!config.FindEntry(configname + "RTX_UseInternal", ref n.RTX.UseInternal))
        {
            n.RTX.UseInternal = true;
        }

        // load Radio Type
        if (!config.FindEntry(configname + "Radio_Type", ref i))
        {
            n.RADIO.radioType = radiotype.none;
        }
        else
        {
            n.RADIO.radioType = (radiotype)i;
        }

        // load Radio UseInternal
        if (!config.FindEntry(configname + "Radio_UseInternal", ref n.RADIO.UseInternal))
        {
            n.RADIO.UseInternal = false;
        }

        if (!config.FindEntry(configname + "Radio_Stream", ref i))
        {
            n.RADIO.stream = streamtype.none;
        }
        else
        {
            n.RADIO.stream = (streamtype)i;
        }

        // load Radio Channel
        if (!config.FindEntry(configname + "Radio_Channel", ref n.RADIO.channel))
        {
            // A channel of -1 marks that no radio channel is stored.
            n.RADIO.channel = -1;
        }

        return n;
    }

    public void
        SaveBEARERconfig(GPRS_BEARER_params Bparam)
    {
        // Save inhibition is raised for the five updates and cleared only if this method raised
        // it, so a caller that already set inhibitsave keeps it set. This method does not call
        // saveconfigfile itself.
        var ic = config.inhibitsave;
        if (!ic)
        {
            config.inhibitsave = true;
        }

        config.UpdateEntry(configprefix + "_BR_APN", Bparam.APN);
        config.UpdateEntry(configprefix + "_BR_UserID", Bparam.UserID);
        config.UpdateEntry(configprefix + "_BR_Password", Bparam.Password);
        config.UpdateEntry(configprefix + "_BR_Pin", Bparam.Pin);
        config.UpdateEntry(configprefix + "_BR_Auto", Bparam.Auto);

        if (!ic)
        {
            config.inhibitsave = false;
        }
    }

    public GPRS_BEARER_params
            LoadBEARERconfig()
    {
        // Fields with no matching entry keep whatever GPRS_BEARER_params' constructor gives them;
        // only Auto gets an explicit false.
        GPRS_BEARER_params n = new();

        config.FindEntry(configprefix + "_BR_APN", ref n.APN);
        config.FindEntry(configprefix + "_BR_UserID", ref n.UserID);
        config.FindEntry(configprefix + "_BR_Password", ref n.Password);
        config.FindEntry(configprefix + "_BR_Pin", ref n.Pin);

        if (!config.FindEntry(configprefix + "_BR_Auto", ref n.Auto))
        {
            n.Auto = false;
        }

        return n;
    }

    public GPS_CorrCombined_params
            LoadRealTimeConfig(int confignumber)
    {
        // The slot number is put between the prefix and an underscore; with prefix "GPS" and slot
        // 2, the mode key becomes "GPS2_Mode".
        var configname = configprefix + confignumber + "_";
        return LoadCorrConfig(configname);
    }

    public void SaveRealTimeConfig(int confignumber, GPS_CorrCombined_params parameters, string name)
    {
        var configname = configprefix + confignumber + "_";
        // The display name is stored on the passed parameters before saving, so it is written
        // under the same slot prefix.
        parameters.CommonName = name;
        SaveCorrConfig(configname, parameters);
    }

    protected void LoadHardwareConfig()
    {
        // Copies the loaded values into the existing BEARER_params object instead of replacing the
        // reference.
        BEARER_params.CopyFrom(LoadBEARERconfig());
    }

    protected void SaveHardwareConfig()
    {
        SaveBEARERconfig(BEARER_params);
    }
    #endregion

    #region "Messaging to UI"

    protected void SecureTopMessageStripEvent(string message, bool show, int milliseconds, bool red)
    {
        // Any exception from the UI call is logged through diagnostics and not rethrown, so a
        // failing UI cannot break the calling driver code.
        try
        {
            // invoke the call once
            _intaface.SendTopMessageStripEvent(message, show, milliseconds, red);
        }

        catch (Exception ex)
        {
            this._diagnostics.GNSSDiagnostics(ex, "");
        }
    }

    /// <summary>
    /// Shows the bearer configuration screen from GPS_DeviceParent
    /// </summary>
    /// <param name="iface">The iface.</param>
    /// <param name="bearerParams">The bearer parameters.</param>
    protected bool ShowBearerConfig(ISolvarix iface, GPRS_BEARER_params bearerParams)
    {
        // With no subscriber the dialog cannot be shown, and false is returned.
        var handler = this.FormBearerEvent;
        if (handler == null)
        {
            return false;
        }

        FormBearerEventArgs args = new(iface, bearerParams);
        // Handlers run on this thread, and the result is read only after they return, so a handler
        // must set ReturnCode before returning.
        this.FormBearerEvent(args);

        return args.ReturnCode;
    }
    protected void ShowMessageBox(string title, string message)
    {
        // Queued to the main thread; the method returns before the message box is requested.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            _intaface.RequestMessageBox(title, message);
        });
    }

    /// <summary>
    /// Same as the two-argument overload, but also passes a data object for the UI to use.
    /// </summary>
    protected void ShowMessageBox(string title, string message, object data)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            _intaface.RequestMessageBox(title, message, data);
        });
    }
    protected void ShowMessageBoxAction(string title, string message)
    {
        // Raises MessageBoxEvent on the caller's thread and does nothing without a subscriber;
        // this overload tags the box as type Ext1005.
        if (this.MessageBoxEvent != null)
        {
            this.MessageBoxEvent(this, new MessageBoxEventArgs(MessageBoxEventArgs.Type.Ext1005, title, message));
        }
    }

    /// <summary>
    /// Uses the MessageBoxEventArgs constructor that carries a data object and takes no type tag.
    /// </summary>
    protected void ShowMessageBoxAction(string title, string message, object data)
    {
        if (this.MessageBoxEvent != null)
        {
            this.MessageBoxEvent(this, new MessageBoxEventArgs(title, message, data));
        }
    }
    /// <summary>
    /// Marshals to the main thread and returns at once; the banner is drawn later by
    /// PresentBannerAction.
    /// </summary>
    protected void PresentBanner(string title, string subtitle, int percent)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            PresentBannerAction(title, subtitle, percent);
        });
    }

    /// <summary>
    /// Passes subtitle before title to ProgressDialogCommand, leaves the three text slots empty,
    /// and sends no cancel option.
    /// </summary>
    protected void PresentBannerAction(string title, string subtitle, int percent)
    {
        if (!BannerActive)
            _intaface.ProgressDialogCommand(subtitle, title, string.Empty, string.Empty, string.Empty, percent, false);
        else
            _intaface.ProgressDialogCommand(subtitle, title, string.Empty, string.Empty, string.Empty, percent, false);
        // Marks the banner shown so later calls can tell it is already open.
        BannerActive = true;
    }
    #endregion
}
