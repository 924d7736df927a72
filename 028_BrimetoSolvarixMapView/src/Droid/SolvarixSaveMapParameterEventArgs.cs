/*
 * Event data pairing an UpdateMapParameter key with one value; the overload chosen by the
 * argument's compile-time type fills only its own field, so passing 5 sets intValue and passing
 * 5.0 sets doubleValue.
 */
using System;
namespace Brimeto.Solvarix.MapView.Droid
{
	public class SolvarixSaveMapParameterEventArgs : EventArgs
	{
		public UpdateMapParameter key;
		public double doubleValue;
		public int intValue;
		public bool boolValue;

		public SolvarixSaveMapParameterEventArgs(UpdateMapParameter parameter, double value)
		{
			key = parameter;
			doubleValue = value;
		}
		public SolvarixSaveMapParameterEventArgs(UpdateMapParameter parameter, int value)
		{
			key = parameter;
			intValue = value;
		}
		public SolvarixSaveMapParameterEventArgs(UpdateMapParameter parameter, bool value)
		{
			key = parameter;
			boolValue = value;
		}
	}
}
