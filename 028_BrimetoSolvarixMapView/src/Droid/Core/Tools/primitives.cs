/*
 * Gives string-to-int extension helpers and a diagnostics logger. The logger prefixes each message
 * with the seconds elapsed and sends it to the IDiagnostics service. When WMSdiagnostics is on, it
 * also appends the message to diagnostics.txt in the SolvarixWMS folder. One lock guards all log
 * state, and the file is emptied on the first file write.
 */
namespace Brimeto.Solvarix.MapView.Droid.Core.Tools;

using System;
using System.IO;
using System.Threading;
using Brimeto.Solvarix.DependencyInjection;

public static class primitives
{
	public static bool WMSdiagnostics;
	private static readonly object m_o;
	private static bool m_boolTimerInit;

	/// <summary>
	/// The static constructor sets this to true, so every message carries the elapsed-time prefix.
	/// </summary>
	private static readonly bool VBMath_Randomized = false;
	private static int m_TicDiff;

	static primitives()
	{
		WMSdiagnostics = false;
      
		m_TicDiff = 0;
      
		m_boolTimerInit = false;
      
		m_o = new object();
      
		VBMath_Randomized = true;
	}

	public static int ToInteger(this string In)
	{
		// Only an empty string maps to int.MinValue; any other text that int.Parse rejects throws.
		if (In == "")
		{
			return int.MinValue;
		}
    
		return int.Parse(In);
	}

	public static int ToInteger(this string In, int Default)
	{
		// Empty or unparsable text gives Default instead of an exception.
		if (In == "")
		{
			return Default;
		}

		try
		{
			return int.Parse(In);
		}
		catch
		{
			return Default;
		}
	}
  
	private static void Init()
	{
		object _ObjectLock = m_o;
		bool lockTaken = false;
    
		try
		{
			Monitor.Enter(_ObjectLock, ref lockTaken);

			if (m_boolTimerInit == false)
			{
				// Opening without append empties the file, and the start tick recorded next makes
				// later timestamps count from this moment.
				StreamWriter output = new StreamWriter(DependencyManager.Get<IFolderProvider.IFolderProvider>().SolvarixWMS + Path.DirectorySeparatorChar + "diagnostics.txt", false, System.Text.Encoding.UTF8);

				output.Close();
			
				m_TicDiff = Environment.TickCount;
			
				m_boolTimerInit = true;
			}
		}
		finally
		{
			if (lockTaken)
				Monitor.Exit(_ObjectLock);
		}
	}

	public static void diagnostics(string comment)
	{
		double d = 0;
		object _ObjectLock = m_o;
		bool lockTaken = false;
    
		try
		{
			Monitor.Enter(_ObjectLock, ref lockTaken);

			// Seconds since the start tick, shown with one decimal: 2300 ms gives "{2.3}  ". Until
			// Init runs, the start tick is 0.
			d = Environment.TickCount - m_TicDiff;
			d /= 1000d;
			string s = "{" + d.ToString("F1") + "}  ";
    
			IDiagnostics.IDiagnostics diag = DependencyManager.Get<IDiagnostics.IDiagnostics>();
			if (WMSdiagnostics)
			{
				string pathName;

				if (m_boolTimerInit == false)
				{
					// Init takes the same lock; a Monitor is reentrant, so calling it while this
					// thread holds the lock does not block.
					Init();
				}

				pathName = DependencyManager.Get<IFolderProvider.IFolderProvider>().SolvarixWMS;

				if (VBMath_Randomized)
				{
					StreamWriter output = File.AppendText(pathName + Path.DirectorySeparatorChar + "diagnostics.txt");

					output.Write(s + comment + "\r\n");
					output.Close();
				}
				else
				{
					StreamWriter output = File.AppendText(pathName + Path.DirectorySeparatorChar + "diagnostics.txt");

					output.Write(comment + "\r\n");
					output.Close();
				}
			}

			if (VBMath_Randomized)
			{
				diag.MapDiagnostics(s + comment);
			}
			else
			{
				diag.MapDiagnostics(comment);
			}
		}
		finally
		{
			if (lockTaken)
				Monitor.Exit(_ObjectLock);
		}

	}
}
