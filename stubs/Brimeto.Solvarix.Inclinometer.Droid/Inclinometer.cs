// Stand-in for the Brimeto.Solvarix.Inclinometer.Droid binding (the device tilt sensor): a plain device stand-in.
// It keeps its context and listener; no sensor is read, so the listener is never called.
using System;
using Android.Content;

namespace Brimeto.Solvarix.Inclinometer.Droid
{
	public interface IInclinometerListener
	{
		void OnLevelled ();
		void OnOutOfLevel ();
		void OnValues (float [] p0);
	}

	public class Inclinometer : IDisposable
	{
		public Inclinometer (Context context, IInclinometerListener listener)
		{
			Context = context;
			Listener = listener;
		}

		public Context Context { get; private set; }
		public IInclinometerListener Listener { get; private set; }

		public void Stop () { }

		public void Dispose ()
		{
			Listener = null;
			Context = null;
		}
	}
}
