/*
 * Base for dialogs that offer up to nine choice buttons from one shared layout. OnCreateView
 * inflates the layout and binds the nine button fields through their InjectView ids. Subclasses
 * then call ButtonEvents, which routes every bound button's click into their single Button_Click
 * override, where sender tells the choices apart.
 */
using System;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.Droid.Fragments;


namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public abstract class SolvarixPickerDialog : InSphereDialogFragment
    {
        [InjectView(Resource.Id.btn_SolvarixPickerChoice0)]
        protected SolvarixButton SolvarixButton0;
        [InjectView(Resource.Id.btn_SolvarixPickerChoice1)]
        protected SolvarixButton SolvarixButton1;
        [InjectView(Resource.Id.btn_SolvarixPickerChoice2)]
        protected SolvarixButton SolvarixButton2;
        [InjectView(Resource.Id.btn_SolvarixPickerChoice3)]
        protected SolvarixButton SolvarixButton3;
        [InjectView(Resource.Id.btn_SolvarixPickerChoice4)]
        protected SolvarixButton SolvarixButton4;
        [InjectView(Resource.Id.btn_SolvarixPickerChoice5)]
        protected SolvarixButton SolvarixButton5;
        [InjectView(Resource.Id.btn_SolvarixPickerChoice6)]
        protected SolvarixButton SolvarixButton6;
        [InjectView(Resource.Id.btn_SolvarixPickerChoice7)]
        protected SolvarixButton SolvarixButton7;
        [InjectView(Resource.Id.btn_SolvarixPickerChoice8)]
        protected SolvarixButton SolvarixButton8;

        /// <summary>
        /// The picker's nine choice buttons (dialog_solvarix_picker) with the fields above joined to
        /// them; subclasses label them and call ButtonEvents.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The base result is discarded; the base is called only for its own setup, and this
            // class's layout replaces its view.
            base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false because the fragment framework attaches the returned view to
            // container itself.
            var view = inflater.Inflate(Resource.Layout.dialog_solvarix_picker, container, false);
            // Must run before ButtonEvents; until then the button fields are null.
            Cheeseknife.Inject(this, view);
            return view;
        }

        /// <summary>
        /// Receives clicks from all bound buttons; compare sender against the fields to find which
        /// choice was made.
        /// </summary>
        protected abstract void Button_Click(object sender, EventArgs e);

        /// <summary>
        /// Buttons left unbound stay null and are skipped. Each call adds another subscription, so
        /// calling this twice makes one tap run Button_Click twice.
        /// </summary>
        protected void ButtonEvents(View view)
        {
            if (SolvarixButton0 != null)
            {
                SolvarixButton0.Click += Button_Click;
            }
            if (SolvarixButton1 != null)
            {
                SolvarixButton1.Click += Button_Click;
            }
            if (SolvarixButton2 != null)
            {
                SolvarixButton2.Click += Button_Click;
            }
            if (SolvarixButton3 != null)
            {
                SolvarixButton3.Click += Button_Click;
            }
            if (SolvarixButton4 != null)
            {
                SolvarixButton4.Click += Button_Click;
            }
            if (SolvarixButton5 != null)
            {
                SolvarixButton5.Click += Button_Click;
            }
            if (SolvarixButton6 != null)
            {
                SolvarixButton6.Click += Button_Click;
            }
            if (SolvarixButton7 != null)
            {
                SolvarixButton7.Click += Button_Click;
            }
            if (SolvarixButton8 != null)
            {
                SolvarixButton8.Click += Button_Click;
            }


        }
    }
}
