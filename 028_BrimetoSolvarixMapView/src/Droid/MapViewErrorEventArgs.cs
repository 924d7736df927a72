/*
 * Error event data wrapping an exception; callerId stays -1 unless the two-argument constructor
 * supplies one.
 */
using System;

namespace Brimeto.Solvarix.MapView.Droid
{
	public class MapViewErrorEventArgs : EventArgs
	{
		public Exception exception;
		public int callerId = -1;
		public MapViewErrorEventArgs(Exception exc)
		{
			exception = exc;
			callerId = -1;
		}
		public MapViewErrorEventArgs(Exception exc, int callerId)
		{
			exception = exc;
			this.callerId = callerId;
		}
	}
}
