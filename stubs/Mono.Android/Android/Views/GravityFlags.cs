// Stand-in for the Android platform API (Android.Views.GravityFlags).
using System;

namespace Android.Views
{
	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0,
		CenterHorizontal = 1,
		Left = 3,
		Right = 5,
		CenterVertical = 16,
		Center = 17,
		Top = 48,
		Bottom = 80,
		FillVertical = 112,
		FillHorizontal = 7,
		Fill = 119,
		Start = 8388611,
		End = 8388613,
	}
}
