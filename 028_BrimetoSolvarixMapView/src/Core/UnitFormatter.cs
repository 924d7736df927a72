using System.Globalization;

namespace Brimeto.Solvarix.MapView.Core
{
	/// <summary>
	/// Distance texts of the map scale in the units the user chose.
	/// </summary>
	public static class UnitFormatter
	{
		private const double FeetPerMeter = 3.28083989501312;
		private const double FeetPerMile = 5280.0;

		public static bool ImperialUnits { get; set; }

		/// <summary>
		/// A distance in metres as miles from one mile up, else as feet, else as inches, with the
		/// decimal point of the invariant culture like the metric texts.
		/// </summary>
		public static string DistanceStringImperial(float meters)
		{
			double feet = meters * FeetPerMeter;
			if (feet >= FeetPerMile)
				return (feet / FeetPerMile).ToString("F1", NumberFormatInfo.InvariantInfo) + " mi";
			if (feet >= 1.0)
				return feet.ToString("F0", NumberFormatInfo.InvariantInfo) + " ft";
			return (feet * 12.0).ToString("F1", NumberFormatInfo.InvariantInfo) + " in";
		}
	}
}
