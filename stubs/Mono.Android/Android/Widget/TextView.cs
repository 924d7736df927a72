// Stand-in for the Android platform API (Android.Widget text views, buttons, compound buttons): they hold their
// text, hint, selection, checked state and listeners; typing (SetText) raises the text events, clicks toggle
// compound buttons, as on Android.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	[Register ("android/widget/TextView", DoNotGenerateAcw = true)]
	public partial class TextView : View
	{
		string text = "";
		string hint;
		int selectionStart, selectionEnd;
		readonly List<ITextWatcher> watchers = new List<ITextWatcher> ();
		IOnEditorActionListener editorActionListener;

		public TextView (Context context) : base (context) { }
		public TextView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public TextView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public TextView (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected TextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public string Text {
			get => text;
			set => SetText (value, BufferType.Normal);
		}

		public global::Java.Lang.ICharSequence TextFormatted {
			get => new global::Java.Lang.String (text);
			set => SetText (value?.ToString (), BufferType.Normal);
		}

		public void SetText (string value, BufferType type)
		{
			value = value ?? "";
			// Only length filters apply, and they cut the text at Max; other IInputFilter objects
			// are never called, whereas Android runs every filter's Filter method on text passed
			// to setText.
			if (filters != null)
				foreach (var f in filters)
					if (f is InputFilterLengthFilter lf && value.Length > lf.Max)
						value = value.Substring (0, lf.Max);
			var before = text;
			foreach (var w in watchers.ToArray ()) w.BeforeTextChanged (new global::Java.Lang.String (before), 0, before.Length, value.Length);
			BeforeTextChanged?.Invoke (this, new TextChangedEventArgs (new global::Java.Lang.String (before), 0, before.Length, value.Length));
			text = value;
			selectionStart = selectionEnd = Math.Min (selectionStart, text.Length);
			OnTextChanged (new global::Java.Lang.String (text), 0, before.Length, text.Length);
			foreach (var w in watchers.ToArray ()) w.OnTextChanged (new global::Java.Lang.String (text), 0, before.Length, text.Length);
			TextChanged?.Invoke (this, new TextChangedEventArgs (new global::Java.Lang.String (text), 0, before.Length, text.Length));
			var editable = new Editable (text);
			foreach (var w in watchers.ToArray ()) w.AfterTextChanged (editable);
			AfterTextChanged?.Invoke (this, new AfterTextChangedEventArgs (editable));
		}

		public void SetText (string value) => SetText (value, BufferType.Normal);
		public void SetText (int resid) => SetText (Context.GetString (resid), BufferType.Normal);
		public void SetText (global::Java.Lang.ICharSequence value, BufferType type) => SetText (value?.ToString (), type);
		public void SetText (char [] value, int start, int len) => SetText (new string (value, start, len), BufferType.Normal);
		public void Append (string value) => SetText (text + value, BufferType.Normal);

		protected virtual void OnTextChanged (global::Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

		public string Hint { get => hint; set => hint = value; }
		public global::Java.Lang.ICharSequence HintFormatted { get => hint == null ? null : new global::Java.Lang.String (hint); set => hint = value?.ToString (); }
		public void SetHint (int resid) => hint = Context.GetString (resid);
		public int Length () => text.Length;
		public int SelectionStart => selectionStart;
		public int SelectionEnd => selectionEnd;
		public bool HasSelection => selectionStart != selectionEnd;
		internal void Select (int start, int stop)
		{
			if (start < 0 || start > text.Length || stop < 0 || stop > text.Length)
				throw new global::Java.Lang.IndexOutOfBoundsException ("setSpan (" + start + " ... " + stop + ") ends beyond length " + text.Length);
			selectionStart = start; selectionEnd = stop;
		}

		public InputTypes InputType { get; set; } = InputTypes.ClassText;
		public ImeAction ImeOptions { get; set; }
		public global::Android.Text.Method.IKeyListener KeyListener { get; set; }
		public global::Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }
		public Color CurrentTextColor { get; private set; } = Color.Black;
		public float TextSize { get; set; } = 14f;
		public Typeface Typeface { get; private set; }
		public GravityFlags Gravity { get; set; }
		public int MaxLines { get; set; } = int.MaxValue;
		public bool SingleLine { get; private set; }
		public bool CursorVisible { get; private set; } = true;
		public global::Android.Text.TextUtils.TruncateAt Ellipsize { get; set; }
		/// <summary>
		/// Counts newline-separated lines only; Android's count comes from the laid-out text, so
		/// wrapped lines add to it there.
		/// </summary>
		public int LineCount => string.IsNullOrEmpty (text) ? 0 : text.Split ('\n').Length;
		public global::Android.Graphics.Drawables.Drawable [] CompoundDrawables { get; private set; } = new global::Android.Graphics.Drawables.Drawable [4];
		public int [] CompoundDrawableResources { get; private set; } = new int [4];

		public void SetTextColor (Color color) => CurrentTextColor = color;
		/// <summary>
		/// Always the list's default color; Android picks the color that matches the view's current
		/// state.
		/// </summary>
		public void SetTextColor (global::Android.Content.Res.ColorStateList colors) => CurrentTextColor = colors?.DefaultColor ?? Color.Black;
		/// <summary>
		/// The unit is ignored and TextSize reports the number as given; Android converts it to
		/// pixels, and TextSize returns pixels.
		/// </summary>
		public void SetTextSize (ComplexUnitType unit, float size) => TextSize = size;
		public void SetTypeface (Typeface tf) => Typeface = tf;
		public void SetTypeface (Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create (tf, style);
		public void SetSingleLine () => SingleLine = true;
		public void SetSingleLine (bool singleLine) => SingleLine = singleLine;
		public void SetMaxLines (int maxLines) => MaxLines = maxLines;
		/// <summary>
		/// Sets MaxLines only; Android's SetLines fixes both the minimum and the maximum line
		/// count.
		/// </summary>
		public void SetLines (int lines) => MaxLines = lines;
		public void SetCursorVisible (bool visible) => CursorVisible = visible;
		public void SetTextIsSelectable (bool selectable) { }
		/// <summary>
		/// Both setters are ignored here; Android makes the text selectable, or shows it in
		/// capitals, respectively.
		/// </summary>
		public void SetAllCaps (bool allCaps) { }
		/// <summary>
		/// Resource ids are only stored, so CompoundDrawables keeps its old values; Android loads
		/// the drawables, and CompoundDrawables then returns them.
		/// </summary>
		public void SetCompoundDrawablesWithIntrinsicBounds (int left, int top, int right, int bottom) => CompoundDrawableResources = new [] { left, top, right, bottom };
		public void SetCompoundDrawablesWithIntrinsicBounds (global::Android.Graphics.Drawables.Drawable left, global::Android.Graphics.Drawables.Drawable top, global::Android.Graphics.Drawables.Drawable right, global::Android.Graphics.Drawables.Drawable bottom) => CompoundDrawables = new [] { left, top, right, bottom };
		public void SetCompoundDrawables (global::Android.Graphics.Drawables.Drawable left, global::Android.Graphics.Drawables.Drawable top, global::Android.Graphics.Drawables.Drawable right, global::Android.Graphics.Drawables.Drawable bottom) => CompoundDrawables = new [] { left, top, right, bottom };

		IInputFilter [] filters;
		public void SetFilters (IInputFilter [] filters) => this.filters = filters;
		public IInputFilter [] GetFilters () => filters ?? new IInputFilter [0];

		public void AddTextChangedListener (ITextWatcher watcher) => watchers.Add (watcher);
		public void RemoveTextChangedListener (ITextWatcher watcher) => watchers.Remove (watcher);
		public event EventHandler<TextChangedEventArgs> TextChanged;
		public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

		// The host presses the keyboard's action key (Done, Go, Search ...).
		public event EventHandler<EditorActionEventArgs> EditorAction;
		public void SetOnEditorActionListener (IOnEditorActionListener l) => editorActionListener = l;
		public virtual void OnEditorAction (ImeAction actionCode)
		{
			var handled = editorActionListener?.OnEditorAction (this, actionCode, null) ?? false;
			if (!handled && EditorAction != null)
				EditorAction (this, new EditorActionEventArgs (false, actionCode, null));
		}

		public enum BufferType
		{
			Normal = 0,
			Spannable = 1,
			Editable = 2,
		}

		public interface IOnEditorActionListener : IJavaObject
		{
			bool OnEditorAction (TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e);
		}

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs (bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
			public bool Handled { get; set; }
			public ImeAction ActionId { get; }
			public KeyEvent Event { get; }
		}
	}

	[Register ("android/widget/EditText", DoNotGenerateAcw = true)]
	public partial class EditText : TextView
	{
		public EditText (Context context) : base (context) { Focusable = true; }
		public EditText (Context context, IAttributeSet attrs) : base (context, attrs) { Focusable = true; }
		public EditText (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { Focusable = true; }
		protected EditText (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>
		/// Each read builds a new Editable from the current text, so changing it does not change
		/// the view; Android hands back the view's own live buffer.
		/// </summary>
		public IEditable EditableText => new Editable (base.Text);
		public void SetSelection (int index) => Select (index, index);
		public void SetSelection (int start, int stop) => Select (start, stop);
		public void SelectAll () => Select (0, Length ());
	}

	[Register ("android/widget/AutoCompleteTextView", DoNotGenerateAcw = true)]
	public partial class AutoCompleteTextView : EditText
	{
		public AutoCompleteTextView (Context context) : base (context) { }
		public AutoCompleteTextView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected AutoCompleteTextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public IListAdapter Adapter { get; set; }
		public int Threshold { get; set; } = 2;
		public void SetAdapter (IListAdapter adapter) => Adapter = adapter;
	}

	[Register ("android/widget/Button", DoNotGenerateAcw = true)]
	public partial class Button : TextView
	{
		public Button (Context context) : base (context) { Clickable = true; }
		public Button (Context context, IAttributeSet attrs) : base (context, attrs) { Clickable = true; }
		public Button (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { Clickable = true; }
		public Button (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }
		protected Button (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	public interface ICheckable : IJavaObject
	{
		bool Checked { get; set; }
		void Toggle ();
	}

	[Register ("android/widget/CompoundButton", DoNotGenerateAcw = true)]
	public abstract partial class CompoundButton : Button, ICheckable
	{
		bool isChecked;
		IOnCheckedChangeListener listener;
		bool broadcasting;

		protected CompoundButton (Context context) : base (context) { }
		protected CompoundButton (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected CompoundButton (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected CompoundButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual bool Checked {
			get => isChecked;
			set {
				if (isChecked == value)
					return;
				isChecked = value;
				if (broadcasting)
					return;
				broadcasting = true;
				try {
					listener?.OnCheckedChanged (this, value);
					CheckedChange?.Invoke (this, new CheckedChangeEventArgs (this, value));
					OnCheckedChangedInternal (value);
				} finally {
					broadcasting = false;
				}
			}
		}

		internal virtual void OnCheckedChangedInternal (bool value) { }
		public virtual void Toggle () => Checked = !Checked;
		public override bool PerformClick () { Toggle (); return base.PerformClick (); }
		public void SetOnCheckedChangeListener (IOnCheckedChangeListener l) => listener = l;
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		public global::Android.Graphics.Drawables.Drawable ButtonDrawable { get; set; }
		/// <summary>
		/// Ignored here; Android loads the resource into ButtonDrawable.
		/// </summary>
		public void SetButtonDrawable (int resId) { }

		public interface IOnCheckedChangeListener : IJavaObject
		{
			void OnCheckedChanged (CompoundButton buttonView, bool isChecked);
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs (CompoundButton buttonView, bool isChecked) { ButtonView = buttonView; IsChecked = isChecked; }
			public CompoundButton ButtonView { get; }
			public bool IsChecked { get; }
		}
	}

	[Register ("android/widget/CheckBox", DoNotGenerateAcw = true)]
	public partial class CheckBox : CompoundButton
	{
		public CheckBox (Context context) : base (context) { }
		public CheckBox (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public CheckBox (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected CheckBox (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/widget/Switch", DoNotGenerateAcw = true)]
	public partial class Switch : CompoundButton
	{
		public Switch (Context context) : base (context) { }
		public Switch (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected Switch (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string TextOn { get; set; }
		public string TextOff { get; set; }
	}

	[Register ("android/widget/RadioButton", DoNotGenerateAcw = true)]
	public partial class RadioButton : CompoundButton
	{
		public RadioButton (Context context) : base (context) { }
		public RadioButton (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public RadioButton (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected RadioButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// A radio button that is checked stays checked when clicked again.
		public override void Toggle () { if (!Checked) Checked = true; }
		internal override void OnCheckedChangedInternal (bool value) { if (value && Parent is RadioGroup g) g.ChildChecked (this); }
	}

	[Register ("android/widget/ToggleButton", DoNotGenerateAcw = true)]
	public partial class ToggleButton : CompoundButton
	{
		string textOn = "ON", textOff = "OFF";
		public ToggleButton (Context context) : base (context) { base.Text = textOff; }
		public ToggleButton (Context context, IAttributeSet attrs) : base (context, attrs) { base.Text = textOff; }
		public ToggleButton (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { base.Text = textOff; }
		protected ToggleButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string TextOn { get => textOn; set { textOn = value; if (Checked) base.Text = value; } }
		public string TextOff { get => textOff; set { textOff = value; if (!Checked) base.Text = value; } }
		internal override void OnCheckedChangedInternal (bool value) => base.Text = value ? textOn : textOff;
	}

	[Register ("android/widget/CheckedTextView", DoNotGenerateAcw = true)]
	public partial class CheckedTextView : TextView, ICheckable
	{
		public CheckedTextView (Context context) : base (context) { }
		public CheckedTextView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public CheckedTextView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public CheckedTextView (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected CheckedTextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public virtual bool Checked { get; set; }
		public virtual void Toggle () => Checked = !Checked;
		/// <summary>
		/// Both overloads are ignored here; Android shows the given drawable as the check mark.
		/// </summary>
		public void SetCheckMarkDrawable (int resId) { }
		public void SetCheckMarkDrawable (global::Android.Graphics.Drawables.Drawable d) { }
	}

	[Register ("android/widget/RadioGroup", DoNotGenerateAcw = true)]
	public partial class RadioGroup : LinearLayout
	{
		IOnCheckedChangeListener listener;
		int checkedId = -1;

		public RadioGroup (Context context) : base (context) { Orientation = Orientation.Vertical; }
		public RadioGroup (Context context, IAttributeSet attrs) : base (context, attrs) { Orientation = Orientation.Vertical; }
		protected RadioGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public int CheckedRadioButtonId => checkedId;
		public void SetOnCheckedChangeListener (IOnCheckedChangeListener l) => listener = l;
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public override void AddView (View child, int index, ViewGroup.LayoutParams @params)
		{
			base.AddView (child, index, @params);
			if (child is RadioButton rb && rb.Checked)
				ChildChecked (rb);
		}

		public void Check (int id)
		{
			// An id of -1, or one that matches no RadioButton, only sets CheckedRadioButtonId and
			// leaves the old button checked; Android's Check unchecks the previously checked
			// button first.
			if (id != -1 && FindViewById (id) is RadioButton rb)
				rb.Checked = true;
			else
				SetChecked (id);
		}

		public void ClearCheck ()
		{
			for (int i = 0; i < ChildCount; i++)
				if (GetChildAt (i) is RadioButton rb) rb.Checked = false;
			SetChecked (-1);
		}

		internal void ChildChecked (RadioButton rb)
		{
			for (int i = 0; i < ChildCount; i++)
				if (GetChildAt (i) is RadioButton other && other != rb && other.Checked) other.Checked = false;
			SetChecked (rb.Id);
		}

		void SetChecked (int id)
		{
			if (checkedId == id)
				return;
			checkedId = id;
			listener?.OnCheckedChanged (this, id);
			CheckedChange?.Invoke (this, new CheckedChangeEventArgs (id));
		}

		public interface IOnCheckedChangeListener : IJavaObject
		{
			void OnCheckedChanged (RadioGroup group, int checkedId);
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs (int checkedId) { CheckedId = checkedId; }
			public int CheckedId { get; }
		}
	}
}

namespace Java.Lang
{
	[Register ("java/lang/IndexOutOfBoundsException", DoNotGenerateAcw = true)]
	public partial class IndexOutOfBoundsException : RuntimeException
	{
		public IndexOutOfBoundsException () { }
		public IndexOutOfBoundsException (string message) : base (message) { }
		protected IndexOutOfBoundsException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
