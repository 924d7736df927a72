/*
 * Carries one combined GNSS correction setup (a GPS_CorrCombined_params with its NTRIP, RADIO and
 * RTX parts) through Android parcels and shared preferences. WriteToParcel and the Parcel
 * constructor write and read the same twenty values in the same order, with booleans as 1/0 ints
 * and enums as ints. Android reaches that constructor through the nested creator, which is
 * published as CREATOR. Save and Load map the same values to fixed preference keys. Every path
 * works on one private instance that is filled in place and never replaced.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Application.Droid.Dialogs;

public class GpsCorrCombinedParamsParcel : Java.Lang.Object, IParcelable
{
    /// <summary>
    /// Starts with an empty name and RTK_fixed mode and is never reassigned. Every other path
    /// copies into or edits this one object, so a reference handed out by Parameter keeps pointing
    /// at the live values.
    /// </summary>
    private readonly GPS_CorrCombined_params _parameter = new GPS_CorrCombined_params("", GpsCorrectionMode.RTK_fixed);

    public GPS_CorrCombined_params Parameter
    {
        // Returns the live instance, so a caller's edits change what this object later writes to a
        // parcel or saves.
        get => _parameter;
        // Copies the fields of value into the existing instance instead of swapping the reference.
        set => _parameter.CopyFrom(value);
    }

    public GpsCorrCombinedParamsParcel(GPS_CorrCombined_params param)
    {
        _parameter.CopyFrom(param);
    }

    /// <summary>
    /// Android looks up a static CREATOR field on every Parcelable, and ExportField publishes this
    /// method's result as that field. Each call also logs a GNSS diagnostics line.
    /// </summary>
    [ExportField("CREATOR")]
    public static GpsCorrCombinedParamsParcelCreator InitializeCreator()
    {
        DependencyManager.Get<IDiagnostics.IDiagnostics>().GNSSDiagnostics("GPS_CorrCombined_params_Parcel_Creator.InitializeCreator");
        return new GpsCorrCombinedParamsParcelCreator();
    }

    public int DescribeContents()
    {
        // Zero means the parcel holds no special objects such as file descriptors.
        return 0;
    }

    public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
    {
        // The order of these writes is the wire format, because the Parcel constructor reads back
        // in exactly this order. Adding, removing or moving a value here must be mirrored there,
        // or every later field is read from the wrong slot.
        dest.WriteString(_parameter.CommonName);
        dest.WriteInt((int)_parameter.mode);
        // Booleans go out as 1 or 0, and the reader treats only 1 as true.
        dest.WriteInt(_parameter.UseInternal ? 1 : 0);
        dest.WriteString(_parameter.NTRIP.CasterID);
        dest.WriteString(_parameter.NTRIP.UserID);
        dest.WriteString(_parameter.NTRIP.Password);
        dest.WriteString(_parameter.NTRIP.MountPoint);
        dest.WriteInt(_parameter.NTRIP.SendNMEA ? 1 : 0);
        dest.WriteString(_parameter.NTRIP.Format);
        dest.WriteInt(_parameter.NTRIP.UseInternal ? 1 : 0);
        dest.WriteInt(_parameter.NTRIP.UseRTCMOnlineTransformation ? 1 : 0);
        dest.WriteInt(_parameter.RADIO.channel);
        dest.WriteInt((int)_parameter.RADIO.stream);
        dest.WriteInt((int)_parameter.RADIO.radioType);
        dest.WriteInt(_parameter.RADIO.UseInternal ? 1 : 0);
        dest.WriteString(_parameter.NTRIP.Host.Address);
        dest.WriteString(_parameter.NTRIP.Host.Port);
        dest.WriteString(_parameter.NTRIP.UID1);
        dest.WriteString(_parameter.NTRIP.UID2);
        dest.WriteInt(_parameter.RTX.UseInternal ? 1 : 0);
    }

    public GpsCorrCombinedParamsParcel(Parcel parcel)
    {
        _parameter.CommonName = parcel.ReadString();
        _parameter.mode = (GpsCorrectionMode)parcel.ReadInt();
        // Any int other than 1 reads as false, so a stored 0 and a stored 2 both give false.
        _parameter.UseInternal = parcel.ReadInt() == 1;
        _parameter.NTRIP.CasterID = parcel.ReadString();
        _parameter.NTRIP.UserID = parcel.ReadString();
        _parameter.NTRIP.Password = parcel.ReadString();
        _parameter.NTRIP.MountPoint = parcel.ReadString();
        _parameter.NTRIP.SendNMEA = parcel.ReadInt() == 1;
        _parameter.NTRIP.Format = parcel.ReadString();
        _parameter.NTRIP.UseInternal = parcel.ReadInt() == 1;
        _parameter.NTRIP.UseRTCMOnlineTransformation = parcel.ReadInt() == 1;
        _parameter.RADIO.channel = parcel.ReadInt();
        _parameter.RADIO.stream = (streamtype)parcel.ReadInt();
        _parameter.RADIO.radioType = (radiotype)parcel.ReadInt();
        _parameter.RADIO.UseInternal = parcel.ReadInt() == 1;
        _parameter.NTRIP.Host.Address = parcel.ReadString();
        _parameter.NTRIP.Host.Port = parcel.ReadString();
        _parameter.NTRIP.UID1 = parcel.ReadString();
        _parameter.NTRIP.UID2 = parcel.ReadString();
        _parameter.RTX.UseInternal = parcel.ReadInt() == 1;
    }

    /// <summary>
    /// Only stages values in the editor; the caller must commit or apply it for them to reach
    /// storage. The key strings are the stored format, so renaming one leaves values saved earlier
    /// unread.
    /// </summary>
    public void Save(ISharedPreferencesEditor editor)
    {
        editor.PutString("ServiceNewName", Parameter.CommonName);
        editor.PutInt("ServiceGDevType", (int)Parameter.mode);
        editor.PutBoolean("ServiceCorrMode", Parameter.UseInternal);
        editor.PutInt("Radio_Channel", Parameter.RADIO.channel);
        editor.PutInt("Radio_Stream", (int)Parameter.RADIO.stream);
        editor.PutInt("Radio_Type", (int)Parameter.RADIO.radioType);
        editor.PutBoolean("Radio_Internal", Parameter.RADIO.UseInternal);
        editor.PutString("NTRIP_RefFrameID", Parameter.NTRIP.UID1);
        editor.PutString("NTRIP_RefFrameEpoch", Parameter.NTRIP.UID2);
        editor.PutString("NTRIP_Mountpoint", Parameter.NTRIP.MountPoint);
        editor.PutString("NTRIP_Address", Parameter.NTRIP.Host.Address);
        editor.PutString("NTRIP_Port", Parameter.NTRIP.Host.Port);
        editor.PutString("NTRIP_Password", Parameter.NTRIP.Password);
        editor.PutString("NTRIP_UserID", Parameter.NTRIP.UserID);
        editor.PutString("NTRIP_CasterID", Parameter.NTRIP.CasterID);
        editor.PutBoolean("NTRIP_NMEA", Parameter.NTRIP.SendNMEA);
        editor.PutString("NTRIP_Format", Parameter.NTRIP.Format);
        editor.PutBoolean("NTRIP_Internal", Parameter.NTRIP.UseInternal);
        editor.PutBoolean("NTRIP_RTCMtrafo", Parameter.NTRIP.UseRTCMOnlineTransformation);
        editor.PutBoolean("RTX_Internal", Parameter.RTX.UseInternal);
    }

    public void Load(ISharedPreferences preferences)
    {
        // Each current value serves as the default, so a key that was never saved leaves its field
        // unchanged. For example, with no saved keys, the name and mode keep whatever the
        // constructor copied in.
        Parameter.CommonName = preferences.GetString("ServiceNewName", Parameter.CommonName);
        Parameter.mode = (GpsCorrectionMode)preferences.GetInt("ServiceGDevType", (int)Parameter.mode);
        Parameter.UseInternal = preferences.GetBoolean("ServiceCorrMode", Parameter.UseInternal);
        Parameter.RADIO.channel = preferences.GetInt("Radio_Channel", Parameter.RADIO.channel);
        Parameter.RADIO.stream = (streamtype)preferences.GetInt("Radio_Stream", (int)Parameter.RADIO.stream);
        Parameter.RADIO.radioType = (radiotype)preferences.GetInt("Radio_Type", (int)Parameter.RADIO.radioType);
        Parameter.RADIO.UseInternal = preferences.GetBoolean("Radio_Internal", Parameter.RADIO.UseInternal);
        Parameter.NTRIP.UID1 = preferences.GetString("NTRIP_RefFrameID", Parameter.NTRIP.UID1);
        Parameter.NTRIP.UID2 = preferences.GetString("NTRIP_RefFrameEpoch", Parameter.NTRIP.UID2);
        Parameter.NTRIP.MountPoint = preferences.GetString("NTRIP_Mountpoint", Parameter.NTRIP.MountPoint);
        Parameter.NTRIP.Host.Address = preferences.GetString("NTRIP_Address", Parameter.NTRIP.Host.Address);
        Parameter.NTRIP.Host.Port = preferences.GetString("NTRIP_Port", Parameter.NTRIP.Host.Port);
        Parameter.NTRIP.Password = preferences.GetString("NTRIP_Password", Parameter.NTRIP.Password);
        Parameter.NTRIP.UserID = preferences.GetString("NTRIP_UserID", Parameter.NTRIP.UserID);
        Parameter.NTRIP.CasterID = preferences.GetString("NTRIP_CasterID", Parameter.NTRIP.CasterID);
        Parameter.NTRIP.SendNMEA = preferences.GetBoolean("NTRIP_NMEA", Parameter.NTRIP.SendNMEA);
        Parameter.NTRIP.Format = preferences.GetString("NTRIP_Format", Parameter.NTRIP.Format);
        Parameter.NTRIP.UseInternal = preferences.GetBoolean("NTRIP_Internal", Parameter.NTRIP.UseInternal);
        Parameter.NTRIP.UseRTCMOnlineTransformation = preferences.GetBoolean("NTRIP_RTCMtrafo", Parameter.NTRIP.UseRTCMOnlineTransformation);
        Parameter.RTX.UseInternal = preferences.GetBoolean("RTX_Internal", Parameter.RTX.UseInternal);
    }

    public class GpsCorrCombinedParamsParcelCreator : Java.Lang.Object, IParcelableCreator
    {
        /// <summary>
        /// Rebuilds the object by reading the parcel in the order WriteToParcel wrote it.
        /// </summary>
        public Java.Lang.Object CreateFromParcel(Parcel parcel)
        {
            return new GpsCorrCombinedParamsParcel(parcel);
        }

        public Java.Lang.Object[] NewArray(int size)
        {
            // Returns an array of the requested length filled with nulls.
            return new Java.Lang.Object[size];
        }
    }
}
