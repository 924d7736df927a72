// Stand-in for the Android platform API (Java.Interop runtime): marks a static method whose result Java reads as a named static field (a Parcelable's CREATOR).
using System;

namespace Java.Interop
{
	[AttributeUsage (AttributeTargets.Method, AllowMultiple = false)]
	public sealed class ExportFieldAttribute : Attribute
	{
		public ExportFieldAttribute (string name) { Name = name; }
		public string Name { get; }
	}
}
