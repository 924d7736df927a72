// Stand-in for Brimeto.OBVANEX.Elements (outside library): the base of the form elements. Each property
// holds its value and raises its Changed event when the value changes.
using System;
using System.Collections.Generic;

namespace Brimeto.OBVANEX.Elements
{
	public class Element
	{
		bool active, collapsed, inError, readOnly, required, visible = true;
		string caption;
		object value;

		public Element (string caption) { this.caption = caption; }

		public event EventHandler ActiveChanged, CaptionChanged, Clicked, CollapsedChanged, InErrorChanged, PredictionChanged,
			ReadOnlyChanged, RequiredChanged, ScrollIntoView, ValueChanged, VisibleChanged;

		static bool Set<T> (ref T field, T v, EventHandler changed, object sender)
		{
			if (EqualityComparer<T>.Default.Equals (field, v))
				return false;
			field = v;
			changed?.Invoke (sender, EventArgs.Empty);
			return true;
		}

		public bool Active { get => active; set => Set (ref active, value, ActiveChanged, this); }
		public string Caption { get => caption; set => Set (ref caption, value, CaptionChanged, this); }
		public bool Collapsed { get => collapsed; set => Set (ref collapsed, value, CollapsedChanged, this); }
		public bool InError { get => inError; set => Set (ref inError, value, InErrorChanged, this); }
		public bool ReadOnly { get => readOnly; set => Set (ref readOnly, value, ReadOnlyChanged, this); }
		public bool Required { get => required; set => Set (ref required, value, RequiredChanged, this); }
		public bool Visible { get => visible; set => Set (ref visible, value, VisibleChanged, this); }

		public string ColumnName { get; set; }
		public bool IsGisInformation { get; set; }
		public int PageIndex { get; set; }
		public int PageNumber { get; set; }
		public int Rank { get; set; }
		public int SourceIndex { get; set; }
		public object Tag { get; set; }
		public bool ShowElement => Visible;

		/// <summary>The element's value; setting a different one raises ValueChanged.</summary>
		public virtual object Value {
			get => value;
			set {
				if (Equals (this.value, value))
					return;
				this.value = value;
				RaiseValueChanged ();
			}
		}

		public void RaiseClick () => Clicked?.Invoke (this, EventArgs.Empty);
		public void RaiseValueChanged () => ValueChanged?.Invoke (this, EventArgs.Empty);
		protected void RaisePredictionChanged () => PredictionChanged?.Invoke (this, EventArgs.Empty);
	}

	/// <summary>A page of the form; fields after it show on its tab.</summary>
	public class PageElement : Element
	{
		public PageElement (string caption) : base (caption) { }
	}

	/// <summary>A heading with the elements grouped under it.</summary>
	public class GroupElement : Element
	{
		public GroupElement (string caption, List<Element> childElements) : base (caption) { ChildElements = childElements ?? new List<Element> (); }
		public List<Element> ChildElements { get; }
	}
}
