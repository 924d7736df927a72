/*
 * Each nonzero member sets its own bit, so several can be OR-ed into one byte, and zero means no
 * bit is set.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum RTCMInvMsgs : byte
    {
        RTCMInv_MTNone = 0x00,
        RTCMInv_MT3 = 0x01,
        RTCMInv_MT4 = 0x02,
        RTCMInv_MT5 = 0x04,
        RTCMInv_MT6 = 0x08,
        RTCMInv_MT7 = 0x10
    }
}
