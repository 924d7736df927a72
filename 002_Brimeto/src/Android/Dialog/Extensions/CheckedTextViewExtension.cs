/*
 * A CheckedTextView that also carries a settable string Identifier next to its checked state, and
 * every constructor simply passes its arguments to the base class. The protected IntPtr
 * constructor lets the .NET Android runtime wrap an existing Java instance.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Dialog.Extensions
{
    // File:    CheckedTextViewExtension.cs
    // Created: 02.12.2019
    // Updated: 06.04.2021
    public class CheckedTextViewExtension : CheckedTextView
    {
        /// <summary>
        /// A plain auto-property with no default, so it stays null until a caller assigns it.
        /// </summary>
        public string Identifier { get; set; }
        protected CheckedTextViewExtension(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CheckedTextViewExtension(Context context) : base(context)
        {
        }

        public CheckedTextViewExtension(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CheckedTextViewExtension(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CheckedTextViewExtension(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }
    }
}
