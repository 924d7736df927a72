/*
 * Runs a modal numeric keypad dialog. It takes a latitude or longitude in degrees, minutes and
 * seconds, or an azimuth or distance as a plain decimal, and hands the result back through a
 * callback. The constructor stores the keypad type, title and preset text in static fields, and
 * OnCreateView reads them to build the view, tags each key with a code and routes its clicks to
 * Keypad_lat. Each digit or mark goes through OverFlow, which inserts it at the caret and keeps it
 * only if IsValidEntry accepts the new text. Enter converts the text to a decimal value, negated
 * when the shared hemisphere flag is set, while cancel reports zero or an empty string before
 * closing.
 */
using System;
using System.Globalization;
using Android.App;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.StringExtension;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    using DiagnosticsLevel = Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel;
    using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;
    using TypesAndEnums = Brimeto.Solvarix.Core.Model.TypesAndEnums;

    public partial class keypad_latlon : InSphereDialogFragment 

    {
        /// <summary>
        /// Degree, arcminute and arcsecond marks that the mark key adds in turn and that
        /// ConcatenateCurlyQuote turns into spaces or drops before parsing.
        /// </summary>
        const char degreesSymbol = '\u00B0';
        const char arcminuteSymbol = '\'';
        const char arcsecondSymbol = '"';

        private readonly IDiagnostics diagnostics;
        private readonly IToastManager toastManager;
        View rootView;
        EditText entryText;
        /// <summary>
        /// These three fields are static, so all instances share them: the parameterized
        /// constructor overwrites them, and an instance made with the parameterless constructor
        /// shows whatever type, title and preset were stored last.
        /// </summary>
        static TypesAndEnums.Keypadtype keypadType;
        /// <summary>
        /// Stays true until the first accepted key or the first non-blank text change, so the first
        /// key replaces a preset entry instead of extending it.
        /// </summary>
        bool clearOnFirstKey = true;
        static string entryString;
        static string title;
        private ImageButton enterButton;
        /// <summary>
        /// Hemisphere flag: true shows S for latitude and azimuth or W for longitude and distance,
        /// and negates the value returned on enter. It is loaded from and saved back to
        /// UnitManager, so it carries over to later dialogs.
        /// </summary>
        private bool lastminus = false;
        /// <summary>
        /// Result of the last enter press: outputstring is the entered text plus a space and the
        /// hemisphere label, and outputindegrees is the signed decimal value.
        /// </summary>
        public string outputstring = string.Empty;
        public double outputindegrees = (double)0;
        /// <summary>
        /// Left null by the parameterless constructor, in which case cancel and enter only dismiss
        /// the dialog.
        /// </summary>
        private readonly Action<TypesAndEnums.DialogResult,object> returnCallback;

        public keypad_latlon()
        {
            diagnostics = DependencyManager.Get<IDiagnostics>();
            toastManager = DependencyManager.Get<IToastManager>();
            rootView = null;
        }
        public keypad_latlon(string name, string entrystring, TypesAndEnums.Keypadtype keyPadtype, Action<TypesAndEnums.DialogResult,object> returnCallback)
        {
            diagnostics = DependencyManager.Get<IDiagnostics>();
            toastManager = DependencyManager.Get<IToastManager>();
            keypadType = keyPadtype;
            title = name;
            this.rootView = null;
            entryString = entrystring;
            this.returnCallback = returnCallback;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            rootView = base.OnCreateView(inflater, container, savedInstanceState);
            bool cancelable = false;
            // With Cancelable false, back presses and outside taps do not close the dialog; the
            // cancel and enter keys close it after calling the callback.
            this.Cancelable = cancelable;
            // The view from the base call is replaced by this inflated layout, which every
            // FindViewById in this class searches.
            this.rootView = (View)inflater.Inflate(2131427441, container, false);
            this.updatelatlonindicator();
            this.Dialog.SetTitle(title);
            // Latitude and azimuth read the latitude flag, and longitude and distance read the
            // longitude flag. Toggling N/S on an azimuth keypad therefore also sets the starting
            // hemisphere of the next latitude keypad.
            switch (keypadType)
            {
                case TypesAndEnums.Keypadtype.Latitude:
                case TypesAndEnums.Keypadtype.Azimuth:
                    this.lastminus = Model.Instance.UnitManager.lastlatminus;
                    break;
                case TypesAndEnums.Keypadtype.Longitude:
                case TypesAndEnums.Keypadtype.Distance:
                    this.lastminus = Model.Instance.UnitManager.lastlonminus;
                    break;
            }
            // Relabels the hemisphere key now that lastminus holds the stored flag; the earlier
            // call ran with the field's default of false.
            this.updatelatlonindicator();
            this.SetUpButtons();
            this.entryText = (EditText)this.rootView.FindViewById(2131231700);
            // The preset is set before the TextChanged handler is attached, so it does not reach
            // OnEntryTextChanged and clearOnFirstKey stays true; the first key then replaces the
            // preset rather than appending to it.
            this.SetEntry(keypad_latlon.entryString);
            if (this.entryText != null)
                ((TextView)this.entryText).TextChanged += new EventHandler<TextChangedEventArgs>(this.OnEntryTextChanged);
            // Each key's Tag is the code Keypad_lat switches on: 0 to 9 are digits, 10 hemisphere,
            // 12 decimal point, 13 clear, 14 backspace, 15 cancel, 16 enter and 17 next DMS mark.
            View button1 = (View)(Button)this.rootView.FindViewById(2131231479);
            ((View)button1).Tag = (Java.Lang.Object)0;
            button1.Click += new EventHandler(Keypad_lat);
            View button2 = (View)(Button)this.rootView.FindViewById(2131231495);
            ((View)button2).Tag = (Java.Lang.Object)12;
            button2.Click += new EventHandler(Keypad_lat);
            ImageButton imageButton1 = (ImageButton)this.rootView.FindViewById(2131231492);
            ((View)imageButton1).Tag = (Java.Lang.Object)15;
            ((View)imageButton1).Click += new EventHandler(Keypad_lat);
            View button3 = (View)(Button)this.rootView.FindViewById(2131231481);
            ((View)button3).Tag = (Java.Lang.Object)2;
            button3.Click += new EventHandler(Keypad_lat);
            ImageButton imageButton2 = (ImageButton)this.rootView.FindViewById(2131231493);
            ((View)imageButton2).Tag = (Java.Lang.Object)13;
            ((View)imageButton2).Click += new EventHandler(Keypad_lat);
            ImageButton imageButton3 = (ImageButton)this.rootView.FindViewById(2131231489);
            ((View)imageButton3).Tag = (Java.Lang.Object)17;
            ((View)imageButton3).Click += new EventHandler(Keypad_lat);
            View button4 = (View)(Button)this.rootView.FindViewById(2131231487);
            ((View)button4).Tag = (Java.Lang.Object)8;
            button4.Click += new EventHandler(Keypad_lat);
            View button5 = (View)(Button)this.rootView.FindViewById(2131231482);
            ((View)button5).Tag = (Java.Lang.Object)3;
            button5.Click += new EventHandler(Keypad_lat);
            View button6 = (View)(Button)this.rootView.FindViewById(2131231490);
            ((View)button6).Tag = (Java.Lang.Object)10;
            button6.Click += new EventHandler(Keypad_lat);
            View button7 = (View)(Button)this.rootView.FindViewById(2131231485);
            ((View)button7).Tag = (Java.Lang.Object)6;
            button7.Click += new EventHandler(Keypad_lat);
            View button8 = (View)(Button)this.rootView.FindViewById(2131231488);
            ((View)button8).Tag = (Java.Lang.Object)9;
            button8.Click += new EventHandler(Keypad_lat);
            View button9 = (View)(Button)this.rootView.FindViewById(2131231483);
            ((View)button9).Tag = (Java.Lang.Object)4;
            button9.Click += new EventHandler(Keypad_lat);
            View button10 = (View)(Button)this.rootView.FindViewById(2131231484);
            ((View)button10).Tag = (Java.Lang.Object)5;
            button10.Click += new EventHandler(Keypad_lat);
            View button11 = (View)(Button)this.rootView.FindViewById(2131231486);
            ((View)button11).Tag = (Java.Lang.Object)7;
            button11.Click += new EventHandler(Keypad_lat);
            ImageButton imageButton4 = (ImageButton)this.rootView.FindViewById(2131231491);
            ((View)imageButton4).Tag = (Java.Lang.Object)14;
            ((View)imageButton4).Click += new EventHandler(Keypad_lat);
            View button12 = (View)(Button)this.rootView.FindViewById(2131231480);
            ((View)button12).Tag = (Java.Lang.Object)1;
            button12.Click += new EventHandler(Keypad_lat);
            // enterButton is kept in a field because OnEntryTextChanged and OverFlow enable and
            // disable it as the text changes.
            this.enterButton = (ImageButton)this.rootView.FindViewById(2131231494);
            ((View)this.enterButton).Tag = (Java.Lang.Object)16;
            ((View)this.enterButton).Click += new EventHandler(Keypad_lat);
            return this.rootView;
        }

        public override void ReferenceStrings()
        {
        }

        /// <summary>
        /// Fires on every text change, including the ones made in code by clear, backspace, the
        /// sign toggle and OverFlow. Non-blank text enables enter and ends first-key replacement,
        /// so after a backspace on a preset the next digit is inserted rather than replacing it.
        /// Blank text disables enter.
        /// </summary>
        void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            if (((object)e.Text).ToString().Trim().Length > 0)
            {
                this.clearOnFirstKey = false;
                ((View)this.enterButton).Enabled = true;
            }
            else
                ((View)this.enterButton).Enabled = false;
        }

        /// <summary>
        /// Looks the entry field up again on each click and ignores the click if it is missing. The
        /// hemisphere key is fetched because enter appends its label to the output string.
        /// </summary>
        void Keypad_lat(object sender, System.EventArgs e)
        {
            this.entryText = (EditText)this.rootView.FindViewById(2131231700);
            if (((TextView)this.entryText) == null)
                return;
            View view = (View)sender;
            Button button = (Button)this.rootView.FindViewById(2131231490); 
            string text = ((TextView)this.entryText).Text;
            int tag = (int)view.Tag;
            switch (tag)
            {
                // Zero is refused after an arcsecond mark and when the whole text is already "0",
                // so "00" cannot be typed from a single zero. Digits 1 to 9 are refused only after
                // an arcsecond mark, which ends a DMS entry.
                case 0:
                    if (((TextView)this.entryText).Text.EndsWith(arcsecondSymbol.ToString()) || text.Equals("0"))
                        break;
                    // The tag number's text gives the digit character, e.g. tag 7 becomes '7'.
                    this.OverFlow(((object)tag).ToString()[0]);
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
                    if (((TextView)this.entryText).Text.EndsWith(arcsecondSymbol.ToString()))
                        break;
                    this.OverFlow(((object)tag).ToString()[0]);
                    break;
                // Flips the hemisphere flag, relabels the key and saves the flag to the
                // UnitManager slot for this type. The entry text is not changed, and the return
                // skips everything after the switch.
                case 10:
                    switch (keypad_latlon.keypadType)
                    {
                        case TypesAndEnums.Keypadtype.Latitude:
                        case TypesAndEnums.Keypadtype.Azimuth:
                            this.lastminus = !this.lastminus;
                            this.updatelatlonindicator();
                            Model.Instance.UnitManager.lastlatminus = this.lastminus;
                            return;
                        case TypesAndEnums.Keypadtype.Longitude:
                        case TypesAndEnums.Keypadtype.Distance:
                            this.lastminus = !this.lastminus;
                            this.updatelatlonindicator();
                            Model.Instance.UnitManager.lastlonminus = this.lastminus;
                            return;
                        default:
                            return;
                    }
                // For azimuth, distance and other non-DMS types, adds or removes a leading minus
                // directly on the text without OverFlow's validation. Latitude and longitude leave
                // the text unchanged, since their sign comes from the hemisphere flag.
                case 11:
                    switch (keypad_latlon.keypadType)
                    {
                        case TypesAndEnums.Keypadtype.Latitude:
                        case TypesAndEnums.Keypadtype.Longitude:
                            break;
                        default:
                            if (text.StartsWith("-"))
                            {
                                ((TextView)this.entryText).Text = text.Substring(1);
                                return;
                            }
                            ((TextView)this.entryText).Text = "-" + text;
                            return;
                    }
                    break;
                // Only one decimal point is allowed in the whole text, so in a DMS entry only one
                // of the degree, minute or second parts can carry a fraction. On empty text or
                // text ending in "_", "0." is entered; e.g. the key on an empty azimuth gives
                // "0.".
                case 12:
                    if (text.IndexOf('.') >= 0)
                        break;
                    if (((TextView)this.entryText).Text == "" || ((TextView)this.entryText).Text.EndsWith("_"))
                    {
                        this.OverFlow('0');
                        this.OverFlow('.');
                        break;
                    }
                    this.OverFlow('.');
                    break;
                // Clearing leaves clearOnFirstKey as it is; the change to empty text disables
                // enter through OnEntryTextChanged.
                case 13:
                    ((TextView)this.entryText).Text = "";
                    this.entryText.SetSelection(0);
                    break;
                // Deletes the character before the caret, e.g. "12.5" with the caret at 2 becomes
                // "1.5" with the caret at 1, and a caret at the end drops the last character. A
                // caret at 0 or empty text does nothing; errors are logged at debug level.
                case 14:
                    try
                    {
                        text = ((TextView)this.entryText).Text;
                        if (text.Length > 0)
                        {
                            int selectionStart = ((TextView)this.entryText).SelectionStart;
                            if (selectionStart > 0)
                            {
                                if (selectionStart >= text.Length)
                                {
                                    ((TextView)this.entryText).Text = text.Substring(0, text.Length - 1);
                                    selectionStart = ((TextView)this.entryText).Text.Length;
                                    this.entryText.SetSelection(selectionStart, selectionStart);
                                }
                                else
                                {
                                    string str = ((TextView)this.entryText).Text.Remove(selectionStart - 1, 1);
                                    ((TextView)this.entryText).Text = str;
                                    this.entryText.SetSelection(selectionStart - 1, selectionStart - 1);
                                }
                            }
                        }
                        break;
                    }
                    catch (Exception ex)
                    {
                        this.diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Debug);
                        break;
                    }
                // Cancel reports a boxed 0.0 for the four listed keypad types and an empty string
                // for any other, then closes the dialog.
                case 15:
                    if (this.returnCallback != null)
                    {
                        switch (keypad_latlon.keypadType)
                        {
                            case TypesAndEnums.Keypadtype.Latitude:
                            case TypesAndEnums.Keypadtype.Azimuth:
                            case TypesAndEnums.Keypadtype.Longitude:
                            case TypesAndEnums.Keypadtype.Distance:
                                this.returnCallback(TypesAndEnums.DialogResult.Cancel, (object)0.0);
                                break;
                            default:
                                this.returnCallback(TypesAndEnums.DialogResult.Cancel, (object)"");
                                break;
                        }
                    }
                    this.Dismiss();
                    break;
                // A lone minus or empty text is ignored and the dialog stays open.
                case 16:
                    if (((TextView)this.entryText).Text == "-" || ((TextView)this.entryText).Text.Length <= 0)
                        return;
                    this.outputstring = ((TextView)this.entryText).Text;
                    this.outputindegrees = (double)0;
                    switch (keypad_latlon.keypadType)
                    {
                        // The marks become spaces, so the text splits into degree, minute and
                        // second parts. A trailing empty part becomes "0", a part that fails to
                        // parse counts as 0, and more than three parts give 0 rather than an
                        // error.
                        case TypesAndEnums.Keypadtype.Latitude:
                        case TypesAndEnums.Keypadtype.Longitude:
                            this.outputstring = this.ConcatenateCurlyQuote(this.outputstring);
                            char[] chArray;
                            string[] strArray;
                            double[] numArray;
                            chArray = new char[1] { ' ' };
                            strArray = this.outputstring.Split(chArray);
                            if (strArray.Length == 0)
                                break;
                            if (strArray[strArray.Length - 1] == "")
                                strArray[strArray.Length - 1] = "0";
                            if (strArray.Length < 1 || strArray.Length > 3)
                            {
                                this.outputindegrees = (double)0;
                            }
                            else
                            {
                                numArray = new double[3];
                                for (int index = 0; index < 3; ++index)
                                {
                                    try
                                    {
                                        double result = (double)0;
                                        if (index < strArray.Length)
                                            result = double.Parse(strArray[index], (IFormatProvider)NumberFormatInfo.InvariantInfo);
                                        numArray[index] = result;
                                    }
                                    catch
                                    {
                                        numArray[index] = (double)0;
                                    }
                                }
                                // E.g. 12°30'36" gives parts 12, 30, 36 and 12 + 30/60 + 36/3600 =
                                // 12.51, returned as -12.51 when the flag shows S or W; 12°30'
                                // gives parts 12, 30, 0 and 12.5.
                                this.outputindegrees = numArray[0] + numArray[1] / 60.0 + numArray[2] / 3600.0;
                                if (this.lastminus)
                                    this.outputindegrees = -this.outputindegrees;
                            }
                            break;
                        // The whole text is parsed as one decimal, and unparsable text gives 0.
                        // The flag negates any non-zero value, and a minus added by the sign
                        // toggle is part of the parsed number.
                        case TypesAndEnums.Keypadtype.Azimuth:
                        case TypesAndEnums.Keypadtype.Distance:
                            double result1;
                            try
                            {
                                result1 = double.Parse(this.outputstring, (IFormatProvider)NumberFormatInfo.InvariantInfo);
                            }
                            catch
                            {
                                result1 = (double)0;
                            }
                            this.outputindegrees = result1;
                            if (this.lastminus && !result1.Equals((double)0))
                                this.outputindegrees = -this.outputindegrees;
                            break;
                    }
                    // Appends the hemisphere key's current label. For DMS types outputstring
                    // already holds the converted text, e.g. "12 30 36 S"; azimuth and distance
                    // keep the typed text, e.g. "45.5 N".
                    this.outputstring = this.outputstring + " " + ((TextView)button).Text;
                    // The four listed types return the signed decimal, and any other type returns
                    // the output string.
                    if (this.returnCallback != null)
                    {
                        switch (keypad_latlon.keypadType)
                        {
                            case TypesAndEnums.Keypadtype.Latitude:
                            case TypesAndEnums.Keypadtype.Azimuth:
                            case TypesAndEnums.Keypadtype.Longitude:
                            case TypesAndEnums.Keypadtype.Distance:
                                this.returnCallback(TypesAndEnums.DialogResult.OK, (object)this.outputindegrees);
                                break;
                            default:
                                this.returnCallback(TypesAndEnums.DialogResult.OK, (object)this.outputstring);
                                break;
                        }
                    }
                    this.Dismiss();
                    break;
                // For latitude and longitude, adds the next missing mark at the caret through
                // OverFlow, in the order degree, minute, second; empty text becomes "0°". It does
                // nothing when the text already ends in a mark, when the marks present fit none of
                // these steps, and for other types.
                case 17:
                    switch (keypad_latlon.keypadType)
                    {
                        case TypesAndEnums.Keypadtype.Latitude:
                        case TypesAndEnums.Keypadtype.Longitude:
                            if (((TextView)this.entryText).Text.EndsWith(degreesSymbol.ToString()) || ((TextView)this.entryText).Text.EndsWith(arcminuteSymbol.ToString()) || ((TextView)this.entryText).Text.EndsWith(arcsecondSymbol.ToString()))
                                break;
                            if (((TextView)this.entryText).Text == string.Empty)
                            {
                                this.OverFlow('0');
                                this.OverFlow(degreesSymbol);
                            }
                            else if (!((TextView)this.entryText).Text.Contains(degreesSymbol.ToString()) && !((TextView)this.entryText).Text.Contains(arcminuteSymbol.ToString()) && !((TextView)this.entryText).Text.Contains(arcsecondSymbol.ToString()))
                                this.OverFlow(degreesSymbol);
                            else if (((TextView)this.entryText).Text.Contains(degreesSymbol.ToString()) && !((TextView)this.entryText).Text.Contains(arcminuteSymbol.ToString()) && !((TextView)this.entryText).Text.Contains(arcsecondSymbol.ToString()))
                                this.OverFlow(arcminuteSymbol);
                            else if (((TextView)this.entryText).Text.Contains(degreesSymbol.ToString()) && ((TextView)this.entryText).Text.Contains(arcminuteSymbol.ToString()) && !((TextView)this.entryText).Text.Contains(arcsecondSymbol.ToString()))
                                this.OverFlow(arcsecondSymbol);
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Enables the decimal point key. The DMS mark key is shown only for latitude and
        /// longitude; Invisible hides it for other types but keeps its space in the layout.
        /// </summary>
        protected void SetUpButtons()
        {
            ImageButton imageButton = (ImageButton)this.rootView.FindViewById(2131231489);
            Button button = (Button)this.rootView.FindViewById(2131231495);
            this.updatelatlonindicator();
            ((View)button).Enabled = true;
            switch (keypad_latlon.keypadType)
            {
                case TypesAndEnums.Keypadtype.Latitude:
                case TypesAndEnums.Keypadtype.Longitude:
                    ((View)imageButton).Visibility = ViewStates.Visible;
                    break;
                default:
                    ((View)imageButton).Visibility = ViewStates.Invisible;
                    break;
            }
        }

        /// <summary>
        /// Shows the preset text and enables enter only when the text is not empty.
        /// </summary>
        private void SetEntry(string entry)
        {
            this.entryText = (EditText)this.rootView.FindViewById(2131231700);
            ImageButton imageButton = (ImageButton)this.rootView.FindViewById(2131231494);
            ((TextView)this.entryText).Text = entry;
            ((View)imageButton).Enabled = entry != "";
        }

        /// <summary>
        /// Labels the hemisphere key from lastminus: N or S for latitude and azimuth, E or W for
        /// longitude and distance; other types leave the label unchanged.
        /// </summary>
        protected void updatelatlonindicator()
        {
            Button button = (Button)this.rootView.FindViewById(2131231490);
            switch (keypadType)
            {
                case TypesAndEnums.Keypadtype.Latitude:
                case TypesAndEnums.Keypadtype.Azimuth:
                    ((TextView)button).Text = this.lastminus ? "S" : "N";
                    break;
                case TypesAndEnums.Keypadtype.Longitude:
                case TypesAndEnums.Keypadtype.Distance:
                    ((TextView)button).Text = this.lastminus ? "W" : "E";
                    break;
            }
        }

        /// <summary>
        /// Turns DMS text into space-separated parts: the degree and minute signs (straight or
        /// typographic) become spaces and the second sign is dropped, so 12°30'36" gives "12 30 36".
        /// </summary>
        private string ConcatenateCurlyQuote(string str)
        {
            str = str.Replace(degreesSymbol.ToString(), " ");
            str = str.Replace(arcminuteSymbol.ToString(), " ").Replace("\u2032", " ").Replace("\u2019", " ");
            str = str.Replace(arcsecondSymbol.ToString(), "").Replace("\u2033", "").Replace("\u201D", "");
            return str;
        }

        /// <summary>
        /// Puts c into text at pos; a position outside the text appends it.
        /// </summary>
        private string InsertCharacter(char c, string text, int pos)
        {
            if (pos < 0 || pos >= text.Length)
            {
                return text + c;
            }
            return text.Substring(0, pos) + c + text.Substring(pos);
        }

        /// <summary>
        /// Returns whether the character was accepted. A minus after the first position, or text
        /// IsValidEntry rejects, disables enter and leaves the shown text unchanged. An accepted
        /// result becomes the text, ends first-key replacement and moves the caret past the new
        /// character; e.g. "12" with the caret at 2 becomes "125" with the caret at 3.
        /// </summary>
        private bool OverFlow(char c)
        {
            this.entryText = (EditText)this.rootView.FindViewById(2131231700);
            // The caret and text are read first. On the first key the new string is built from an
            // empty text, and the preset stays shown if the result is rejected.
            int selectionStart = ((TextView)this.entryText).SelectionStart;
            string text = ((TextView)this.entryText).Text;
            if (this.clearOnFirstKey)
            {
                text = "";
                selectionStart = 0;
            }
            string str1 = this.InsertCharacter(c, text, selectionStart);
            if (str1.Contains("-") && str1.LastIndexOf('-') > 0)
            {
                ((View)this.enterButton).Enabled = false;
                return false;
            }
            if (!this.IsValidEntry(str1))
            {
                ((View)this.enterButton).Enabled = false;
                return false;
            }
            ((View)this.enterButton).Enabled = true;
            this.clearOnFirstKey = false;
            ((TextView)this.entryText).Text = str1;
            try
            {
                // A failed SetSelection is logged at debug level and the inserted text is kept.
                this.entryText.SetSelection(selectionStart + 1, selectionStart + 1);
            }
            catch (Exception ex)
            {
                this.diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Debug);
            }
            return true;
        }

        /// <summary>
        /// Azimuth and distance need the whole text to parse as an invariant-culture number, e.g.
        /// "0." passes and "." fails. Every other type is checked as DMS: marks are replaced, the
        /// text is split on spaces, a trailing empty part counts as "0", and each of one to three
        /// parts must parse, so "12°30'" passes as 12, 30, 0. A parse failure shows an error toast,
        /// but too many parts are refused without one.
        /// </summary>
        private bool IsValidEntry(string val)
        {
            switch (keypadType)
            {
                case TypesAndEnums.Keypadtype.Azimuth:
                case TypesAndEnums.Keypadtype.Distance:
                    try
                    {
                        double.Parse(val, NumberFormatInfo.InvariantInfo);
                    }
                    catch
                    {
                        this.toastManager.ShowToastShort(this.GetString(2131624204) + "\n" + this.GetString(2131624205), TypesAndEnums.ToastType.Error);
                        return false;
                    }
                    return true;
            }
            val = this.ConcatenateCurlyQuote(val);
            char[] chArray = new char[1] { ' ' };
            string[] strArray1 = val.Split(chArray);
            if (strArray1.Length != 0 && strArray1[strArray1.Length - 1] == "")
                strArray1[strArray1.Length - 1] = "0";
            if (strArray1.Length < 1 || strArray1.Length > 3)
                return false;
            foreach (string str in strArray1)
            {
                try
                {
                    double.Parse(str, NumberFormatInfo.InvariantInfo);
                }
                catch
                {
                    this.toastManager.ShowToastShort(this.GetString(2131624204) + "\n" + this.GetString(2131624205), TypesAndEnums.ToastType.Error);
                    return false;
                }
            }
            return true;
        }
    }
}
