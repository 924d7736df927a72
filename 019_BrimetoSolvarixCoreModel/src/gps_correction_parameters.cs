/*
 * Holds one named set of GNSS correction settings: the active correction mode, an internal flag
 * and one parameter object per correction source (NTRIP, radio, GSM, RTX). IsEqual compares the
 * name, the flag, the mode and every sub-object, not only the one the mode selects. Diagnostics
 * writes a header and then only the fields that matter for the current mode through the injected
 * diagnostics service. GPS_RTX_params is the smallest of these sub-objects and carries one flag.
 */
using System;
using DependencyInjection = Brimeto.Solvarix.DependencyInjection;
using IDiagnostics = Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model;

public partial class GPS_CorrCombined_params
{
    /// <summary>
    /// Resolved from DependencyManager in both constructors; Diagnostics writes every line through
    /// it.
    /// </summary>
    private readonly IDiagnostics.IDiagnostics _diagnostics;

    public string CommonName = "";

    public GpsCorrectionMode mode = new GpsCorrectionMode();

    public bool UseInternal;

    public Brimeto.Solvarix.Core.Model.GPS_NTRIP_params NTRIP = new Brimeto.Solvarix.Core.Model.GPS_NTRIP_params();

    public Brimeto.Solvarix.Core.Model.GPS_Radio_params RADIO = new Brimeto.Solvarix.Core.Model.GPS_Radio_params();

    public Brimeto.Solvarix.Core.Model.GPS_GSM_params GSM = new Brimeto.Solvarix.Core.Model.GPS_GSM_params();

    public GPS_RTX_params RTX = new Brimeto.Solvarix.Core.Model.GPS_RTX_params();

    /// <summary>
    /// Only the name and mode are set here; the four sub-parameter objects keep the instances
    /// created by their field initializers.
    /// </summary>
    public GPS_CorrCombined_params(string commonname, GpsCorrectionMode Mode)
    {
        _diagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
        CommonName = commonname;
        mode = Mode;
    }

    /// <summary>
    /// Field initializers run before this body, so CopyFrom writes into already-built sub-objects.
    /// </summary>
    public GPS_CorrCombined_params(GPS_CorrCombined_params clone)
    {
        _diagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
        CopyFrom(clone);
    }

    /// <summary>
    /// The runtime types must match exactly, so an instance of a derived type never equals a base
    /// instance. The name is checked first; after that, the chain stops at the first field that
    /// differs.
    /// </summary>
    public bool IsEqual(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }
        GPS_CorrCombined_params other = (GPS_CorrCombined_params)obj;
        if (!(CommonName == other.CommonName))
        {
            return false;
        }
        bool equal = UseInternal == other.UseInternal;
        if (equal)
        {
            equal = mode == other.mode;
        }
        if (equal)
        {
            equal = NTRIP.IsEqual(other.NTRIP);
        }
        if (equal)
        {
            equal = GSM.IsEqual(other.GSM);
        }
        if (equal)
        {
            equal = RTX.IsEqual(other.RTX);
        }
        if (equal)
        {
            return RADIO.IsEqual(other.RADIO);
        }
        return false;
    }

    /// <summary>
    /// Writes three header lines and then mode-specific lines. None writes only the header. TcpIp
    /// reuses the NTRIP host address and port.
    /// </summary>
    public void Diagnostics()
    {
        _diagnostics.GNSSDiagnostics(" Corrections parameters");
        _diagnostics.GNSSDiagnostics(" Name: " + CommonName);
        _diagnostics.GNSSDiagnostics(" Type: " + mode.ToString());
        switch (mode)
        {
            case GpsCorrectionMode.NTRIP:
                _diagnostics.GNSSDiagnostics(" Internal:     " + NTRIP.UseInternal);
                _diagnostics.GNSSDiagnostics(" CasterID:     " + NTRIP.CasterID);
                _diagnostics.GNSSDiagnostics(" Format:       " + NTRIP.Format);
                _diagnostics.GNSSDiagnostics(" Host.Address: " + NTRIP.Host.Address);
                _diagnostics.GNSSDiagnostics(" Host.Port:    " + NTRIP.Host.Port);
                _diagnostics.GNSSDiagnostics(" MountPoint:   " + NTRIP.MountPoint);
                _diagnostics.GNSSDiagnostics(" RefFrameId:   " + NTRIP.UID1);
                // UID2 is expected to hold "name;epoch". For example, "ABC;2010.0" logs name ABC
                // and epoch 2010.0. Text beyond a second ';' is ignored. With no ';', only
                // RefFrameId is logged.
                string[] refFrame = NTRIP.UID2.Split(';');
                if (refFrame.Length <= 1)
                {
                    break;
                }
                _diagnostics.GNSSDiagnostics(" RefFrameName: " + refFrame[0]);
                _diagnostics.GNSSDiagnostics(" RefFrameEpoch:" + refFrame[1]);
                break;
            case GpsCorrectionMode.TcpIp:
                _diagnostics.GNSSDiagnostics(" Host.Address: " + NTRIP.Host.Address);
                _diagnostics.GNSSDiagnostics(" Host.Port:    " + NTRIP.Host.Port);
                break;
            case GpsCorrectionMode.GSM:
                _diagnostics.GNSSDiagnostics(" Internal:  " + GSM.UseInternal);
                _diagnostics.GNSSDiagnostics(" Dial:      " + GSM.Dial);
                _diagnostics.GNSSDiagnostics(" Hangup:    " + GSM.Hangup);
                _diagnostics.GNSSDiagnostics(" Init1:     " + GSM.Init1);
                _diagnostics.GNSSDiagnostics(" Init2:     " + GSM.Init2);
                // Number and PIN are never logged in clear text. "not set" appears only for an
                // exactly empty string; a null value compares unequal to Empty and shows as
                // "####".
                _diagnostics.GNSSDiagnostics(" Number:    " + ((GSM.Number != string.Empty) ? "####" : "not set"));
                _diagnostics.GNSSDiagnostics(" PIN:       " + ((GSM.PIN != string.Empty) ? "####" : "not set"));
                // Serial port and COM parameters apply only when an external modem is used, so
                // they are skipped for the internal one.
                if (!GSM.UseInternal)
                {
                    _diagnostics.GNSSDiagnostics(" Port:      " + GSM.PortName);
                    _diagnostics.GNSSDiagnostics(" Parameter: " + GSM.COMpar);
                }
                break;
            case GpsCorrectionMode.RTX:
                _diagnostics.GNSSDiagnostics(" Internal: " + RTX.UseInternal);
                break;
            case GpsCorrectionMode.Radio:
                _diagnostics.GNSSDiagnostics(" Internal: " + RADIO.UseInternal);
                _diagnostics.GNSSDiagnostics(" Channel:  " + RADIO.channel);
                _diagnostics.GNSSDiagnostics(" Stream:   " + RADIO.stream);
                break;
            case GpsCorrectionMode.None:
                break;
        }
    }
}

/// <summary>
/// Carries only the internal-versus-external choice for RTX corrections.
/// </summary>
public class GPS_RTX_params
{
    public bool UseInternal;

    public GPS_RTX_params()
    {
    }

    /// <summary>
    /// Copy constructor; a null clone throws when UseInternal is read.
    /// </summary>
    public GPS_RTX_params(GPS_RTX_params clone)
    {
        UseInternal = clone.UseInternal;
    }

    public GPS_RTX_params(bool useInternal)
    {
        UseInternal = useInternal;
    }

    public void CopyFrom(GPS_RTX_params clone)
    {
        UseInternal = clone.UseInternal;
    }

    /// <summary>
    /// Follows the same pattern as the combined IsEqual: the runtime type must match exactly, then
    /// the single flag decides.
    /// </summary>
    public bool IsEqual(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }
        GPS_RTX_params gPS_RTX_params = (GPS_RTX_params)obj;
        return UseInternal == gPS_RTX_params.UseInternal;
    }
}
