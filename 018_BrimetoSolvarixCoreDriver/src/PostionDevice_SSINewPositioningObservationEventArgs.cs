namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// Where a streamed position comes from: the receiver's positioning stream or an NMEA/Novatel
    /// log.
    /// </summary>
    public enum StreamingPosOrNMEA
    {
        Normal,
        Novatel
    }

    /// <summary>
    /// The values of the last positioning observation the receiver streamed, handed on to the
    /// position handling. Shared by all receivers: each new observation overwrites the last.
    /// </summary>
    public static class PostionDevice_SSINewPositioningObservationEventArgs
    {
        public static StreamingPosOrNMEA ev_posType;
        public static string strTimestamp;
        public static double ev_latitude;
        public static double ev_longitude;
        public static double ev_height;
        public static double ev_ellhgt;
        public static string gpstypetext;
        public static string gpstypeshorttext;
        public static ushort numSVs;
        public static double ev_differentialAge;
        public static double ev_precislat;
        public static double ev_precislon;
        public static double ev_precishgt;
        public static double ev_PDOP;
        public static double ev_HDOP;
        public static double ev_VDOP;
    }
}
