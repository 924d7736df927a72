// Stand-in for the Android platform API (resource lookup): resource ids come from the Resource designer classes
// of the loaded parts (Resource.Id, Resource.Layout, Resource.String ...); values and layouts come from the part's
// Resources folder: Resources/values/*.xml and Resources/layout|menu/<name>.xml, as embedded resources of the
// part or as files beside it (<output>/Resources/...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content.Res
{
	public static class ResourceTable
	{
		public static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
		public static readonly XNamespace App = "http://schemas.android.com/apk/res-auto";

		static readonly object gate = new object ();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly> ();
		static readonly Dictionary<int, (string Kind, string Name, Assembly Owner)> byId = new Dictionary<int, (string, string, Assembly)> ();
		static readonly Dictionary<(string, string), int> byName = new Dictionary<(string, string), int> ();
		static Dictionary<(string, string), string> values;

		static string KindOf (string nested)
		{
			var k = nested.ToLowerInvariant ();
			switch (k) {
			case "attribute": return "attr";
			case "dimension": return "dimen";
			case "boolean": return "bool";
			case "integer": return "integer";
			default: return k;
			}
		}

		static void Scan ()
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies ()) {
				if (asm.IsDynamic || scanned.Contains (asm))
					continue;
				scanned.Add (asm);
				// A part loaded after the values were read brings its own: read them again.
				values = null;
				var name = asm.GetName ().Name;
				if (name.StartsWith ("System", StringComparison.Ordinal) || name.StartsWith ("Microsoft", StringComparison.Ordinal) || name.StartsWith ("xunit", StringComparison.Ordinal))
					continue;
				Type [] types;
				try { types = asm.GetTypes (); } catch (ReflectionTypeLoadException e) { types = e.Types.Where (t => t != null).ToArray (); }
				foreach (var t in types) {
					if (t.Name != "Resource" || t.IsNested && t.DeclaringType?.Name == "Resource")
						continue;
					foreach (var nested in t.GetNestedTypes (BindingFlags.Public | BindingFlags.NonPublic)) {
						var kind = KindOf (nested.Name);
						foreach (var f in nested.GetFields (BindingFlags.Public | BindingFlags.Static)) {
							if (f.FieldType != typeof (int))
								continue;
							var id = (int) f.GetValue (null);
							var framework = asm == typeof (ResourceTable).Assembly;
							if (!byId.ContainsKey (id) || !framework)
								byId [id] = (kind, f.Name, asm);
							if (!framework || !byName.ContainsKey ((kind, f.Name)))
								byName [(kind, f.Name)] = id;
						}
					}
				}
			}
		}

		public static (string Kind, string Name, Assembly Owner)? Lookup (int id)
		{
			lock (gate) {
				if (!byId.ContainsKey (id))
					Scan ();
				return byId.TryGetValue (id, out var v) ? v : ((string, string, Assembly)?) null;
			}
		}

		public static int Identifier (string kind, string name)
		{
			lock (gate) {
				if (!byName.ContainsKey ((kind, name)))
					Scan ();
				if (byName.TryGetValue ((kind, name), out var id))
					return id;
				// Designer fields are PascalCase or keep the XML name (a '.' of it as '_', as the build names
				// fields); try both spellings.
				var field = name.Replace ('.', '_');
				if (byName.TryGetValue ((kind, field), out id))
					return id;
				var alt = string.Concat (field.Split ('_').Select (p => p.Length == 0 ? p : char.ToUpperInvariant (p [0]) + p.Substring (1)));
				if (byName.TryGetValue ((kind, alt), out id))
					return id;
				// A value of the Resources folder that no designer field names has an id all the same, as the
				// build gives every resource one.
				if (!Values ().ContainsKey ((kind, name)))
					return 0;
				id = unnamedIds--;
				byId [id] = (kind, name, typeof (ResourceTable).Assembly);
				byName [(kind, name)] = id;
				return id;
			}
		}

		static int unnamedIds = 0x7fffffff;

		public static string NameOf (int id) => Lookup (id)?.Name;

		// "@+id/name", "@id/name", "@android:id/text1" -> the designer id (0 when none).
		public static int IdOf (string reference)
		{
			if (string.IsNullOrEmpty (reference))
				return 0;
			// The android: prefix is simply dropped, so "@android:id/text1" resolves by kind and
			// name in the same table as the app's own ids, unlike Android, which keeps the
			// framework package apart.
			var r = reference.TrimStart ('@', '+');
			if (r.StartsWith ("android:", StringComparison.Ordinal))
				r = r.Substring (8);
			var slash = r.IndexOf ('/');
			return slash < 0 ? 0 : Identifier (r.Substring (0, slash), r.Substring (slash + 1));
		}

		static IEnumerable<(string Name, Func<Stream> Open)> Files (string folder)
		{
			var seen = new HashSet<string> ();
			lock (gate)
				Scan ();
			foreach (var asm in byId.Values.Select (v => v.Owner).Distinct ()) {
				foreach (var res in asm.GetManifestResourceNames ()) {
					var n = res.Replace ('\\', '/');
					var marker = "Resources/" + folder + "/";
					var i = n.IndexOf (marker, StringComparison.Ordinal);
					string file = i >= 0 ? n.Substring (i + marker.Length) : null;
					if (file == null) {
						var dotted = ".Resources." + folder + ".";
						i = n.IndexOf (dotted, StringComparison.Ordinal);
						file = i >= 0 ? n.Substring (i + dotted.Length) : null;
					}
					// Values files of every part are read (each part has its own colors.xml, strings.xml).
					if (file != null && seen.Add (folder == "values" ? asm.FullName + "/" + file : file))
						yield return (file, () => asm.GetManifestResourceStream (res));
				}
			}
			var dir = Path.Combine (AppContext.BaseDirectory, "Resources", folder);
			if (Directory.Exists (dir))
				foreach (var f in Directory.GetFiles (dir, "*.xml"))
					if (seen.Add (Path.GetFileName (f)))
						yield return (Path.GetFileName (f), () => File.OpenRead (f));
		}

		public static XDocument LoadXml (string folder, int id)
		{
			var name = NameOf (id) ?? throw new Resources.NotFoundException ("Resource ID #0x" + id.ToString ("x"));
			foreach (var (file, open) in Files (folder)) {
				var stem = Path.GetFileNameWithoutExtension (file);
				// File names match ignoring case and underscores, so a layout main_view.xml
				// answers the designer name MainView; Android matches resource names exactly.
				if (string.Equals (stem, name, StringComparison.OrdinalIgnoreCase) || string.Equals (stem.Replace ("_", ""), name, StringComparison.OrdinalIgnoreCase)) {
					using (var s = open ())
						return XDocument.Load (s);
				}
			}
			throw new Resources.NotFoundException ("Resource ID #0x" + id.ToString ("x") + " (" + folder + "/" + name + ")");
		}

		static Dictionary<(string, string), string> Values ()
		{
			lock (gate) {
				if (values != null)
					return values;
				var v = new Dictionary<(string, string), string> ();
				foreach (var (file, open) in Files ("values")) {
					XDocument doc;
					using (var s = open ())
						doc = XDocument.Load (s);
					foreach (var e in doc.Root.Elements ()) {
						var n = (string) e.Attribute ("name");
						if (n == null)
							continue;
						var kind = e.Name.LocalName == "item" ? (string) e.Attribute ("type") : e.Name.LocalName;
						if (kind == "string-array" || kind == "array")
							v [("array", n)] = string.Join ("\u0001", e.Elements ("item").Select (i => Unescape (i.Value)));
						else
							v [(kind, n)] = Unescape (e.Value);
					}
				}
				return values = v;
			}
		}

		static string Unescape (string s) => s.Replace ("\\n", "\n").Replace ("\\'", "'").Replace ("\\\"", "\"").Replace ("\\t", "\t");

		// Android's own strings the framework ids name.
		static readonly Dictionary<int, string> frameworkStrings = new Dictionary<int, string> {
			[global::Android.Resource.String.Ok] = "OK", [global::Android.Resource.String.Cancel] = "Cancel",
			[global::Android.Resource.String.Yes] = "Yes", [global::Android.Resource.String.No] = "No",
		};

		public static string Value (string kind, int id)
		{
			if (kind == "string" && frameworkStrings.TryGetValue (id, out var fs))
				return fs;
			var e = Lookup (id) ?? throw new Resources.NotFoundException ("Resource ID #0x" + id.ToString ("x"));
			var vals = Values ();
			if (vals.TryGetValue ((kind, e.Name), out var s))
				return s;
			// When no name matches exactly, any value whose name equals the designer name once
			// underscores are dropped and case is ignored is taken, a loose match Android does not
			// make.
			foreach (var kv in vals)
				if (kv.Key.Item1 == kind && string.Equals (kv.Key.Item2.Replace ("_", ""), e.Name, StringComparison.OrdinalIgnoreCase))
					return kv.Value;
			throw new Resources.NotFoundException ("String resource ID #0x" + id.ToString ("x") + " (" + kind + "/" + e.Name + ")");
		}

		public static string ValueByName (string kind, string name) => Values ().TryGetValue ((kind, name), out var s) ? s : null;

		// A text attribute of a layout: a literal, or "@string/name".
		public static string Text (Context context, string attribute)
		{
			if (attribute == null)
				return null;
			if (attribute.StartsWith ("@string/", StringComparison.Ordinal)) {
				var name = attribute.Substring (8);
				return ValueByName ("string", name) ?? throw new Resources.NotFoundException ("@string/" + name);
			}
			return attribute.StartsWith ("\\@", StringComparison.Ordinal) ? attribute.Substring (1) : attribute;
		}
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		/// <summary>
		/// Does nothing here; in Xamarin.Android it updates the ids of the app's Resource designer
		/// class.
		/// </summary>
		public static void UpdateIdValues () { }
	}
}
