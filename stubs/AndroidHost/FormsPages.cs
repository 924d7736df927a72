// The host's part for Forms pages (a Xamarin.Forms page in the native view the Forms platform stand-in embeds it in,
// which makes no native views of its elements): prints the page's visible elements as part of the screen and hands the
// user's events to them as the platform's views would: a tap to the element (or its nearest parent that takes taps:
// a button, an element with a tap gesture, a list's row), typed text to an entry, a row's tap to its list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using NativeView = Android.Views.View;

namespace AndroidHost
{
	static class FormsPages
	{
		// The rows a collection view shows: one view made from its item template for each item.
		static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> rowViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>> ();

		// Prints the Forms page a native view holds; false for other views.
		internal static bool Print (StringBuilder sb, NativeView v, int depth)
		{
			if (!(v is EmbeddedPageView page))
				return false;
			Print (sb, page.Page, depth);
			return true;
		}

		// click <text|name> [<n>], type <name> <text>, item <list> <n>: to the Forms page the top window shows; false
		// when it shows none or for other events.
		internal static bool Deliver (NativeView window, string [] w, string line)
		{
			var kind = w [0].ToLowerInvariant ();
			if (!(kind == "click" || w.Length > 2 && (kind == "type" || kind == "item")) || !(Page (window) is Page page))
				return false;
			switch (kind) {
			case "click":
				var row = w.Length > 2 && int.TryParse (w [^1], out var n) ? n : (int?) null;
				var name = string.Join (" ", w.Skip (1).Take (w.Length - (row == null ? 1 : 2)));
				Tap (Find (page, name, row));
				return true;
			case "type":
				var text = line.Substring (line.IndexOf (w [1], w [0].Length, StringComparison.Ordinal) + w [1].Length).Trim ();
				((Find (page, w [1], null) as InputView) ?? throw new InvalidOperationException (w [1] + " takes no text")).Text = text;
				return true;
			case "item":
				var list = Find (page, w [1], null);
				var rows = Rows (list) ?? throw new InvalidOperationException (w [1] + " is no list");
				var i = int.Parse (w [2]);
				if (i < 0 || i >= rows.Count) throw new InvalidOperationException (w [1] + " has no item " + i);
				Tap (rows [i]);
				return true;
			}
			return false;
		}

		static Page Page (NativeView v)
		{
			if (v == null || v.Visibility != Android.Views.ViewStates.Visible) return null;
			if (v is EmbeddedPageView p) return p.Page;
			if (v is Android.Views.ViewGroup g)
				for (int i = 0; i < g.ChildCount; i++)
					if (Page (g.GetChildAt (i)) is Page found) return found;
			return null;
		}

		static void Print (StringBuilder sb, Element e, int depth)
		{
			if (e is VisualElement ve && !ve.IsVisible)
				return;
			var line = Describe (e);
			if (line != null)
				sb.Append (' ', depth * 2).AppendLine (line);
			var inner = line == null ? depth : depth + 1;
			var rows = Rows (e);
			if (rows != null)
				for (int i = 0; i < rows.Count && i < 50; i++)
					sb.Append (' ', inner * 2).AppendLine (i + (Selected (e, rows [i]) ? " (*) " : ": ") + string.Join (" | ", Shown (rows [i]).Select (Text).Where (t => !string.IsNullOrEmpty (t))));
			else
				foreach (var c in Children (e))
					Print (sb, c, inner);
		}

		// A list's row whose item is selected.
		static bool Selected (Element list, Element row) => row.BindingContext != null && (list is ListView lv ? Equals (lv.SelectedItem, row.BindingContext)
			: list is SelectableItemsView s && (Equals (s.SelectedItem, row.BindingContext) || (s.SelectedItems?.Contains (row.BindingContext) ?? false)));

		// One line for an element with a name, a text or rows; other elements only pass their children on.
		static string Describe (Element e)
		{
			var parts = new List<string> ();
			if (!string.IsNullOrEmpty (e.AutomationId ?? e.StyleId)) parts.Add ("#" + (e.AutomationId ?? e.StyleId));
			if (e is InputView input) parts.Add (!string.IsNullOrEmpty (input.Text) ? "\"" + input.Text + "\"" : "(hint \"" + input.Placeholder + "\")");
			else if (Text (e) is string t && t.Length > 0) parts.Add (e is ImageButton ? "(image " + t + ")" : "\"" + t + "\"");
			if (e is Switch s) parts.Add (s.IsToggled ? "[x]" : "[ ]");
			if (e is CheckBox c) parts.Add (c.IsChecked ? "[x]" : "[ ]");
			if (Rows (e) is IList<Element> rows) parts.Add (rows.Count + " rows");
			if (parts.Count == 0 && !(e is Button))
				return null;
			if (e is VisualElement v && !v.IsEnabled) parts.Add ("(disabled)");
			return string.Join (" ", parts.Prepend (e.GetType ().Name));
		}

		// What the element shows as its text (an image button: its image's file).
		static string Text (Element e) => e switch {
			Label l => l.Text ?? l.FormattedText?.ToString (),
			Button b => b.Text,
			InputView i => i.Text,
			ImageButton ib => (ib.Source as FileImageSource)?.File,
			TextCell c => string.Join (" | ", new [] { c.Text, c.Detail }.Where (x => !string.IsNullOrEmpty (x))),
			_ => null,
		};

		static IEnumerable<Element> Children (Element e)
		{
			if (e is ViewCell cell)
				return cell.View == null ? Enumerable.Empty<Element> () : new [] { cell.View };
			return ((IElementController) e).LogicalChildren;
		}

		// The visible elements under e (e too), in order.
		static IEnumerable<Element> Shown (Element e)
		{
			if (e is VisualElement v && !v.IsVisible)
				yield break;
			yield return e;
			var rows = Rows (e);
			foreach (var c in rows ?? Children (e))
				foreach (var d in Shown (c))
					yield return d;
		}

		// A list's rows: a list view's cells, a collection view's item views; null for other elements.
		static IList<Element> Rows (Element e)
		{
			if (e is ListView lv)
				return ((ITemplatedItemsView<Cell>) lv).TemplatedItems.Cast<Element> ().ToList ();
			if (!(e is ItemsView iv))
				return null;
			var made = rowViews.GetOrCreateValue (iv);
			var items = (iv.ItemsSource ?? new object [0]).Cast<object> ().ToList ();
			foreach (var gone in made.Keys.Except (items).ToList ()) {
				iv.RemoveLogicalChild (made [gone]);
				made.Remove (gone);
			}
			return items.Select (item => {
				if (!made.TryGetValue (item, out var view)) {
					var template = iv.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate (item, iv) : iv.ItemTemplate;
					view = template?.CreateContent () as View ?? new Label { Text = item?.ToString () };
					view.BindingContext = item;
					iv.AddLogicalChild (view);
					made [item] = view;
				}
				return (Element) view;
			}).ToList ();
		}

		// The first visible element named so (AutomationId, x:Name), showing the text, or of the type: in the n-th row
		// of a list when a row is given.
		static Element Find (Page page, string name, int? row)
		{
			var within = row == null ? new [] { (Element) page }
				: Shown (page).Select (Rows).Where (r => r != null && row < r.Count).Select (r => r [row.Value]);
			return within.SelectMany (Shown).FirstOrDefault (e => e.AutomationId == name || e.StyleId == name || Text (e) == name || e.GetType ().Name == name)
				?? throw new Program.NotShownException ("no element " + name + (row == null ? "" : " in row " + row) + " shown");
		}

		// As the platform's touch handling: the element, else its nearest parent, that takes taps gets it.
		static void Tap (Element e)
		{
			for (var x = e; x != null; x = x.Parent) {
				if (x is VisualElement v && !v.IsEnabled)
					throw new InvalidOperationException (x.GetType ().Name + " is disabled");
				switch (x) {
				case Button b: b.SendClicked (); return;
				case ImageButton ib: ib.SendClicked (); return;
				case Switch s: s.IsToggled = !s.IsToggled; return;
				case CheckBox c: c.IsChecked = !c.IsChecked; return;
				case Cell cell when cell.Parent is ListView lv:
					lv.NotifyRowTapped (((ITemplatedItemsView<Cell>) lv).TemplatedItems.IndexOf (cell), cell);
					return;
				case View view when view.Parent is SelectableItemsView list:
					if (list.SelectionMode == SelectionMode.Single) list.SelectedItem = view.BindingContext;
					else if (list.SelectionMode == SelectionMode.Multiple && !list.SelectedItems.Remove (view.BindingContext)) list.SelectedItems.Add (view.BindingContext);
					return;
				case View view when view.GestureRecognizers.OfType<TapGestureRecognizer> ().ToList () is var taps && taps.Count > 0:
					foreach (var tap in taps) tap.SendTapped (view);
					return;
				}
			}
			throw new InvalidOperationException (e.GetType ().Name + " does not take taps");
		}
	}
}
