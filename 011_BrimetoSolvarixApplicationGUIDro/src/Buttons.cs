/*
 * Defines Android button widgets and a plain data holder that each carry an M_buttonbarfunc value.
 * SolvarixImageButton exposes that value as a property, and SolvarixButtonToggle exposes it
 * through GetFunction and SetFunction. MainButtonContent bundles the value with a latch flag, a
 * first and last page, an image and a label. None of these classes acts on the value itself; they
 * only store it.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.GUI.Droid {

    #region SolvarixImageButton - Classes to only be used as UI Buttons
    public class SolvarixImageButton : ImageButton {

        /// <summary>
        /// Starts as M_buttonbarfunc.none, so a button inflated from layout XML reports none until
        /// ButtonFunction is assigned in code.
        /// </summary>
        M_buttonbarfunc m_buttonBarFunc = M_buttonbarfunc.none;

        /// <summary>
        /// Xamarin.Android calls this form when it wraps an existing Java instance in a managed
        /// peer, so removing it can break the view in that case.
        /// </summary>
        protected SolvarixImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {

        }

        public SolvarixImageButton(Context context) : base(context) {

        }

        public SolvarixImageButton(Context context, IAttributeSet attrs) : base(context, attrs) {

        }

        public SolvarixImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {

        }

        public M_buttonbarfunc ButtonFunction {
            get {
                return m_buttonBarFunc;
            }
            set {
                m_buttonBarFunc = value;
            }
        }

    }




    #region ButtonBar - Classes to support display of top button bar function selection
    public class MainButtonContent {

        M_buttonbarfunc m_buttonBarFunc = M_buttonbarfunc.none;

        bool m_bLatched = false;

        /// <summary>
        /// Firstpage and Lastpage both start at -1 and change only through their setters; neither
        /// constructor touches them.
        /// </summary>
        int m_nFirstPage = -1;

        int m_nLastPage = -1;

        /// <summary>
        /// Stays null unless Bitmap is set, while Text starts as an empty string rather than null.
        /// </summary>
        Drawable m_bmp;

        string m_szText = "";

        public MainButtonContent() {
        }

        /// <summary>
        /// Assigns through the properties; the page range, image and text keep their defaults.
        /// </summary>
        public MainButtonContent(M_buttonbarfunc func, bool latch) {
            Function = func;
            Latched = latch;
        }

        public M_buttonbarfunc Function {
            get {
                return (m_buttonBarFunc);
            }
            set {
                m_buttonBarFunc = value;
            }
        }

        public bool Latched {
            get {
                return m_bLatched;
            }
            set {
                m_bLatched = value;
            }
        }

        public int Firstpage {
            get {
                return m_nFirstPage;
            }
            set {
                m_nFirstPage = value;
            }
        }

        public int Lastpage {
            get {
                return m_nLastPage;
            }
            set {
                m_nLastPage = value;
            }
        }

        public Drawable Bitmap {
            get {
                return m_bmp;
            }
            set {
                m_bmp = value;
            }
        }

        public string Text {
            get {
                return m_szText;
            }
            set {
                m_szText = value;
            }
        }
    }

    public class SolvarixButtonToggle : ToggleButton {
        /// <summary>
        /// Same default as SolvarixImageButton, but it is read and written with methods rather than
        /// a property.
        /// </summary>
        M_buttonbarfunc m_buttonBarFunc = (M_buttonbarfunc.none);

        protected SolvarixButtonToggle(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {

        }

        public SolvarixButtonToggle(Context context) : base(context) {

        }

        public SolvarixButtonToggle(Context context, IAttributeSet attrs) : base(context, attrs) {

        }

        public SolvarixButtonToggle(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {

        }

        public M_buttonbarfunc GetFunction() {
            return m_buttonBarFunc;
        }

        public void SetFunction(M_buttonbarfunc function) {
            m_buttonBarFunc = function;
        }
    }
    #endregion

    #endregion
}
