// Stand-in for the Android platform API (Android.Views input events): events the host makes and delivers.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Views
{
	[Flags]
	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
		Outside = 4,
		PointerDown = 5,
		PointerUp = 6,
		Pointer1Down = 5,
		Pointer1Up = 6,
		Pointer2Down = 261,
		Pointer2Up = 262,
		Pointer3Down = 517,
		Pointer3Up = 518,
		HoverMove = 7,
		Scroll = 8,
		Mask = 255,
		PointerIndexMask = 65280,
		PointerIndexShift = 8,
	}

	[Register ("android/view/InputEvent", DoNotGenerateAcw = true)]
	public abstract partial class InputEvent : global::Java.Lang.Object
	{
		protected InputEvent () { }
		protected InputEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public virtual long EventTime { get; protected set; }
	}

	[Register ("android/view/MotionEvent", DoNotGenerateAcw = true)]
	public sealed partial class MotionEvent : InputEvent
	{
		// One entry per pointer: id, x, y; history keeps earlier positions of the move.
		readonly List<(int Id, float X, float Y)> pointers = new List<(int, float, float)> ();
		readonly List<(float X, float Y) []> history = new List<(float, float) []> ();

		public MotionEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		MotionEvent () { }

		/// <summary>
		/// The metaState argument is ignored here, while Android stores it on the event.
		/// </summary>
		public static MotionEvent Obtain (long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
		{
			var e = new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action };
			e.pointers.Add ((0, x, y));
			return e;
		}

		public static MotionEvent Obtain (MotionEvent other)
		{
			var e = new MotionEvent { DownTime = other.DownTime, EventTime = other.EventTime, Action = other.Action };
			e.pointers.AddRange (other.pointers);
			e.history.AddRange (other.history);
			return e;
		}

		// Host side: adds a further pointer or an earlier position of the pointers.
		public void AddPointer (int id, float x, float y) => pointers.Add ((id, x, y));
		public void AddHistory (params (float X, float Y) [] positions) => history.Add (positions);

		public MotionEventActions Action { get; set; }
		public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
		public int ActionIndex => ((int) Action & (int) MotionEventActions.PointerIndexMask) >> 8;
		public long DownTime { get; private set; }
		public int PointerCount => pointers.Count;
		public int HistorySize => history.Count;
		// The raw position is on the screen; the view a touch is handed to gets it in its own place (OffsetLocation).
		public float RawX => GetX () - offsetX;
		public float RawY => GetY () - offsetY;
		float offsetX, offsetY;
		public void OffsetLocation (float deltaX, float deltaY)
		{
			for (int i = 0; i < pointers.Count; i++) pointers [i] = (pointers [i].Id, pointers [i].X + deltaX, pointers [i].Y + deltaY);
			offsetX += deltaX; offsetY += deltaY;
		}
		public float GetX () => pointers.Count > 0 ? pointers [0].X : 0;
		public float GetY () => pointers.Count > 0 ? pointers [0].Y : 0;
		public float GetX (int pointerIndex) => pointers [pointerIndex].X;
		public float GetY (int pointerIndex) => pointers [pointerIndex].Y;
		public int GetPointerId (int pointerIndex) => pointers [pointerIndex].Id;
		public int FindPointerIndex (int pointerId) => pointers.FindIndex (p => p.Id == pointerId);
		public float GetHistoricalX (int pos) => history [pos] [0].X;
		public float GetHistoricalY (int pos) => history [pos] [0].Y;
		public float GetHistoricalX (int pointerIndex, int pos) => history [pos] [pointerIndex].X;
		public float GetHistoricalY (int pointerIndex, int pos) => history [pos] [pointerIndex].Y;
		public void SetLocation (float x, float y) { if (pointers.Count > 0) pointers [0] = (pointers [0].Id, x, y); else pointers.Add ((0, x, y)); }
		/// <summary>
		/// Recycle does nothing here, while Android returns the event to a pool, after which the
		/// event must not be used.
		/// </summary>
		public void Recycle () { }
	}

	public enum KeyEventActions
	{
		Down = 0,
		Up = 1,
		Multiple = 2,
	}

	[Register ("android/view/KeyEvent", DoNotGenerateAcw = true)]
	public partial class KeyEvent : InputEvent
	{
		public KeyEvent (KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
		protected KeyEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
		public int RepeatCount { get; set; }
	}

	public enum Keycode
	{
		Unknown = 0,
		Back = 4,
		Num0 = 7, Num1 = 8, Num2 = 9, Num3 = 10, Num4 = 11, Num5 = 12, Num6 = 13, Num7 = 14, Num8 = 15, Num9 = 16,
		DpadUp = 19,
		DpadDown = 20,
		DpadLeft = 21,
		DpadRight = 22,
		DpadCenter = 23,
		VolumeUp = 24,
		VolumeDown = 25,
		Camera = 27,
		Tab = 61,
		Space = 62,
		Enter = 66,
		Del = 67,
		Menu = 82,
		Search = 84,
		ButtonA = 96,
		ButtonB = 97,
		Escape = 111,
		F1 = 131,
		NumpadEnter = 160,
	}
}
