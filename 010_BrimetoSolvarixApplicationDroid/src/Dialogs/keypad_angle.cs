/*
 * An angle-entry keypad dialog: it shows a preset angle, lets the user type a value in decimal
 * degrees, degrees-minutes-seconds or gons, and returns it in decimal degrees through a callback.
 * The constructors store the settings, partly in static fields, and OnCreateView reads them to
 * pick the keypad type, fill the entry field and wire each button to OnKeyClick by an integer tag.
 * Typed keys go through EnterKey, which builds the candidate text with ApplyKey and keeps it only
 * if IsValidEntry accepts it for the current type. OnUnitClick converts the current text to
 * degrees, moves to the next unit in the same signed or unsigned family and redraws through
 * SetTextForMode and SetButtonSet. Cancel and confirm call whichever callback is set and dismiss
 * the dialog, before or after the callback depending on dismissfirst.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Text;

using Android.Provider;
using Android.Database;
using Android.Graphics;
using Xamarin.Essentials;

using Brimeto.Solvarix;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Tools;
using SolvarixUnits = Brimeto.Solvarix.Core.Tools.SolvarixUnits;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.StringExtension;


using Brimeto.Solvarix.Core.Cloud.Model;
using static Brimeto.Solvarix.Application.Droid.Dialogs.ChoiceDialog;
using Android.Hardware;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class keypad_angle : InSphereDialogFragment
    {
        #region Properties
        /// <summary>
        /// Both services are resolved from the dependency container when the instance is built;
        /// diagnostics receives caught exceptions and toastManager shows the invalid-entry message
        /// raised by IsValidEntry.
        /// </summary>
        readonly IDiagnostics.IDiagnostics diagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
        readonly IToastManager toastManager = DependencyInjection.DependencyManager.Get<IToastManager>();

        /// <summary>
        /// These settings are static, so all instances share them and each constructor call
        /// overwrites what the previous one stored; OnCreateView reads them when the view is built,
        /// so they hold the values of the most recent construction.
        /// </summary>
        static string title = String.Empty;
        static string entrystring;
        static angleunittype angletype;
        static bool allownegative = false;
        static bool allowsecondinstrument = false;
        static bool globalallowunitconvertion = true;

        private Android.Views.View content;
        Action<DialogResult, object> FinishAction;
        Action<DialogResult, object,string> FinishAction_parameter;
        const Char degreeChar = '°';
        const Char minuteChar = '\'';
        const Char secondChar = '"';
        /// <summary>
        /// Current keypad type; OnCreateView sets it from angletype and allownegative, only
        /// OnUnitClick changes it afterwards, and parsing, validation and formatting all switch on
        /// it to decide the unit and whether a sign is allowed.
        /// </summary>
        private Keypadtype keypadtype;
        /// <summary>
        /// Stays true until the first accepted key or the first non-empty text change; while it is
        /// true, EnterKey builds from an empty string, so the first key replaces the preset text
        /// instead of being inserted into it.
        /// </summary>
        private bool isFirst = true;
        /// <summary>
        /// Holds the last confirmed text after comma replacement (and, in DMS, after symbol
        /// removal); outputindegrees holds the same value in decimal degrees, as passed to the
        /// callback.
        /// </summary>
        public string outputstring = String.Empty;
        /// <summary>
        /// When true, Dismiss runs before the callback on cancel and confirm; when false, it runs
        /// after the callback.
        /// </summary>
        bool dismissfirst = false;

        /// <summary>
        /// The key with tag 16, which OnKeyClick treats as confirm; OnEntryTextChanged enables it
        /// only while the entry text is non-empty, and EnterKey disables it whenever it rejects a
        /// key.
        /// </summary>
        ImageButton buttonNegative;
        ImageButton buttonDelete;
        /// <summary>
        /// Sent back as the third argument of FinishAction_parameter on confirm; it stays empty
        /// when the first constructor with parameters is used.
        /// </summary>
        string globalGISname = String.Empty;
        EditText entrytext;
        public double outputindegrees = 0;
        #endregion
        #region Constructors
        /// <summary>
        /// no parameters constructor which does nothing
        /// </summary>
        public keypad_angle()
        {

        }
        /// <summary>
        /// constructor with entrys
        /// </summary>
        public keypad_angle(string name, string entrystring, angleunittype angtype, bool allownegative, bool allowsecondinstrument, bool allowunitconvertion, Action<DialogResult, object> returnCallback, bool dismissfirst)
        {
            // This constructor sets only FinishAction, so FinishAction_parameter stays null and no
            // GIS name is returned.
            content = null;

            keypad_angle.title = name;
            keypad_angle.globalallowunitconvertion = allowunitconvertion;
            keypad_angle.allownegative = allownegative;
            globalGISname = String.Empty;
            keypad_angle.entrystring = entrystring;
            keypad_angle.angletype = angtype;
            keypad_angle.allowsecondinstrument = allowsecondinstrument;
            FinishAction = returnCallback;
            this.dismissfirst = dismissfirst;
        }
        /// <summary>
        /// Works like the constructor above, except that it sets FinishAction_parameter and keeps
        /// the GIS name to return with the result, storing null as an empty string.
        /// </summary>
        public keypad_angle(string name, string entrystring, angleunittype angtype, bool allownegative, bool allowsecondinstrument, bool allowunitconvertion, string GISname, Action<DialogResult, object, string> returnCallbackP,  bool dismissfirst)
        {
            content = null;
            keypad_angle.title = name;
            keypad_angle.globalallowunitconvertion = allowunitconvertion;
            keypad_angle.allownegative = allownegative;

            if (GISname != null)
                globalGISname = GISname;
            else
                globalGISname = string.Empty;
            keypad_angle.entrystring = entrystring;
            keypad_angle.angletype = angtype;
            keypad_angle.allowsecondinstrument = allowsecondinstrument;
            FinishAction_parameter = returnCallbackP;
            this.dismissfirst = dismissfirst;
        }
        #endregion
        #region  Overrides methods
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            content = base.OnCreateView(inflater, container, savedInstanceState);
            // The view returned by the base call is replaced by the inflated keypad layout; all
            // later FindViewById lookups use this content.
            content = inflater.Inflate (Resource.Layout.keypadangle, container, false);

            // Keeping the soft keyboard hidden means input comes only from the keypad buttons,
            // whose keys pass through EnterKey validation.
            Dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            Dialog.SetTitle(title);

            // Because the dialog is not cancelable, back and an outside touch do not close it; it
            // closes only through the cancel (tag 15) or confirm (tag 16) keys, and both of those
            // call the callbacks.
            Cancelable = false;
            // Without unit conversion the requested unit is ignored and decimal degrees are used;
            // SetButtonSet also disables the unit key, so the type never changes after this.
            if (!globalallowunitconvertion)
            {
                angletype = angleunittype.DECIMALDEGREE;
            }
            // When allownegative is true, the signed keypad types are chosen; otherwise the unsigned
            // ones. OnUnitClick cycles within the same family, so this choice holds
            // for the whole life of the dialog.
            switch (angletype)
            {
                case angleunittype.DMS:
                    keypadtype = (allownegative) ? Keypadtype.angle_signeddms : Keypadtype.angle_unsigneddms;
                    break;
                case angleunittype.GONS:
                    keypadtype = (allownegative) ? Keypadtype.angle_signedgons : Keypadtype.angle_unsignedgons;
                    break;
                default:
                    keypadtype = (allownegative) ? Keypadtype.angle_signeddecimal : Keypadtype.angle_unsigneddecimal;
                    break;
            }

            // SetButtonSet and SetTextForMode both read content and keypadtype, so they run only
            // after both have been set.
            SetButtonSet();
            // The preset is read as decimal degrees in invariant culture, for example "12.5"; text
            // that does not parse counts as 0, which SetTextForMode shows as an empty field. The
            // text is written before the TextChanged handler is attached below, so it does not
            // clear isFirst, and the first key still replaces it.
            SetTextForMode(double.TryParse(entrystring, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out double startingdegrees) ? startingdegrees : 0);
            entrytext = content.FindViewById<EditText>(Resource.Id.entrytext);


            if (entrytext != null)
            {
                // OnEntryTextChanged uses buttonNegative, which is looked up further down; the
                // text does not change between here and that lookup.
                entrytext.TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(OnEntryTextChanged);
            }
            //buttonxButton
            {
                // Each key carries an integer tag that OnKeyClick switches on: 0–9 are digits, 11
                // toggles the sign, 12 enters a DMS symbol or a decimal point, 13 clears, 14
                // deletes one character, 15 cancels and 16 confirms.
                Button buttonx = (Button)content.FindViewById(Resource.Id.buttonx);
                buttonx.Tag = 0;
                buttonx.Click += new EventHandler(OnKeyClick);
            }
            //button1
            {
                Button button1 = (Button)content.FindViewById(Resource.Id.button1);
                button1.Tag = 1;
                button1.Click += new EventHandler(OnKeyClick);
            }
            //button2
            {
                Button button2 = (Button)content.FindViewById(Resource.Id.button2);
                button2.Tag = 2;
                button2.Click += new EventHandler(OnKeyClick);
            }
            //button3
            {
                Button button3 = (Button)content.FindViewById(Resource.Id.button3);
                button3.Tag = 3;
                button3.Click += new EventHandler(OnKeyClick);
            }
            //button4
            {
                Button button4 = (Button)content.FindViewById(Resource.Id.button4);
                button4.Tag = 4;
                button4.Click += new EventHandler(OnKeyClick);
            }
            //button5
            {
                Button button5 = (Button)content.FindViewById(Resource.Id.button5);
                button5.Tag = 5;
                button5.Click += new EventHandler(OnKeyClick);
            }
            //button6
            {
                Button button6 = (Button)content.FindViewById(Resource.Id.button6);
                button6.Tag = 6;
                button6.Click += new EventHandler(OnKeyClick);
            }
            //button7
            {
                Button button7 = (Button)content.FindViewById(Resource.Id.button7);
                button7.Tag = 7;
                button7.Click += new EventHandler(OnKeyClick);
            }
            //button8
            {
                Button button8 = (Button)content.FindViewById(Resource.Id.button8);
                button8.Tag = 8;
                button8.Click += new EventHandler(OnKeyClick);
            }
            //button9
            {
                Button button9 = (Button)content.FindViewById(Resource.Id.button9);
                button9.Tag = 9;
                button9.Click += new EventHandler(OnKeyClick);
            }
            //buttonnegative
            {
                // The view with this id gets tag 16, so OnKeyClick handles it as confirm, not as a
                // sign key.
                buttonNegative = content.FindViewById<ImageButton>(Resource.Id.buttonnegative);
                buttonNegative.Tag = 16;
                buttonNegative.Click += new EventHandler(OnKeyClick);
            }
            //buttoncancel
            {
                ImageButton buttoncancel = (ImageButton)content.FindViewById(Resource.Id.buttoncancel);
                buttoncancel.Tag = 15;
                buttoncancel.Click += new EventHandler(OnKeyClick);
            }
            //buttonclear
            {
                ImageButton buttonclear = (ImageButton)content.FindViewById(Resource.Id.buttonclear);
                buttonclear.Tag = 13;
                buttonclear.Click += new EventHandler(OnKeyClick);
            }
            //buttondot
            {
                Button buttondot = (Button)content.FindViewById(Resource.Id.buttondot);
                buttondot.Tag = 12;
                buttondot.Click += new EventHandler(OnKeyClick);
            }
            //buttonwhat
            {
                // Tag 11 toggles a leading minus sign; SetButtonSet labels this key "-" and
                // enables it only in the signed types.
                Button buttonwhat = (Button)content.FindViewById(Resource.Id.buttonwhat);
                buttonwhat.Tag = 11;
                buttonwhat.Click += new EventHandler(OnKeyClick);
            }
            //buttondelete
            {
                buttonDelete = content.FindViewById<ImageButton>(Resource.Id.buttondelete);
                buttonDelete.Tag = 14;
                buttonDelete.Click += new EventHandler(OnKeyClick);
            }
            //buttonok
            {
                // This key carries tag 10 but is wired to OnUnitClick, not OnKeyClick, so it
                // cycles the unit; SetButtonSet sets its label to the current unit.
                Button buttonok = (Button)content.FindViewById(Resource.Id.buttonok);
                buttonok.Tag = 10;
                buttonok.Click += new EventHandler(OnUnitClick);
            }
            return content;
        }
        #endregion
        #region Utility methods
        public override void ReferenceStrings()
        {

        }
        /// <summary>
        /// Runs on every change of the entry text, including changes made in code. A non-empty text
        /// enables the confirm key and clears isFirst, so after that keys are inserted at the
        /// cursor instead of replacing the text.
        /// </summary>
        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            int length = args.Text.ToString().Trim().Length;
            if (length > 0)
            {
                buttonNegative.Enabled = true;
                isFirst = false;
            }
            else
            {
                buttonNegative.Enabled = false;
            }
        }
        /// <summary>
        /// Handles every key except the unit key by switching on the tag set in OnCreateView; any
        /// exception goes to diagnostics and the dialog stays open.
        /// </summary>
        void OnKeyClick(object sender, EventArgs args)
        {
            entrytext = (EditText)content.FindViewById(Resource.Id.entrytext);
            #region keypad events
            if (entrytext == null) return;

            Android.Views.View buttonclicked = (Android.Views.View)(sender);
            // Cursor position before the key; the sign toggle uses it to keep the cursor next to
            // the same character.
            var pos = entrytext.SelectionStart;
            try
            {
                string tempstr = entrytext.Text;
                int tagValue = (int)buttonclicked.Tag;
                switch (tagValue)
                {
                    //number keys
                    case 0:
                        // Zero is refused after the seconds symbol, where the DMS value is
                        // complete, and when the text is exactly "0", which keeps "00" from being
                        // typed. The check reads the shown text even while isFirst is true.
                        if (entrytext.Text.EndsWith(secondChar.ToString()) || tempstr.Equals("0"))
                        {
                            break;
                        }
                        EnterKey(tagValue.ToString()[0]);
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        // Digits 1–9 are refused only after the seconds symbol, so a DMS preset
                        // that ends with that symbol is not replaced by a digit. Otherwise
                        // EnterKey inserts the digit at the cursor and validates it.
                        if (entrytext.Text.EndsWith(secondChar.ToString()))
                        {
                            break;
                        }
                        EnterKey(tagValue.ToString()[0]);
                        break;
                    //decimal point
                    case 10:
                        // The only key tagged 10 is wired to OnUnitClick, so the keys set up in
                        // OnCreateView never reach this case; case 17 is likewise empty.
                        break;
                    //deg,min,sec -- negative turnoff/turnon
                    case 11:
                        // The sign is toggled by writing the text directly, which skips EnterKey
                        // and IsValidEntry. The cursor moves one place with the sign so it stays
                        // next to the same character: "12.5" with the cursor at 2 becomes "-12.5"
                        // with the cursor at 3.
                        if (tempstr.StartsWith("-"))
                        {
                            entrytext.Text = tempstr.Substring(1);
                            if (pos > 0)
                            {
                                entrytext.SetSelection(pos - 1);
                            }
                        }
                        else
                        {
                            entrytext.Text = "-" + tempstr;
                            entrytext.SetSelection(pos + 1);
                        }
                        break;
                    //button deg,min,sec dot
                    case 12:
                        // In the decimal and gons types this key adds a decimal point. In DMS it
                        // appends the next symbol when the text does not already end with one: an
                        // empty field gives "0°", digits alone get "°", then "'" follows "°" and
                        // '"' follows "'". If the text already ends with a symbol, hasNoDMSs stays
                        // true and the decimal-point step below is tried instead.
                        bool hasNoDMSs = true;

                        switch (keypadtype)
                        {
                            case Keypadtype.angle_signeddecimal:
                            case Keypadtype.angle_unsigneddecimal:
                            case Keypadtype.angle_signedgons:
                            case Keypadtype.angle_unsignedgons:
                                hasNoDMSs = true;
                                break;
                            case Keypadtype.angle_signeddms:
                            case Keypadtype.angle_unsigneddms:
                                if (!entrytext.Text.EndsWith(degreeChar.ToString()) && !entrytext.Text.EndsWith(minuteChar.ToString()) && !entrytext.Text.EndsWith(secondChar.ToString()))
                                {
                                    hasNoDMSs = false;
                                    if ((entrytext.Text == string.Empty))
                                    {
                                        EnterKey('0');
                                        EnterKey(degreeChar);
                                    }
                                    else if ((!entrytext.Text.Contains(degreeChar.ToString())) && (!entrytext.Text.Contains(minuteChar.ToString())) && (!entrytext.Text.Contains(secondChar.ToString())))
                                        EnterKey(degreeChar);
                                    else if ((entrytext.Text.Contains(degreeChar.ToString())) && (!entrytext.Text.Contains(minuteChar.ToString())) && (!entrytext.Text.Contains(secondChar.ToString())))
                                        EnterKey(minuteChar);
                                    else if ((entrytext.Text.Contains(degreeChar.ToString())) && (entrytext.Text.Contains(minuteChar.ToString())) && (!entrytext.Text.Contains(secondChar.ToString())))
                                        EnterKey(secondChar);
                                }
                                break;
                        }

                        // A point is added only if the text before the key has none. An empty
                        // field gets "0." because "." alone would fail Double.Parse in
                        // IsValidEntry.
                        if ((hasNoDMSs) && !(tempstr.IndexOf('.') > -1))
                        {
                            if (entrytext.Text == string.Empty)
                            {
                                EnterKey('0');
                                EnterKey('.');
                            }
                            else
                            {
                                EnterKey('.');
                            }
                        }
                        break;
                    //erase
                    case 13:
                        {
                            // Emptying the text fires OnEntryTextChanged, which disables the
                            // confirm key; isFirst is left unchanged.
                            entrytext.Text = "";
                            entrytext.SetSelection(0);
                        }
                        break;
                    //back space deletes entries
                    case 14:
                        try
                        {
                            tempstr = entrytext.Text;
                            // Removes the character before the cursor. With the cursor at the end
                            // the last character goes, so "123" becomes "12" with the cursor at 2.
                            // With the cursor in the middle, "123" with the cursor at 1 becomes
                            // "23" with the cursor at 0. At position 0 nothing changes.
                            if (tempstr.Length > 0)
                            {
                                pos = entrytext.SelectionStart;
                                if (pos > 0)
                                {
                                    if (pos >= tempstr.Length)
                                    {
                                        entrytext.Text = tempstr.Substring(0, tempstr.Length - 1);
                                        pos = entrytext.Text.Length;
                                        entrytext.SetSelection(pos, pos);
                                    }
                                    else
                                    {
                                        var result = entrytext.Text;
                                        result = result.Remove(pos - 1, 1);
                                        entrytext.Text = result;
                                        entrytext.SetSelection(pos - 1, pos - 1);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            diagnostics.CommonDiagnostics(ex);
                        }
                        break;
                    //cancel
                    case 15:
                        // Cancel reports 0.0 and an empty GIS name with DialogResult.Cancel to
                        // whichever callbacks are set. dismissfirst decides whether Dismiss runs
                        // before or after them, and it runs exactly once either way.
                        if (this.dismissfirst)
                            Dismiss();
                        if (FinishAction != null)
                        {
                            FinishAction(DialogResult.Cancel, 0.0);
                        }
                        if (FinishAction_parameter != null)
                        {
                            FinishAction_parameter(DialogResult.Cancel, 0.0,"");
                        }
                        if (this.dismissfirst == false)
                        {
                            Dismiss();
                        }
                        break;
                    //ok
                    case 16:
                        // A lone minus sign is not a value, so confirm does nothing and the dialog
                        // stays open; an empty text likewise does nothing.
                        if (entrytext.Text == "-")
                            return;
                        if (entrytext.Text.Length > 0)
                        {
                            double rad;
                            outputstring = entrytext.Text;
                            // Commas become points so the text parses in invariant culture, for
                            // example "12,5" becomes "12.5"; the trim runs only when a comma was
                            // found.
                            if (outputstring.Contains(","))
                            {
                                outputstring = outputstring.Replace(",", ".");
                                outputstring = outputstring.Trim();
                            }
                            outputindegrees = 0;

                            switch (keypadtype)
                            {
                                case Keypadtype.angle_signeddecimal:
                                case Keypadtype.angle_unsigneddecimal:
                                    try
                                    {
                                        // A text that does not parse yields 0, and that 0 is still
                                        // returned with OK.
                                        outputindegrees = Double.Parse(outputstring, System.Globalization.NumberFormatInfo.InvariantInfo);
                                    }
                                    catch
                                    {
                                        outputindegrees = 0;
                                    }
                                    break;
                                case Keypadtype.angle_signeddms:
                                case Keypadtype.angle_unsigneddms:
                                    // The symbols are turned into spaces and the text is split on
                                    // them, so "12°30'15\"" gives 12, 30 and 15, and the result is
                                    // 12 + 30/60 + 15/3600 = 12.504167. Missing parts count as 0,
                                    // so "12°" gives 12. The sign is taken from the degree text,
                                    // not from the parsed number, because a parsed -0 is not below
                                    // zero; this way "-0°30'" gives -0.5.
                                    outputstring = StripDmsSymbols(outputstring);
                                    Char[] charSeparators1 = new Char[] { ' ' };
                                    string[] arrDMSResult1 = outputstring.Split(charSeparators1, StringSplitOptions.RemoveEmptyEntries);
                                    try
                                    {
                                        double degrees = 0;
                                        double minutes = 0;
                                        double seconds = 0;
                                        if (arrDMSResult1.Length > 0)
                                        {
                                            degrees = Double.Parse(arrDMSResult1[0], System.Globalization.NumberFormatInfo.InvariantInfo);
                                            if (arrDMSResult1.Length > 1)
                                            {
                                                minutes = Double.Parse(arrDMSResult1[1], System.Globalization.NumberFormatInfo.InvariantInfo);
                                                if (arrDMSResult1.Length > 2)
                                                {
                                                    seconds = Double.Parse(arrDMSResult1[2], System.Globalization.NumberFormatInfo.InvariantInfo);
                                                }
                                            }
                                            outputindegrees = arrDMSResult1[0].StartsWith("-") ? degrees - (minutes / 60) - (seconds / 3600) : degrees + (minutes / 60) + (seconds / 3600);
                                        }
                                    }
                                    catch
                                    {
                                        outputindegrees = 0;
                                    }
                                    break;
                                case Keypadtype.angle_signedgons:
                                case Keypadtype.angle_unsignedgons:
                                    try
                                    {
                                        rad = Double.Parse(outputstring, System.Globalization.NumberFormatInfo.InvariantInfo);
                                    }
                                    catch
                                    {
                                        rad = 0.0;
                                    }
                                    // SolvarixUnits.GonsToDegrees converts the gons value, so
                                    // every unit reports decimal degrees to the callback.
                                    outputindegrees = SolvarixUnits.GonsToDegrees(rad);
                                    break;
                            }

                            if (this.dismissfirst)
                                Dismiss();

                            // Each callback runs only if it is set; each of the two constructors
                            // with parameters sets one of them, and dismissfirst places Dismiss
                            // before or after that call.
                            if (FinishAction != null)
                            {
                                FinishAction(DialogResult.OK, outputindegrees);
                            }

                            if (FinishAction_parameter != null)
                            {
                                FinishAction_parameter(DialogResult.OK, outputindegrees, globalGISname);
                            }
                            if (!this.dismissfirst)
                            {
                                Dismiss();
                            }
                        }
                        break;
                    case 17:
                        break;
                }
                #endregion
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex);
            }
        }

        /// <summary>
        /// Converts the current text to degrees with the same parsing as confirm, but without the
        /// comma step. It then moves to the next unit, decimal to DMS to gons and back to decimal,
        /// keeping the signed and unsigned types apart, and rewrites the text in the new unit. A
        /// "-" or an empty text counts as 0, which leaves the field empty.
        /// </summary>
        private void OnUnitClick(object sender, EventArgs args)
        {
            entrytext = (EditText)content.FindViewById(Resource.Id.entrytext);
            double angleindegrees = 0;

            if (entrytext.Text != "-")
            {
                if (entrytext.Text.Length > 0)
                {
                    string tempstring = entrytext.Text;

                    switch (keypadtype)
                    {
                        case Keypadtype.angle_signeddecimal:
                        case Keypadtype.angle_unsigneddecimal:
                            try
                            {
                                angleindegrees = Double.Parse(tempstring, System.Globalization.NumberFormatInfo.InvariantInfo);
                            }
                            catch
                            {
                                angleindegrees = 0;
                            }
                            break;
                        case Keypadtype.angle_signeddms:
                        case Keypadtype.angle_unsigneddms:
                            string newtempstring1 = StripDmsSymbols(tempstring);
                            string[] stringSeparators1 = new string[] { " " };
                            string[] arrDMSResult1 = newtempstring1.Split(stringSeparators1, StringSplitOptions.RemoveEmptyEntries);
                            try
                            {
                                double degrees = 0;
                                double minutes = 0;
                                double seconds = 0;
                                if (arrDMSResult1.Length > 0)
                                {
                                    degrees = Double.Parse(arrDMSResult1[0], System.Globalization.NumberFormatInfo.InvariantInfo);
                                    if (arrDMSResult1.Length > 1)
                                    {
                                        minutes = Double.Parse(arrDMSResult1[1], System.Globalization.NumberFormatInfo.InvariantInfo);
                                        if (arrDMSResult1.Length > 2)
                                        {
                                            seconds = Double.Parse(arrDMSResult1[2], System.Globalization.NumberFormatInfo.InvariantInfo);
                                        }
                                    }
                                    angleindegrees = arrDMSResult1[0].StartsWith("-") ? degrees - (minutes / 60) - (seconds / 3600) : degrees + (minutes / 60) + (seconds / 3600);
                                }
                            }
                            catch
                            {
                                angleindegrees = 0;
                            }
                            break;
                        case Keypadtype.angle_signedgons:
                        case Keypadtype.angle_unsignedgons:
                            Double gons;
                            try
                            {
                                gons = Double.Parse(tempstring, System.Globalization.NumberFormatInfo.InvariantInfo);
                            }
                            catch
                            {
                                gons = 0;
                            }

                            angleindegrees = SolvarixUnits.GonsToDegrees(gons);
                            break;
                    }
                }
            }

            // The switch below replaces this starting value for all six types; any other type
            // would fall back to signed decimal.
            Keypadtype nextkeypadtype = Keypadtype.angle_signeddecimal;
            switch (keypadtype)
            {
                case Keypadtype.angle_signeddecimal:
                    nextkeypadtype = Keypadtype.angle_signeddms;
                    break;
                case Keypadtype.angle_signeddms:
                    nextkeypadtype = Keypadtype.angle_signedgons;
                    break;
                case Keypadtype.angle_signedgons:
                    nextkeypadtype = Keypadtype.angle_signeddecimal;
                    break;
                case Keypadtype.angle_unsigneddecimal:
                    nextkeypadtype = Keypadtype.angle_unsigneddms;
                    break;
                case Keypadtype.angle_unsigneddms:
                    nextkeypadtype = Keypadtype.angle_unsignedgons;
                    break;
                case Keypadtype.angle_unsignedgons:
                    nextkeypadtype = Keypadtype.angle_unsigneddecimal;
                    break;
            }
            // The field is cleared first, then SetTextForMode writes the converted value. The
            // resulting TextChanged events clear isFirst when that value is non-empty, so later
            // keys are inserted at the cursor.
            entrytext.Text = "";
            keypadtype = nextkeypadtype;
            SetTextForMode(angleindegrees);
            SetButtonSet();
        }

        /// <summary>
        /// Labels the keys for the current keypad type: the unit key shows the unit (and works only
        /// when conversion is allowed), the context key shows the degree sign in DMS and a decimal
        /// point otherwise, and the sign key works only in the signed types.
        /// </summary>
        private void SetButtonSet()
        {
            angleunittype unit = angleunittype.DECIMALDEGREE;
            bool dms = keypadtype == Keypadtype.angle_signeddms || keypadtype == Keypadtype.angle_unsigneddms;
            if (dms) unit = angleunittype.DMS;
            else if (keypadtype == Keypadtype.angle_signedgons || keypadtype == Keypadtype.angle_unsignedgons) unit = angleunittype.GONS;
            bool signed = keypadtype == Keypadtype.angle_signeddecimal || keypadtype == Keypadtype.angle_signeddms || keypadtype == Keypadtype.angle_signedgons;

            Button buttonok = (Button)content.FindViewById(Resource.Id.buttonok);
            buttonok.Text = SolvarixString.getunitsShort(unit);
            buttonok.Enabled = globalallowunitconvertion;
            Button buttondot = (Button)content.FindViewById(Resource.Id.buttondot);
            buttondot.Text = dms ? degreeChar.ToString() : ".";
            Button buttonwhat = (Button)content.FindViewById(Resource.Id.buttonwhat);
            buttonwhat.Text = "-";
            buttonwhat.Enabled = signed;
        }

        /// <summary>
        /// Writes startingdegrees into the entry field in the unit of the current keypad type;
        /// exactly 0 gives an empty field.
        /// </summary>
        protected void SetTextForMode(double startingdegrees)
        {
            var strtext = string.Empty;
            if (!startingdegrees.Equals(0.0))
            {
                switch (keypadtype)
                {
                    case Keypadtype.angle_signeddecimal:
                    case Keypadtype.angle_unsigneddecimal:
                        // The value is fixed to six decimals, then trailing zeros and a trailing
                        // point are removed: 12.5 gives "12.500000" and then "12.5", and 100 gives
                        // "100.000000", then "100.", then "100". The point stops the zero loop, so
                        // zeros before it stay.
                        strtext = startingdegrees.ToString("F6", System.Globalization.NumberFormatInfo.InvariantInfo);
                        while (strtext.EndsWith("0")) strtext = strtext.Substring(0, strtext.Length - 1);
                        while (strtext.EndsWith(".")) strtext = strtext.Substring(0, strtext.Length - 1);
                        while (strtext.EndsWith("-")) strtext = strtext.Substring(0, strtext.Length - 1);
                        break;
                    case Keypadtype.angle_signedgons:
                    case Keypadtype.angle_unsignedgons:
                        double gons = SolvarixUnits.DegreesToGons(startingdegrees);
                        // Same six-decimal formatting and trimming, applied after
                        // SolvarixUnits.DegreesToGons.
                        strtext = gons.ToString("F6", System.Globalization.NumberFormatInfo.InvariantInfo);
                        while (strtext.EndsWith("0")) strtext = strtext.Substring(0, strtext.Length - 1);
                        while (strtext.EndsWith(".")) strtext = strtext.Substring(0, strtext.Length - 1);
                        while (strtext.EndsWith("-")) strtext = strtext.Substring(0, strtext.Length - 1);
                        break;
                    case Keypadtype.angle_signeddms:
                    case Keypadtype.angle_unsigneddms:
                        int deg = 0, min = 0;
                        double sec = 0;
                        bool negative = false;
                        // DegreesToDegreeParts fills whole degrees, whole minutes, seconds and a
                        // sign flag; the sign is added back below as a leading "-".
                        SolvarixUnits.DegreesToDegreeParts(startingdegrees, ref deg, ref min, ref sec, ref negative);

                        // Exactly 60 seconds carry into the minutes, and 60 minutes carry into the
                        // degrees, so the parts 10, 59, 60 are shown as 11°00'0".
                        if (sec.Equals(60.0))
                        {
                            sec = 0;
                            min++;
                        }
                        if (min == 60)
                        {
                            min = 0;
                            deg++;
                        }
                        string degtxt = deg.ToString();
                        // Minutes are padded to two digits and seconds are trimmed like the
                        // decimal text, so the parts 12, 5, 30.25 give "12°05'30.25\"".
                        string mintxt = min.ToString("D2");
                        string sectxt = sec.ToString("F6", System.Globalization.NumberFormatInfo.InvariantInfo);
                        while (sectxt.Trim().EndsWith("0")) sectxt = sectxt.Substring(0, sectxt.Length - 1);
                        while (sectxt.Trim().EndsWith(".")) sectxt = sectxt.Substring(0, sectxt.Length - 1);
                        strtext = degtxt.Trim() + "" + degreeChar + "" + mintxt.Trim() + "" + minuteChar + "" + sectxt.Trim() + "" + secondChar;

                        if (negative)
                        {
                            if (!strtext.Equals(string.Empty))
                                strtext = "-" + strtext;
                        }
                        break;
                }
            }

            // The field is looked up again rather than taken from entrytext, so this also works
            // when OnCreateView calls it before entrytext is stored.
            entrytext = content.FindViewById<EditText>(Resource.Id.entrytext);
            entrytext.Text = strtext;
        }
        /// <summary>
        /// Applies the button-press onto the entry text, with optional index of position
        /// to enter into. (otherwise, writes to the end of the string)
        /// </summary>
        private string ApplyKey(Char key, string text, int index)
        {
            string result = "";

            if (index < 0)
            {
                result = text + key;
            }
            else
            {
                // Inserts before the character at index, so ("1234", '5', 2) gives "12534"; an
                // index at or past the end, or an empty text, appends instead.
                if (text.Length > 0 && index < text.Length)
                {
                    string textbeforeindex = "";
                    string textafterindex = "";
                    try
                    {
                        {
                            textbeforeindex = text.Substring(0, index);
                            textafterindex = text.Substring(index);
                        }
                    }
                    catch (Exception ex)
                    {
                        diagnostics.CommonDiagnostics(ex);
                    }
                    finally
                    {
                        result = textbeforeindex + key + textafterindex;
                    }
                }
                else
                {
                    result = text + key;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the text the key would produce at the cursor and keeps it only if it passes
        /// validation; it returns true when the key was accepted.
        /// </summary>
        private bool EnterKey(Char key)
        {
            int index;
            string currententeredstring;
            ImageButton buttonNegative;

            entrytext = (EditText)content.FindViewById(Resource.Id.entrytext);

            #region Prologue
            var cursorindex = entrytext.SelectionStart;
            currententeredstring = entrytext.Text;
            index = cursorindex;
            buttonNegative = content.FindViewById<ImageButton>(Resource.Id.buttonnegative);
            // On the first key the new text is built from an empty field, so the key replaces the
            // preset text instead of being inserted into it; a rejected key leaves the preset shown.
            if (isFirst)
            {
                currententeredstring = "";
                index = 0;
            }

            string tempinput = ApplyKey(key, currententeredstring, index);
            // A minus sign is allowed only at position 0; a "-" anywhere later in the candidate
            // rejects the key.
            if (tempinput.Contains("-"))
            {
                if (tempinput.LastIndexOf('-') > 0)
                {
                    buttonNegative.Enabled = false;
                    return false;
                }
            }
            #endregion
            // On rejection the field keeps its old text and the confirm key stays disabled until
            // the next text change enables it again.
            if (!IsValidEntry(tempinput))
            {
                buttonNegative.Enabled = false;
                return false;
            }
            else
            {
                #region Epilogue
                buttonNegative.Enabled = true;
                isFirst = false;
                entrytext.Text = tempinput;
                try
                {
                    // The cursor goes right after the inserted character; on the first key the
                    // index is 0, so the cursor lands at 1.
                    entrytext.SetSelection(index + 1, index + 1);
                }
                catch (Exception ex)
                {
                    diagnostics.CommonDiagnostics(ex);
                }
                return true;
                #endregion
            }
        }

        /// <summary>
        /// Prepares DMS text for splitting: "°" and "'" become spaces and '"' is removed, so
        /// "12°30'15\"" becomes "12 30 15" and "12°30'" becomes "12 30 ".
        /// </summary>
        private string StripDmsSymbols(string str)
        {
            str = str.Replace(degreeChar.ToString(), " ");
            str = str.Replace(minuteChar.ToString(), " ");
            str = str.Replace(secondChar.ToString(), "");
            return str;
        }
        /// <summary>
        /// Checks a candidate text against the current keypad type. A part that does not parse
        /// shows an error toast and returns false, while a wrong DMS part count returns false
        /// without a toast.
        /// </summary>
        private bool IsValidEntry(string result)
        {
            Char[] charSeparators = default(char[]);
            string[] arrDMSResult = default(string[]);

            //Make sure its a valid entry and if not return false...
            switch (keypadtype)
            {
                case Keypadtype.angle_signeddecimal:
                case Keypadtype.angle_unsigneddecimal:
                case Keypadtype.angle_signedgons:
                case Keypadtype.angle_unsignedgons:
                    try
                    {
                        // Invariant culture makes "." the decimal separator; a lone "-" or an
                        // empty text fails here.
                        double dresult = Double.Parse(result, System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                    catch
                    {
                        toastManager.ShowToastShort(GetString(Resource.String.AngleInvalidEntryLine_1) + "\n" + GetString(Resource.String.AngleInvalidEntry_Line_2), ToastType.Error);
                        return false;
                    }
                    break;
                case Keypadtype.angle_signeddms:
                case Keypadtype.angle_unsigneddms:
                    result = StripDmsSymbols(result);
                    charSeparators = new Char[] { ' ' };
                    // The split keeps empty parts, so a trailing symbol leaves an empty last part,
                    // which is replaced by "0": "12°" becomes "12 " and then "12", "0". An empty
                    // text therefore passes as the single part "0". More than three parts are
                    // refused, and only the numeric form of each part is checked, not its range.
                    arrDMSResult = result.Split(charSeparators);
                    if (arrDMSResult.Length > 0)
                    {
                        if (arrDMSResult[arrDMSResult.Length - 1] == "")
                        {
                            arrDMSResult[arrDMSResult.Length - 1] = "0";
                        }
                    }
                    if ((arrDMSResult.Length < 1) || (arrDMSResult.Length > 3))
                    {
                        return false;
                    }
                    foreach (var dms in arrDMSResult)
                    {
                        try
                        {
                            double dresult = Double.Parse(dms, System.Globalization.NumberFormatInfo.InvariantInfo);
                        }
                        catch
                        {
                            toastManager.ShowToastShort(GetString(Resource.String.AngleInvalidEntryLine_1) + "\n" + GetString(Resource.String.AngleInvalidEntry_Line_2), ToastType.Error);
                            return false;
                        }
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }
        #endregion
    }
}
