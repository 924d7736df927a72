using System;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	/// <summary>
	/// Token response model; call_time is not part of the reply and is set by the caller so expiry
	/// can be judged as call_time plus expires_in seconds.
	/// </summary>
	public class AccessTokenBrideRo
	{
		public string token_type { get; set; }
		public int expires_in { get; set; }
		public string access_token { get; set; }
		public DateTime call_time { get; set; }//call time UTC
	}//end of AccessTokenBrideRo


	public class AccessTokenBrideRoMapAPI
	{
		public string token_type { get; set; }
		public string access_token { get; set; }


	}//end of AccessTokenBrideRoMapAPI

}//end of namemapsaces
