// Stand-in for the Android platform API (Android.Views.LayoutInflater): builds views from the calling part's
// layout XML (element names are view classes; android:id, text, hint, visibility, enabled, checked, tag,
// orientation are applied), with ids from its Resource designer. Android's own simple list layouts are built in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/LayoutInflater", DoNotGenerateAcw = true)]
	public partial class LayoutInflater : global::Java.Lang.Object
	{
		readonly Context context;

		protected LayoutInflater (Context context) { this.context = context; }
		protected LayoutInflater (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		internal static LayoutInflater Create (Context context) => new LayoutInflater (context);

		public virtual Context Context => context;
		/// <summary>
		/// When the context gives no inflater service, a new inflater is built here, while Android
		/// throws an AssertionError.
		/// </summary>
		public static LayoutInflater From (Context context) => (LayoutInflater) context?.GetSystemService (Context.LayoutInflaterService) ?? new LayoutInflater (context);
		public static LayoutInflater FromContext (Context context) => From (context);
		public virtual LayoutInflater CloneInContext (Context newContext) => new LayoutInflater (newContext);

		public View Inflate (int resource, ViewGroup root) => Inflate (resource, root, root != null);

		/// <summary>
		/// Layout attributes are never read here, so the inflated view gets no layout parameters
		/// from its root, while Android builds them with the root's GenerateLayoutParams.
		/// </summary>
		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			var view = BuiltIn (resource) ?? Build (ResourceTable.LoadXml ("layout", resource).Root, root, attachToRoot);
			if (root != null && attachToRoot && view.Parent == null) {
				root.AddView (view);
				return root;
			}
			return view;
		}

		View BuiltIn (int resource)
		{
			switch (resource) {
			case global::Android.Resource.Layout.SimpleListItem1:
			case global::Android.Resource.Layout.SimpleSpinnerItem:
			case global::Android.Resource.Layout.SimpleSpinnerDropDownItem:
			case global::Android.Resource.Layout.SimpleDropDownItem1Line:
			case global::Android.Resource.Layout.SelectDialogItem:
			case global::Android.Resource.Layout.SimpleListItemActivated1:
				return new global::Android.Widget.TextView (context) { Id = global::Android.Resource.Id.Text1 };
			case global::Android.Resource.Layout.SimpleListItemSingleChoice:
			case global::Android.Resource.Layout.SimpleListItemMultipleChoice:
			case global::Android.Resource.Layout.SimpleListItemChecked:
			case global::Android.Resource.Layout.SelectDialogSingleChoice:
			case global::Android.Resource.Layout.SelectDialogMultiChoice:
				return new global::Android.Widget.CheckedTextView (context) { Id = global::Android.Resource.Id.Text1 };
			case global::Android.Resource.Layout.SimpleListItem2:
				var l = new global::Android.Widget.LinearLayout (context) { Orientation = global::Android.Widget.Orientation.Vertical };
				l.AddView (new global::Android.Widget.TextView (context) { Id = global::Android.Resource.Id.Text1 });
				l.AddView (new global::Android.Widget.TextView (context) { Id = global::Android.Resource.Id.Text2 });
				return l;
			}
			return null;
		}

		static readonly string [] prefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

		static Type ViewType (string element)
		{
			if (element == "view" || element == "View")
				return typeof (View);
			var asms = AppDomain.CurrentDomain.GetAssemblies ();
			if (!element.Contains (".")) {
				foreach (var p in prefixes) {
					var t = typeof (View).Assembly.GetType (p + element, false);
					if (t != null)
						return t;
				}
			} else {
				var wanted = element.Replace ("$", "+");
				foreach (var a in asms) {
					if (a.IsDynamic) continue;
					Type t = null;
					try { t = a.GetTypes ().FirstOrDefault (x => string.Equals (x.FullName, wanted, StringComparison.OrdinalIgnoreCase)); } catch (System.Reflection.ReflectionTypeLoadException) { }
					if (t != null)
						return t;
				}
				// Java package names map to namespaces: take the class name within the stand-in.
				var simple = element.Substring (element.LastIndexOf ('.') + 1);
				var match = typeof (View).Assembly.GetTypes ().FirstOrDefault (x => x.Name == simple && typeof (View).IsAssignableFrom (x));
				if (match != null)
					return match;
			}
			throw new InflateException ("Binary XML file: Error inflating class " + element);
		}

		internal View Create (XElement e)
		{
			if (e.Name.LocalName == "include") {
				var layout = (string) e.Attribute ("layout");
				var included = Inflate (ResourceTable.IdOf (layout), null, false);
				Apply (included, e);
				return included;
			}
			if (e.Name.LocalName == "fragment")
				return CreateFragment (e);
			var type = ViewType (e.Name.LocalName);
			var ctor = type.GetConstructor (new [] { typeof (Context), typeof (global::Android.Util.IAttributeSet) });
			// Views get a null attribute set here, so custom views that read their attributes see
			// none, while Android passes the parsed XML attributes.
			var view = ctor != null ? (View) ctor.Invoke (new object [] { context, null }) : (View) Activator.CreateInstance (type, context);
			Apply (view, e);
			return view;
		}

		// A <fragment android:name="Namespace.Class"> becomes a container holding a new fragment of that
		// class, added to the inflating fragment's child fragments (or the activity's) under the tag's id.
		View CreateFragment (XElement e)
		{
			var name = (string) (e.Attribute (ResourceTable.Android + "name") ?? e.Attribute ("class"));
			var type = AppDomain.CurrentDomain.GetAssemblies ().Where (a => !a.IsDynamic).Select (a => a.GetType (name, false)).FirstOrDefault (t => t != null)
				?? throw new InflateException ("Binary XML file: Error inflating class fragment " + name);
			var container = new global::Android.Widget.FrameLayout (context);
			Apply (container, e);
			var parent = global::AndroidX.Fragment.App.Fragment.Inflating;
			var manager = parent != null ? parent.ChildFragmentManager : (context as global::AndroidX.Fragment.App.FragmentActivity)?.SupportFragmentManager;
			manager?.Add ((global::AndroidX.Fragment.App.Fragment) Activator.CreateInstance (type), container.Id, (string) e.Attribute (ResourceTable.Android + "tag"));
			return container;
		}

		View Build (XElement e, ViewGroup root, bool attachToRoot)
		{
			if (e.Name.LocalName == "merge") {
				if (root == null || !attachToRoot)
					throw new InflateException ("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				foreach (var c in e.Elements ())
					root.AddView (BuildTree (c));
				return root;
			}
			return BuildTree (e);
		}

		View BuildTree (XElement e)
		{
			var view = Create (e);
			// Children of a view that is not a ViewGroup are skipped here, including
			// <requestFocus/>, while Android honours that tag inside any view, for example an
			// EditText.
			if (view is ViewGroup group)
				foreach (var c in e.Elements ()) {
					if (c.Name.LocalName == "requestFocus") { view.RequestFocus (); continue; }
					// A nested <merge> has its children flattened into the group here, while
					// Android throws an InflateException because merge must be the root element.
					if (c.Name.LocalName == "merge") { foreach (var m in c.Elements ()) group.AddView (BuildTree (m)); continue; }
					group.AddView (BuildTree (c));
				}
			view.FinishInflate ();
			return view;
		}

		void Apply (View view, XElement e)
		{
			var A = ResourceTable.Android;
			var id = (string) e.Attribute (A + "id");
			if (id != null)
				view.Id = ResourceTable.IdOf (id);
			var tag = (string) e.Attribute (A + "tag");
			if (tag != null)
				view.Tag = new global::Java.Lang.String (ResourceTable.Text (context, tag));
			switch ((string) e.Attribute (A + "visibility")) {
			case "gone": view.Visibility = ViewStates.Gone; break;
			case "invisible": view.Visibility = ViewStates.Invisible; break;
			}
			if ((string) e.Attribute (A + "enabled") == "false")
				view.Enabled = false;
			if ((string) e.Attribute (A + "clickable") == "true")
				view.Clickable = true;
			if (view is global::Android.Widget.TextView tv) {
				var text = (string) e.Attribute (A + "text");
				if (text != null) tv.Text = ResourceTable.Text (context, text);
				var hint = (string) e.Attribute (A + "hint");
				if (hint != null) tv.Hint = ResourceTable.Text (context, hint);
			}
			if (view is global::Android.Widget.ICheckable ch && (string) e.Attribute (A + "checked") == "true")
				ch.Checked = true;
			if (view is global::Android.Widget.LinearLayout ll)
				ll.Orientation = (string) e.Attribute (A + "orientation") == "vertical" ? global::Android.Widget.Orientation.Vertical : global::Android.Widget.Orientation.Horizontal;
		}
	}

	[Register ("android/view/InflateException", DoNotGenerateAcw = true)]
	public partial class InflateException : global::Java.Lang.RuntimeException
	{
		public InflateException () { }
		public InflateException (string message) : base (message) { }
		protected InflateException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
