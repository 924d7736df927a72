/*
 * Provides a modal text-entry dialog that returns the typed text, or a hint, to a caller-supplied
 * callback. The constructors write the title, initial text, hint and optional MessageBoxEventArgs
 * into shared static fields of keypad_textStatics, and OnCreateView and ButtonClick read them back
 * later. Because that state is static, constructing another instance overwrites it, and the
 * parameterless constructor reuses whatever an earlier instance left there. Two buttons are told
 * apart by integer tags: tag 1 reports Cancel with empty text, and tag 2 reports OK. In passback
 * mode the callback receives the original MessageBoxEventArgs with its Message replaced; otherwise
 * it receives a plain string.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class keypad_text: InSphereDialogFragment
    {
        private readonly IDiagnostics.IDiagnostics diagnostics;
        private readonly ISolvarix solvarixInterface;
        private View CurrentView;
        /// <summary>
        /// Receives a DialogResult plus either a string or the MessageBoxEventArgs passed in,
        /// depending on allowpassback.
        /// </summary>
        private Action<DialogResult, object> _returnCallback;
        /// <summary>
        /// Sets no keypad_textStatics values, so title, text and hint come from any previous
        /// instance, and the callback stays null.
        /// </summary>
        public keypad_text()
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            solvarixInterface = Model.Instance.ApplicationManager.iSolvarix;
            CurrentView = null;
        }
        public keypad_text(string name, string entrystring, Action<DialogResult, object> returnCallback)
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            keypad_textStatics._name = name;
            keypad_textStatics._entrystring = entrystring;          
            keypad_textStatics._hint = string.Empty;
            keypad_textStatics.passbackargs = null;
            keypad_textStatics.allowpassback = false;                      
            _returnCallback = returnCallback;
            solvarixInterface = Model.Instance.ApplicationManager.iSolvarix;
            CurrentView = null;
         }
        public keypad_text(string name, string hint, string entrystring, Action<DialogResult, object> returnCallback)
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            keypad_textStatics._name = name;
            keypad_textStatics._entrystring = entrystring;
            keypad_textStatics._hint = hint;
            keypad_textStatics.passbackargs = null;
            keypad_textStatics.allowpassback = false;
            _returnCallback = returnCallback;
            solvarixInterface = Model.Instance.ApplicationManager.iSolvarix;
            CurrentView = null;
        }
        /// <summary>
        /// Enables passback: Title becomes the dialog title, Message the initial text, and ee
        /// itself is handed back through ReturnCallback with Message overwritten.
        /// </summary>
        public keypad_text(MessageBoxEventArgs ee)
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _returnCallback = ee.ReturnCallback;
            keypad_textStatics._name = ee.Title;
            keypad_textStatics.passbackargs = ee;
            keypad_textStatics.allowpassback = true;
            keypad_textStatics._hint = string.Empty;            
            solvarixInterface = Model.Instance.ApplicationManager.iSolvarix;
            keypad_textStatics._entrystring = ee.Message;
            CurrentView = null;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {            
            View v = base.OnCreateView(inflater, container, savedInstanceState);
            CurrentView = inflater.Inflate(Resource.Layout.keypad_text, container, false);

            // Reads the static name written by the constructor, not instance state.
            Dialog.SetTitle(keypad_textStatics._name);

            // The dialog cannot be dismissed with back or an outside touch, so only the two
            // buttons close it.
            this.Cancelable = false;

            // Must run after Inflate because setCurrentValue looks up the entry field in
            // CurrentView.
            setCurrentValue(keypad_textStatics._entrystring);

            EditText editText = (EditText)CurrentView.FindViewById(Resource.Id.ete_entry);

            SolvarixButton OKButton = (SolvarixButton)this.CurrentView.FindViewById(Resource.Id.btn_pos);
            // ButtonClick switches on these tag values, so the tags must match its cases 1 and 2.
            OKButton.Tag = 1;
            OKButton.Click += ButtonClick;
            SolvarixButton Backspace = (SolvarixButton)this.CurrentView.FindViewById(Resource.Id.btn_neg);
            Backspace.Tag = 2;
            Backspace.Click += ButtonClick;

            
            // Only the hint-taking constructor sets a non-empty hint; the others reset it to
            // string.Empty, leaving the layout's own hint.
            if (!keypad_textStatics._hint.Equals(string.Empty))
            {
                editText.Hint = keypad_textStatics._hint;
            }

            editText.Click += delegate { keyPressed(null, null); };

            return CurrentView;
        }

        /// <summary>
        /// Button captions are applied here rather than in OnCreateView, and lookup failures are
        /// logged as Mild.
        /// </summary>
        public override void ReferenceStrings()
        {
            try
            {
                ((TextView)CurrentView.FindViewById<SolvarixButton>(Resource.Id.btn_neg)).Text = this.GetString(Resource.String.AP_OK);
                ((TextView)CurrentView.FindViewById<SolvarixButton>(Resource.Id.btn_pos)).Text = this.GetString(Resource.String.AP_Backspace);                
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "", IDiagnostics.Types.DiagnosticsLevel.Mild);
            }
        }

        /// <summary>
        /// Overwrites the entry field with the supplied text.
        /// </summary>
        private void setCurrentValue(string text)
        {
            EditText editText = (EditText)CurrentView.FindViewById(Resource.Id.ete_entry);
            var delbtn = (SolvarixButton)this.CurrentView.FindViewById(Resource.Id.btn_neg);

            editText.Text = text;

        }

        private void keyPressed(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Returns silently if the entry field cannot be found. The tag must be a boxed int or the
        /// cast throws.
        /// </summary>
        private void ButtonClick(object sender, EventArgs e)
        {
            EditText editText = (EditText)CurrentView.FindViewById(Resource.Id.ete_entry);

            if (editText == null)
            {
                return;
            }
            View b = (View)sender;                      
            string StringValue = editText.Text;
            string Hint = editText.Hint;

            int item = (int)b.Tag;
            switch (item)
            {
                // Tag 1 always reports Cancel with empty text, whatever was typed. In passback
                // mode Dismiss runs before the callback; otherwise it runs after.
                case (1):
                    if (keypad_textStatics.allowpassback)
                    {
                        Dismiss();
                        if (_returnCallback != null)
                        {
                            keypad_textStatics.passbackargs.Message = "";
                            _returnCallback(DialogResult.Cancel, keypad_textStatics.passbackargs);
                        }
                    }
                    else
                    {
                        if (_returnCallback != null)
                        {
                            StringValue = "";
                            _returnCallback(DialogResult.Cancel, StringValue);
                        }
                        Dismiss();
                    }                    
                    break;
                // Tag 2 has three outcomes. With empty text and no hint, the method returns and
                // the dialog stays open. With empty text and hint "Name", it reports OK with
                // "Name". With text "abc", it reports OK with "abc".
                case (2):
                    // A null hint is treated as empty, so the Equals calls below cannot throw.
                    if (Hint == null)
                    {
                        Hint = string.Empty;
                    }

                    if (StringValue == "" && Hint.Equals(string.Empty))
                    {
                        return;
                    }

                    if (StringValue == "" && !Hint.Equals(string.Empty))
                    {
                        if (keypad_textStatics.allowpassback)
                        {
                            Dismiss();
                            if (_returnCallback != null)
                            {
                                // The passback object is the same MessageBoxEventArgs given to the
                                // constructor, so the caller sees its Message mutated to the hint.
                                keypad_textStatics.passbackargs.Message = Hint;
                                _returnCallback(DialogResult.OK, keypad_textStatics.passbackargs);
                            }
                        }
                        else
                        {
                            if (_returnCallback != null)
                            {
                                _returnCallback(DialogResult.OK, Hint);
                            }
                            Dismiss();
                        }
                        
                    }
                    else
                    {
                        if (keypad_textStatics.allowpassback)
                        {
                            Dismiss();
                            if (_returnCallback != null)
                            {
                                // The typed text replaces Message on the shared passback args
                                // before the callback receives them.
                                keypad_textStatics.passbackargs.Message = StringValue;
                                _returnCallback(DialogResult.OK, keypad_textStatics.passbackargs);
                            }
                        }
                        else
                        {
                            if (_returnCallback != null)
                            {
                                _returnCallback(DialogResult.OK, StringValue);
                            }
                            Dismiss();
                        }
                    }                          
                    break;
            }
        }

        
    }
}
