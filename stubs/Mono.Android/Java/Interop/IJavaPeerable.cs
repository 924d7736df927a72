// Stand-in for the Android platform API (Java.Interop runtime): the peer interface of managed wrappers.
using System;

namespace Java.Interop
{
	/// <summary>
	/// Java.Interop's interface also carries peer state, disposal and finalization hooks and
	/// SetPeerReference; this stub keeps only the two references.
	/// </summary>
	public interface IJavaPeerable : IDisposable
	{
		JniObjectReference PeerReference { get; }
		JniPeerMembers JniPeerMembers { get; }
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method, AllowMultiple = false)]
	public sealed class JavaTypeParametersAttribute : Attribute
	{
		public JavaTypeParametersAttribute (string [] typeParameters) { TypeParameters = typeParameters; }
		public string [] TypeParameters { get; }
		public string GenericTypeParameters { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class ExportAttribute : Attribute
	{
		public ExportAttribute () { }
		public ExportAttribute (string name) { Name = name; }
		public string Name { get; }
		public string SuperArgumentsString { get; set; }
		public Type [] Throws { get; set; }
	}

	public static class JavaObjectExtensions
	{
		public static TResult JavaCast<TResult> (this IJavaPeerable self) where TResult : class, IJavaPeerable
		{
			if (self == null)
				return null;
			if (self is TResult r)
				return r;
			return (TResult) PeerTable.GetObject (self.PeerReference.Handle, typeof (TResult));
		}
	}

	public static class TypeManager
	{
		static readonly System.Collections.Generic.List<(string [] Packages, Converter<string, Type> [] Lookups)> packages = new ();

		public static void RegisterPackages (string [] packages, Converter<string, Type> [] lookups)
		{
			lock (TypeManager.packages)
				TypeManager.packages.Add ((packages, lookups));
		}

		public static string LookupTypeMapping (string [] mappings, string javaType)
		{
			foreach (var m in mappings) {
				var i = m.IndexOf (':');
				if (i > 0 && m.Substring (0, i) == javaType)
					return m.Substring (i + 1);
			}
			return null;
		}
	}
}
