/*
 * Event data carrying one flag, set from the constructor's activated argument.
 */
using System;

namespace Brimeto.Solvarix.MapView.Droid
{
	public class MapECompassEventArgs : EventArgs
	{
		public bool active;

		public MapECompassEventArgs(bool activated)
		{
			active = activated;
		}
	}
}
