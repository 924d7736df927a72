// Stand-in for the Android platform API (Android.App dialogs): a dialog holds its title, message, content,
// buttons and items; showing it records it (Dialog.Showing); the host presses its buttons or items
// (PerformButtonClick, PerformItemClick, Cancel), which call the listeners as Android does.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[Register ("android/app/Dialog", DoNotGenerateAcw = true)]
	public partial class Dialog : global::Java.Lang.Object, IDialogInterface
	{
		static readonly List<Dialog> showing = new List<Dialog> ();
		public static IReadOnlyList<Dialog> Showing { get { lock (showing) return showing.ToArray (); } }
		public static event Action<Dialog> Shown;

		readonly Context context;
		Window window;
		IDialogInterfaceOnCancelListener cancelListener;
		IDialogInterfaceOnDismissListener dismissListener;
		IDialogInterfaceOnKeyListener keyListener;

		public Dialog (Context context) { this.context = context; }
		/// <summary>
		/// The theme resource id is ignored here, while Android styles the dialog with that theme.
		/// </summary>
		public Dialog (Context context, int themeResId) : this (context) { }
		protected Dialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public Context Context => context;
		public Window Window => window ??= new Window (context);
		public LayoutInflater LayoutInflater => LayoutInflater.From (context);
		public bool IsShowing { get; private set; }
		public bool Cancelable { get; private set; } = true;
		public bool CanceledOnTouchOutside { get; private set; } = true;
		public string Title { get; private set; }

		public virtual void SetTitle (string title) => Title = title;
		public virtual void SetTitle (int titleId) => Title = context.GetString (titleId);
		public virtual void SetTitle (global::Java.Lang.ICharSequence title) => Title = title?.ToString ();
		public void SetCancelable (bool flag) => Cancelable = flag;
		public void SetCanceledOnTouchOutside (bool cancel) => CanceledOnTouchOutside = cancel;
		public void SetContentView (View view) => Window.SetContentView (view);
		public void SetContentView (int layoutResID) => Window.SetContentView (LayoutInflater.Inflate (layoutResID, null));
		public View FindViewById (int id) => (this as AlertDialog)?.TitleView (id) ?? Window.FindViewById (id);
		public T FindViewById<T> (int id) where T : View => FindViewById (id) as T;
		public void SetOnCancelListener (IDialogInterfaceOnCancelListener l) => cancelListener = l;
		public void SetOnDismissListener (IDialogInterfaceOnDismissListener l) => dismissListener = l;
		public void SetOnKeyListener (IDialogInterfaceOnKeyListener l) => keyListener = l;
		public event EventHandler CancelEvent;
		public event EventHandler DismissEvent;
		public event EventHandler ShowEvent;
		public event EventHandler<DialogKeyEventArgs> KeyPress;

		bool created;
		protected virtual void OnCreate (Bundle savedInstanceState) { }
		protected virtual void OnStart () { }
		protected virtual void OnStop () { }
		internal void EnsureCreated () { if (!created) { created = true; OnCreate (null); } }

		public virtual void Show ()
		{
			if (IsShowing)
				return;
			EnsureCreated ();
			IsShowing = true;
			lock (showing) showing.Add (this);
			OnStart ();
			ShowEvent?.Invoke (this, EventArgs.Empty);
			Shown?.Invoke (this);
		}

		public virtual void Hide () { IsShowing = false; lock (showing) showing.Remove (this); }

		public virtual void Dismiss ()
		{
			if (!IsShowing)
				return;
			IsShowing = false;
			lock (showing) showing.Remove (this);
			OnStop ();
			dismissListener?.OnDismiss (this);
			DismissEvent?.Invoke (this, EventArgs.Empty);
		}

		public virtual void Cancel ()
		{
			// The cancel listener runs synchronously and on every call here, while Android posts
			// it and sends it at most once until the dialog is shown again.
			cancelListener?.OnCancel (this);
			CancelEvent?.Invoke (this, EventArgs.Empty);
			Dismiss ();
		}

		// Host side: the Back key while the dialog shows.
		public bool PressKey (Keycode keyCode)
		{
			var e = new KeyEvent (KeyEventActions.Up, keyCode);
			if (keyListener != null && keyListener.OnKey (this, keyCode, e))
				return true;
			if (KeyPress != null) { var a = new DialogKeyEventArgs (false, keyCode, e); KeyPress (this, a); if (a.Handled) return true; }
			if (keyCode == Keycode.Back && Cancelable) { Cancel (); return true; }
			return false;
		}
	}

	[Register ("android/app/AlertDialog", DoNotGenerateAcw = true)]
	public partial class AlertDialog : Dialog
	{
		readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler, IDialogInterfaceOnClickListener Listener)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>, IDialogInterfaceOnClickListener)> ();
		readonly Dictionary<int, Button> buttonViews = new Dictionary<int, Button> ();

		public AlertDialog (Context context) : base (context) { }
		protected AlertDialog (Context context, int themeResId) : base (context, themeResId) { }
		protected AlertDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public string Message { get; private set; }
		public View View { get; private set; }
		public string [] Items { get; internal set; }
		public int CheckedItem { get; internal set; } = -1;
		internal EventHandler<DialogClickEventArgs> ItemHandler;
		internal IDialogInterfaceOnClickListener ItemListener;
		public ListView ListView { get; private set; }

		public void SetMessage (string message) => Message = message;
		public void SetMessage (global::Java.Lang.ICharSequence message) => Message = message?.ToString ();
		/// <summary>
		/// The icon is dropped here, unlike Android, which shows it beside the title.
		/// </summary>
		public void SetIcon (int resId) { }
		public void SetIcon (global::Android.Graphics.Drawables.Drawable icon) { }
		public void SetView (View view) => View = view;
		public void SetButton (int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => SetButtonCore (whichButton, text, handler, null);
		public void SetButton (int whichButton, string text, IDialogInterfaceOnClickListener listener) => SetButtonCore (whichButton, text, null, listener);
		public void SetButton (string text, EventHandler<DialogClickEventArgs> handler) => SetButtonCore (DialogInterface.ButtonPositive, text, handler, null);
		public void SetButton2 (string text, EventHandler<DialogClickEventArgs> handler) => SetButtonCore (DialogInterface.ButtonNegative, text, handler, null);
		public void SetButton3 (string text, EventHandler<DialogClickEventArgs> handler) => SetButtonCore (DialogInterface.ButtonNeutral, text, handler, null);

		internal void SetButtonCore (int which, string text, EventHandler<DialogClickEventArgs> handler, IDialogInterfaceOnClickListener listener)
		{
			buttons [which] = (text, handler, listener);
			if (buttonViews.TryGetValue (which, out var b)) b.Text = text;
		}

		// The title's view (android:id/alertTitle), kept by the dialog as its buttons are; it shows the title.
		TextView titleView;
		internal View TitleView (int id) => id != 0 && id == global::Android.Content.Res.ResourceTable.Identifier ("id", "alertTitle") ? titleView ??= new TextView (Context) { Id = id, Text = Title } : null;

		public Button GetButton (int whichButton)
		{
			// Before Show this stub already returns a button for any button that was set, while
			// Android returns null until the dialog has been created by Show; once showing, both
			// give a hidden button for one that was never set.
			if (!IsShowing && !buttons.ContainsKey (whichButton))
				return null;
			if (!buttonViews.TryGetValue (whichButton, out var b)) {
				b = new Button (Context) { Id = whichButton == DialogInterface.ButtonPositive ? global::Android.Resource.Id.Button1 : whichButton == DialogInterface.ButtonNegative ? global::Android.Resource.Id.Button2 : global::Android.Resource.Id.Button3 };
				b.Text = buttons.TryGetValue (whichButton, out var spec) ? spec.Text : null;
				b.Visibility = buttons.ContainsKey (whichButton) ? ViewStates.Visible : ViewStates.Gone;
				b.Click += (s, e) => PerformButtonClick (whichButton);
				buttonViews [whichButton] = b;
			}
			return b;
		}

		public override void Show ()
		{
			if (Items != null && ListView == null) {
				ListView = new ListView (Context);
				ListView.Adapter = new ArrayAdapter<string> (Context, global::Android.Resource.Layout.SelectDialogItem, Items);
			}
			if (View != null && Window.DecorView is ViewGroup decor && View.Parent == null)
				Window.SetContentView (View);
			base.Show ();
		}

		// Host side: a press on one of the dialog's buttons. Like Android, the dialog is dismissed afterwards
		// unless the button's own click handler was replaced through GetButton(...).Click.
		public void PerformButtonClick (int which)
		{
			if (!buttons.TryGetValue (which, out var spec))
				return;
			spec.Listener?.OnClick (this, which);
			spec.Handler?.Invoke (this, new DialogClickEventArgs (which));
			Dismiss ();
		}

		// Host side: a tap on one of the dialog's items.
		public void PerformItemClick (int position)
		{
			if (Items == null || position < 0 || position >= Items.Length)
				throw new global::Java.Lang.IndexOutOfBoundsException ("item " + position);
			CheckedItem = position;
			ItemListener?.OnClick (this, position);
			ItemHandler?.Invoke (this, new DialogClickEventArgs (position));
			if (!SingleChoice)
				Dismiss ();
		}

		internal bool SingleChoice { get; set; }

		[Register ("android/app/AlertDialog$Builder", DoNotGenerateAcw = true)]
		public partial class Builder : global::Java.Lang.Object
		{
			readonly Context context;
			readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>> ();

			public Builder (Context context) { this.context = context; }
			/// <summary>
			/// The theme resource id is ignored, unlike Android's builder, which applies it to the
			/// dialog it creates.
			/// </summary>
			public Builder (Context context, int themeResId) : this (context) { }
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

			public Context Context => context;
			Builder Step (Action<AlertDialog> a) { steps.Add (a); return this; }
			string S (int id) => context.GetString (id);

			public Builder SetTitle (string title) => Step (d => d.SetTitle (title));
			public Builder SetTitle (int titleId) { var t = S (titleId); return Step (d => d.SetTitle (t)); }
			public Builder SetTitle (global::Java.Lang.ICharSequence title) => SetTitle (title?.ToString ());
			public Builder SetMessage (string message) => Step (d => d.SetMessage (message));
			public Builder SetMessage (int messageId) { var m = S (messageId); return Step (d => d.SetMessage (m)); }
			public Builder SetMessage (global::Java.Lang.ICharSequence message) => SetMessage (message?.ToString ());
			/// <summary>
			/// The icon is not kept, so the built dialog shows none, unlike Android.
			/// </summary>
			public Builder SetIcon (int iconId) => this;
			public Builder SetIcon (global::Android.Graphics.Drawables.Drawable icon) => this;
			public Builder SetView (View view) => Step (d => d.SetView (view));
			public Builder SetView (int layoutResId) => Step (d => d.SetView (LayoutInflater.From (context).Inflate (layoutResId, null)));
			public Builder SetCancelable (bool cancelable) => Step (d => d.SetCancelable (cancelable));
			public Builder SetOnCancelListener (IDialogInterfaceOnCancelListener l) => Step (d => d.SetOnCancelListener (l));
			public Builder SetOnDismissListener (IDialogInterfaceOnDismissListener l) => Step (d => d.SetOnDismissListener (l));
			public Builder SetOnKeyListener (IDialogInterfaceOnKeyListener l) => Step (d => d.SetOnKeyListener (l));

			public Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) => Step (d => d.SetButtonCore (DialogInterface.ButtonPositive, text, handler, null));
			public Builder SetPositiveButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton (S (textId), handler);
			public Builder SetPositiveButton (string text, IDialogInterfaceOnClickListener listener) => Step (d => d.SetButtonCore (DialogInterface.ButtonPositive, text, null, listener));
			public Builder SetPositiveButton (int textId, IDialogInterfaceOnClickListener listener) => SetPositiveButton (S (textId), listener);
			public Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) => Step (d => d.SetButtonCore (DialogInterface.ButtonNegative, text, handler, null));
			public Builder SetNegativeButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton (S (textId), handler);
			public Builder SetNegativeButton (string text, IDialogInterfaceOnClickListener listener) => Step (d => d.SetButtonCore (DialogInterface.ButtonNegative, text, null, listener));
			public Builder SetNegativeButton (int textId, IDialogInterfaceOnClickListener listener) => SetNegativeButton (S (textId), listener);
			public Builder SetNeutralButton (string text, EventHandler<DialogClickEventArgs> handler) => Step (d => d.SetButtonCore (DialogInterface.ButtonNeutral, text, handler, null));
			public Builder SetNeutralButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton (S (textId), handler);
			public Builder SetNeutralButton (string text, IDialogInterfaceOnClickListener listener) => Step (d => d.SetButtonCore (DialogInterface.ButtonNeutral, text, null, listener));

			public Builder SetItems (string [] items, EventHandler<DialogClickEventArgs> handler) => Step (d => { d.Items = items; d.ItemHandler = handler; });
			public Builder SetItems (string [] items, IDialogInterfaceOnClickListener listener) => Step (d => { d.Items = items; d.ItemListener = listener; });
			public Builder SetItems (int itemsId, EventHandler<DialogClickEventArgs> handler) => SetItems (context.Resources.GetStringArray (itemsId), handler);
			public Builder SetItems (global::Java.Lang.ICharSequence [] items, EventHandler<DialogClickEventArgs> handler) => SetItems (Array.ConvertAll (items, i => i?.ToString ()), handler);
			public Builder SetSingleChoiceItems (string [] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) => Step (d => { d.Items = items; d.CheckedItem = checkedItem; d.ItemHandler = handler; d.SingleChoice = true; });
			public Builder SetSingleChoiceItems (string [] items, int checkedItem, IDialogInterfaceOnClickListener listener) => Step (d => { d.Items = items; d.CheckedItem = checkedItem; d.ItemListener = listener; d.SingleChoice = true; });
			public Builder SetSingleChoiceItems (global::Java.Lang.ICharSequence [] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) => SetSingleChoiceItems (Array.ConvertAll (items, i => i?.ToString ()), checkedItem, handler);

			protected virtual AlertDialog NewDialog (Context context) => new AlertDialog (context);

			public AlertDialog Create ()
			{
				var d = NewDialog (context);
				foreach (var s in steps) s (d);
				return d;
			}

			public AlertDialog Show ()
			{
				var d = Create ();
				d.Show ();
				return d;
			}
		}
	}

	[Register ("android/app/ProgressDialog", DoNotGenerateAcw = true)]
	public partial class ProgressDialog : AlertDialog
	{
		public const int StyleSpinner = 0;
		public const int StyleHorizontal = 1;

		public ProgressDialog (Context context) : base (context) { }
		public ProgressDialog (Context context, int theme) : base (context, theme) { }
		protected ProgressDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		int progress, max = 100;
		public int Max { get => max; set => max = value; }
		public int Progress { get => progress; set => progress = Math.Max (0, Math.Min (max, value)); }
		public bool Indeterminate { get; set; }
		public int ProgressStyle { get; private set; }
		public string ProgressNumberFormat { get; private set; } = "%1d/%2d";
		public global::Java.Text.NumberFormat ProgressPercentFormat { get; private set; }
		public void SetProgressStyle (int style) => ProgressStyle = style;
		public void SetProgressStyle (ProgressDialogStyle style) => ProgressStyle = (int) style;
		public void IncrementProgressBy (int diff) => Progress = progress + diff;
		/// <summary>
		/// Both drawables are ignored here; Android draws the progress bar with them.
		/// </summary>
		public void SetIndeterminateDrawable (global::Android.Graphics.Drawables.Drawable d) { }
		public void SetProgressDrawable (global::Android.Graphics.Drawables.Drawable d) { }
		public void SetProgressNumberFormat (string format) => ProgressNumberFormat = format;
		public void SetProgressPercentFormat (global::Java.Text.NumberFormat format) => ProgressPercentFormat = format;

		/// <summary>
		/// This overload leaves Cancelable true, while Android's static show without a cancelable
		/// argument makes the dialog non-cancelable.
		/// </summary>
		public static ProgressDialog Show (Context context, string title, string message) => Show (context, title, message, false);
		public static ProgressDialog Show (Context context, string title, string message, bool indeterminate)
		{
			var d = new ProgressDialog (context) { Indeterminate = indeterminate };
			d.SetTitle (title);
			d.SetMessage (message);
			d.Show ();
			return d;
		}
	}

	public enum ProgressDialogStyle
	{
		Spinner = 0,
		Horizontal = 1,
	}

	[Register ("android/app/DatePickerDialog", DoNotGenerateAcw = true)]
	public partial class DatePickerDialog : AlertDialog
	{
		readonly EventHandler<DateSetEventArgs> callBack;
		public DatePickerDialog (Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base (context)
		{
			this.callBack = callBack;
			DatePicker = new global::Android.Widget.DatePicker (context);
			DatePicker.UpdateDate (year, monthOfYear, dayOfMonth);
			// As Android's, OK sets the date shown in the picker; Cancel sets none.
			SetButtonCore (DialogInterface.ButtonPositive, context.GetString (global::Android.Resource.String.Ok), (s, e) => callBack?.Invoke (this, new DateSetEventArgs (DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth)), null);
			SetButtonCore (DialogInterface.ButtonNegative, context.GetString (global::Android.Resource.String.Cancel), null, null);
		}
		protected DatePickerDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public global::Android.Widget.DatePicker DatePicker { get; }
		public void UpdateDate (int year, int month, int dayOfMonth) => DatePicker.UpdateDate (year, month, dayOfMonth);

		// Host side: the user confirms the date shown in the picker.
		public void PerformDateSet () => PerformButtonClick (DialogInterface.ButtonPositive);

		public class DateSetEventArgs : EventArgs
		{
			public DateSetEventArgs (int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
			public int Year { get; }
			public int MonthOfYear { get; }
			public int DayOfMonth { get; }
			public DateTime Date => new DateTime (Year, MonthOfYear + 1, DayOfMonth);
		}
	}

	[Register ("android/app/TimePickerDialog", DoNotGenerateAcw = true)]
	public partial class TimePickerDialog : AlertDialog
	{
		readonly EventHandler<TimeSetEventArgs> callBack;
		public TimePickerDialog (Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base (context)
		{
			this.callBack = callBack;
			HourOfDay = hourOfDay;
			Minute = minute;
			Is24HourView = is24HourView;
			SetButtonCore (DialogInterface.ButtonPositive, context.GetString (global::Android.Resource.String.Ok), (s, e) => callBack?.Invoke (this, new TimeSetEventArgs (HourOfDay, Minute)), null);
			SetButtonCore (DialogInterface.ButtonNegative, context.GetString (global::Android.Resource.String.Cancel), null, null);
		}
		protected TimePickerDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int HourOfDay { get; private set; }
		public int Minute { get; private set; }
		public bool Is24HourView { get; }
		public void UpdateTime (int hourOfDay, int minuteOfHour) { HourOfDay = hourOfDay; Minute = minuteOfHour; }

		public void PerformTimeSet () => PerformButtonClick (DialogInterface.ButtonPositive);

		public class TimeSetEventArgs : EventArgs
		{
			public TimeSetEventArgs (int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
			public int HourOfDay { get; }
			public int Minute { get; }
		}
	}

	[Register ("android/app/ActionBar", DoNotGenerateAcw = true)]
	public abstract partial class ActionBar : global::Java.Lang.Object
	{
		protected ActionBar () { }
		protected ActionBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public abstract ActionBarDisplayOptions DisplayOptions { get; set; }
		public abstract int Height { get; }
		public abstract string Title { get; set; }
		public abstract bool IsShowing { get; }
		public abstract void SetHomeButtonEnabled (bool enabled);
		public abstract void SetDisplayHomeAsUpEnabled (bool showHomeAsUp);
		public abstract void Show ();
		public abstract void Hide ();
	}

	sealed class WindowActionBar : ActionBar
	{
		bool showing = true;
		public override ActionBarDisplayOptions DisplayOptions { get; set; } = ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowTitle;
		/// <summary>
		/// A fixed 56 while showing and 0 when hidden; Android's action bar height is in pixels and
		/// depends on the theme and screen density.
		/// </summary>
		public override int Height => IsShowing ? 56 : 0;
		public override string Title { get; set; }
		public override bool IsShowing => showing;
		/// <summary>
		/// Ignored here; Android makes the home button clickable.
		/// </summary>
		public override void SetHomeButtonEnabled (bool enabled) { }
		public override void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) => DisplayOptions = showHomeAsUp ? DisplayOptions | ActionBarDisplayOptions.HomeAsUp : DisplayOptions & ~ActionBarDisplayOptions.HomeAsUp;
		public override void Show () => showing = true;
		public override void Hide () => showing = false;
	}

	[Flags]
	public enum ActionBarDisplayOptions
	{
		UseLogo = 1,
		ShowHome = 2,
		HomeAsUp = 4,
		ShowTitle = 8,
		ShowCustom = 16,
	}
}

namespace Android.Widget
{
	[Register ("android/widget/DatePicker", DoNotGenerateAcw = true)]
	public partial class DatePicker : FrameLayout
	{
		public DatePicker (Context context) : base (context) { var n = DateTime.Now; UpdateDate (n.Year, n.Month - 1, n.Day); }
		/// <summary>
		/// The layout attributes are ignored; Android's picker reads them.
		/// </summary>
		public DatePicker (Context context, global::Android.Util.IAttributeSet attrs) : this (context) { }
		protected DatePicker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int Year { get; private set; }
		public int Month { get; private set; }
		public int DayOfMonth { get; private set; }
		/// <summary>
		/// MinDate and MaxDate are only stored and UpdateDate never clamps to them, while Android's
		/// picker keeps the date within these bounds.
		/// </summary>
		public long MinDate { get; set; }
		public long MaxDate { get; set; }
		public DateTime DateTime => new DateTime (Year, Month + 1, DayOfMonth);
		public void UpdateDate (int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
	}
}

namespace Java.Text
{
	[Register ("java/text/NumberFormat", DoNotGenerateAcw = true)]
	public abstract partial class NumberFormat : global::Java.Lang.Object
	{
		protected NumberFormat () { }
		protected NumberFormat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public static NumberFormat PercentInstance => new PercentFormat ();
		public static NumberFormat GetPercentInstance () => new PercentFormat ();
		public abstract string Format (double number);
		/// <summary>
		/// Uses the invariant culture with no digit grouping, so 12.5 gives 1250%, while Java's
		/// percent format follows the default locale and groups digits (1,250%).
		/// </summary>
		sealed class PercentFormat : NumberFormat { public override string Format (double number) => Math.Round (number * 100).ToString (System.Globalization.CultureInfo.InvariantCulture) + "%"; }
	}
}
