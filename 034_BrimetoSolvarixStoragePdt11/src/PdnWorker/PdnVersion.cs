namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
	public enum PdnVersion
	{
		Unknown,
		V1003 = 1003,
		V1004,
		V1005,
		V1006,
		V1007,
		V1008,
		V1009,
		/// <summary>
		/// Explicit because 1010 is skipped; later members count up from 1011.
		/// </summary>
		V1011 = 1011,
		V1012,
		V1013,
		V1014,
		V1015,
		V1016,
		V1017,
		V1018,
		V1019,
		V1020,
		V2000 = 2000,
		V2001,
		V2002,
		V2003,
		V2004,
		V2005,
		V2006,
		V2007,
		V2008,
		V2009,
		V3000 = 3000,
		V3001,
		V3002,
		V3003,
		V3004,
		V3005,
		V3006,
		V3007,
		V3008,
		V3009,
		V3010,
		V3011,
		V3012,
		V3013,
		V3014,
		V3015,
		V3016,
		V3017,
		V3018,
		V3019,
		V3020,
		V3021,
		V3022,
		V3023,
		V3024,
		V3025,
		V3026,
		V3027,
		V3028,
		V3029,
		V3030,
		V3031,
		V3032,
		V3033,
		V3034,
		V3035,
		V4000 = 4000,
		V4001,
		V4002,
		/// <summary>
		/// Same value as V3034; files older than this are outside the accepted range.
		/// </summary>
		MinimumVersion = 3034,
		/// <summary>
		/// Same value as V4002; must move when a newer member is added.
		/// </summary>
		CurrentVersion = 4002,
		/// <summary>
		/// Release names read by the project and symbol file readers: 4.00 patch 2 is V4002; the
		/// 5.00 releases come after every file version above.
		/// </summary>
		Pdn400p2 = 4002,
		Pdn500 = 5000,
		Pdn500p1p3 = 5013,
		Pdn500p1p5 = 5015,
		Pdn500p2 = 5020
	}
}
