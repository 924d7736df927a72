/*
 * Wraps System.IO.Path calls so that a null argument yields string.Empty and an empty argument is
 * returned unchanged. Any exception thrown by Path is caught and turned into string.Empty.
 */
using System;
using System.IO;


namespace Brimeto.Solvarix.Core.Model.Storage
{
// some helper methods that do not throw exceptions

	public static class SafePath
	{
		public static string GetFileName(string fname)
		{
			if (fname == null)
			{
				return string.Empty;
			}
			// An empty name is returned before Path is reached, so the result for "" is the same
			// in all five helpers.
			if (fname.Equals(string.Empty))
			{
				return fname;
			}
			try
			{
				return Path.GetFileName(fname);
			}
			catch
			{
				return string.Empty;
			}
		}

		public static string GetDirectoryName(string fname)
		{
			if (fname == null)
			{
				return string.Empty;
			}
			if (fname.Equals(string.Empty))
			{
				return fname;
			}
			try
			{
				return Path.GetDirectoryName(fname);
			}
			catch
			{
				return string.Empty;
			}
		}

		public static string GetFileNameWithoutExtension(string fname)
		{
			if (fname == null)
			{
				return string.Empty;
			}
			if (fname.Equals(string.Empty))
			{
				return fname;
			}
			try
			{
				return Path.GetFileNameWithoutExtension(fname);
			}
			catch
			{
				return string.Empty;
			}
		}

		public static string GetExtension(string fname)
		{
			if (fname == null)
			{
				return string.Empty;
			}
			if (fname.Equals(string.Empty))
			{
				return fname;
			}
			try
			{
				return Path.GetExtension(fname);
			}
			catch
			{
				return string.Empty;
			}
		}

		public static string ChangeExtension(string fname, string newext)
		{
			if (fname == null)
			{
				return string.Empty;
			}
			if (fname.Equals(string.Empty))
			{
				return fname;
			}
			// A null newext becomes an empty string rather than being passed on as null.
			// Path.ChangeExtension then keeps the final period, so "a.txt" gives "a." where null
			// would have given "a".
			string extension = string.Empty;
			if (newext != null)
			{
				extension = newext;
			}
			try
			{
				return Path.ChangeExtension(fname, extension);
			}
			catch
			{
				return string.Empty;
			}
		}
	}


}
