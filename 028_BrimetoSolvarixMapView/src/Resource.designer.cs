#pragma warning disable 1591
// Generated resource ids of the map view's Android resources (colours and bitmaps it loads).

namespace Brimeto.Solvarix.MapView
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		public partial class Color
		{
			public const int BrimetoGrayLight = 2131034112;
			public const int BrimetoRed = 2131034113;
			public const int CompassMiddleColor = 2131034114;
			public const int NodeColor = 2131034115;
			public const int SolvarixTextColorDark = 2131034116;
			public const int SolvarixTextColorLight = 2131034117;

			private Color()
			{
			}
		}

		public partial class Drawable
		{
			public const int CursorAmber = 2131099648;
			public const int CursorGreen = 2131099649;
			public const int CursorRed = 2131099650;
			public const int FontAtlas = 2131099651;
			public const int NodeAtlas = 2131099652;
			public const int Stamp_Camera = 2131099653;
			public const int Stamp_Exclamation = 2131099654;
			public const int Stamp_GreenTick = 2131099655;
			public const int Stamp_Question = 2131099656;
			public const int Stamp_RedCross = 2131099657;
			public const int takephoto = 2131099658;
			public const int takesketch = 2131099659;

			private Drawable()
			{
			}
		}
	}
}
#pragma warning restore 1591
