/*
 * Shows a dialog of format buttons and reports which export type the user picked. The base dialog
 * builds the view, then eight inherited buttons get a label, an icon above the text and a function
 * tag, and a ninth is hidden. A click maps the tag to an EscodeType, closes the dialog and passes
 * the recipient and that type to the handler. Handler and recipient are also kept in
 * GFXPickerDialogStatics, so the parameterless constructor can reuse the values the two-argument
 * constructor stored last.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using System;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class GFXPickerDialog : SolvarixPickerDialog
    {
        /// <summary>
        /// Handed back unchanged as the first argument of _Handler once a format is chosen.
        /// </summary>
        private GFXPickerRecipient _Recipient;
        /// <summary>
        /// Receives the recipient and the chosen EscodeType, boxed as Object.
        /// </summary>
        private Action<GFXPickerRecipient, Object> _Handler;

        #region Constructors

        /// <summary>
        /// Creates a new picker dialog with default recipient and handler. Use this with object browser or other recipients that use a static recipient
        /// and handler.
        /// </summary>
        public GFXPickerDialog() : base()
        {
            // Reads whatever the two-argument constructor last stored, so a click reaches a
            // handler only if that constructor ran earlier in the process.
            _Recipient = GFXPickerDialogStatics.ST_recipient;
            _Handler = GFXPickerDialogStatics.STaction;
        }

        /// <summary>
        /// Creates a new GFXPickerDialog with a handler and recipient so this can be used by recipients who use an on-demand recipient and handler
        /// </summary>
        /// <param name="handler">Called with the recipient and the chosen export type.</param>
        /// <param name="recipient">Passed to the handler.</param>
        public GFXPickerDialog(Action<GFXPickerRecipient, Object> handler, GFXPickerRecipient recipient)
        {
            _Recipient = recipient;
            _Handler = handler;
            // Writing the statics lets a later instance built with the parameterless constructor
            // report to the same handler and recipient.
            GFXPickerDialogStatics.STaction = handler;
            GFXPickerDialogStatics.ST_recipient = recipient;
        }
        #endregion

        #region Dialog Events
        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The inherited SolvarixButton fields are set up only after the base view exists; each
            // null check below skips a button the base layout did not supply.
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.SetTitle(GetString(Resource.String.graphicstoimport));
            if (view != null)
            {
                // Kept for the ContextCompat.GetDrawable calls that load each button's icon.
                CurrentContext = view.Context;
                if (SolvarixButton0 != null)
                {
                    ((TextView)SolvarixButton0).Text = GetString(Resource.String.csv);

                    // ButtonFunction is the value Button_Click switches on, so this tag, not the
                    // label, decides the export type reported.
                    SolvarixButton0.ButtonFunction = M_buttonbarfunc.CSV_load;
                    ((TextView)SolvarixButton0).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.hostrecipe_ic_save_csv), null, null); //Add an Icon above the text.
                }
                if (SolvarixButton1 != null)
                {
                    // The remaining buttons follow the same pattern: tag, label from a string
                    // resource, and an icon drawn above the text.
                    SolvarixButton1.ButtonFunction = M_buttonbarfunc.GML;
                    ((TextView)SolvarixButton1).Text = GetString(Resource.String.gml);
                    ((TextView)SolvarixButton1).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.hostrecipe_ic_save_gml), null, null);
                }
                if (SolvarixButton2 != null)
                {
                    SolvarixButton2.ButtonFunction = M_buttonbarfunc.GPX_File;
                    ((TextView)SolvarixButton2).Text = GetString(Resource.String.gpx);
                    ((TextView)SolvarixButton2).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.hostrecipe_ic_save_gpx), null, null);
                }
                if (SolvarixButton3 != null)
                {
                    SolvarixButton3.ButtonFunction = M_buttonbarfunc.KML;
                    ((TextView)SolvarixButton3).Text = GetString(Resource.String.kml);
                    ((TextView)SolvarixButton3).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.hostrecipe_ic_save_kml), null, null);
                }
                if (SolvarixButton4 != null)
                {
                    SolvarixButton4.ButtonFunction = M_buttonbarfunc.LandXML;
                    ((TextView)SolvarixButton4).Text = GetString(Resource.String.landxml);
                    ((TextView)SolvarixButton4).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.hostrecipe_ic_save_landxml), null, null);
                }
                if (SolvarixButton5 != null)
                {
                    SolvarixButton5.ButtonFunction = M_buttonbarfunc.TAH;
                    ((TextView)SolvarixButton5).Text = GetString(Resource.String.tah);
                    ((TextView)SolvarixButton5).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.hostrecipe_ic_save_tah), null, null);
                }
                if (SolvarixButton6 != null)
                {
                    SolvarixButton6.ButtonFunction = M_buttonbarfunc.DXF;
                    ((TextView)SolvarixButton6).Text = GetString(Resource.String.dxf);
                    ((TextView)SolvarixButton6).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.hostrecipe_ic_save_dxf), null, null);
                }
                if (SolvarixButton7 != null)
                {
                    // The DWG button's tag maps to exportgfxasdwgdxf in Button_Click, not to the
                    // separate DXF value.
                    SolvarixButton7.ButtonFunction = M_buttonbarfunc.DWG;
                    ((TextView)SolvarixButton7).Text = GetString(Resource.String.dwg);
                    ((TextView)SolvarixButton7).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.hostrecipe_ic_save_dwg), null, null);
                }
                if (SolvarixButton8 != null)
                {
                    // Gone hides the ninth button and removes the space it would take in the
                    // layout.
                    SolvarixButton8.Visibility = ViewStates.Gone;
                }

                // Runs only after every shown button has its function, label and icon.
                ButtonEvents(view);
            }

            return view;
        }
        #endregion

        #region Function overrides

        /// <summary>
        /// No Text strings that are specific to the device alone.
        /// </summary>
        public override void ReferenceStrings() { }

        protected override void Button_Click(object sender, EventArgs e)
        {
            // Clicks from senders that are not SolvarixButton are ignored, and in that case the
            // dialog stays open.
            if (sender is SolvarixButton pmbtn)
            {
                // Stays 0 when the tag matches none of the cases below, and that 0 is still passed
                // to the handler.
                EscodeType result = 0;

                // For example, the button tagged GPX_File yields exportgfxasgpx and the one tagged
                // KML yields exportgfxaskml.
                switch (pmbtn.ButtonFunction)
                {
                    case M_buttonbarfunc.CSV_load: result = EscodeType.exportgfxascsv;
                        break;

                    case M_buttonbarfunc.DWG: result = EscodeType.exportgfxasdwgdxf;
                        break;

                    // The DXF tag gets its own value, separate from the DWG case above.
                    case M_buttonbarfunc.DXF: result = EscodeType.exportgfxasdxf;
                        break;

                    case M_buttonbarfunc.GML: result = EscodeType.exportgfxasgml;
                        break;

                    case M_buttonbarfunc.GPX_File: result = EscodeType.exportgfxasgpx;
                        break;

                    case M_buttonbarfunc.KML: result = EscodeType.exportgfxaskml;
                        break;

                    case M_buttonbarfunc.LandXML: result = EscodeType.exportgfxaslandxml;
                        break;

                    case M_buttonbarfunc.TAH: result = EscodeType.exportgfxastah;
                        break;

                    default:
                        //If a button is pressed without being handled, the NotImplementedToast will show so that it is readily apparent
                        NotImplementedToast();
                        // After the toast, control still falls through to Dismiss and the handler
                        // call, with result left at 0.
                        break;
                }

                // The dialog is closed before the handler runs, so any work or new dialog the
                // handler starts happens with this picker already dismissed.
                Dismiss();
                // Throws if _Handler was never set, for example when the parameterless constructor
                // read statics that were never assigned.
                _Handler(_Recipient, result);
            }
        }
        #endregion
    }
}
