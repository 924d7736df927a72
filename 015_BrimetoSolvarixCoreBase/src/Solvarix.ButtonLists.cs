using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Base.Workflows;

namespace Brimeto.Solvarix.Core.Base
{
    /// <summary>
    /// Solvarix interface
    ///     link all the core modules together
    /// </summary>
    public partial class Solvarix : ISolvarix
    {
        public void KeypadLatLon(string title, string entrytext, Keypadtype keyPadtype, Action<DialogResult, object> returnCallback)
        {
            var lEvent = new MessageBoxEventArgs((int)Brimeto.Solvarix.Storage.Core.Interfaces.MessageBoxDialogType.LatLonvalue, title, entrytext);
            lEvent.ReturnCallback = returnCallback;
            // The keypad type travels as its integer value in intVal1. The receiver has to cast it
            // back to Keypadtype.
            lEvent.intVal1 = (int)keyPadtype;
            // With no handler on ShowDialogEvent, no dialog is raised and returnCallback is never invoked. The
            // caller must not wait on it.
            ShowDialogEvent?.Invoke(this, lEvent);
        }


        public void MeasurementMode(string title, Action<DialogResult, object> returnCallback)
        {
            // This dialog has no entry text, so an empty string is passed rather than null.
            var lEvent = new MessageBoxEventArgs((int)Brimeto.Solvarix.Storage.Core.Interfaces.MessageBoxDialogType.MeasurementMode, title, string.Empty);
            lEvent.ReturnCallback = returnCallback;
            // As with KeypadLatLon, returnCallback only runs if a handler on ShowDialogEvent raises the dialog.
            ShowDialogEvent?.Invoke(this, lEvent);
        }

        public string GetTranText(string lookup)
        {
            // The result depends entirely on _translationManager. This overload gives no fallback of its own for
            // an unknown id.
            return _translationManager.GetTranslationFromId(lookup);
        }
        public string GetTranText(string lookup, string fallback)
        {
            // The fallback is handed to _translationManager for use when lookup has no translation.
            return _translationManager.GetTranslationFromId(lookup, fallback);
        }

        /// <summary>
        /// Helper action, for prepare_MB_List
        /// handles the alternate construction behaviours
        /// </summary>
        /// <param name="fm">a M_BarFunc to add to this array</param>
        /// <param name="ml">the new collection</param>
        private void addlast(M_buttonbarfunc fm, ref List<M_buttonbarfunc> ml)
        {
            // The value of _buttonPresentation decides how a none entry is handled. Packed drops it, so the
            // remaining functions close up. Withblanks keeps none in its slot. Withgaps swaps it
            // for blank, so the slot still counts toward centring but shows as an ordinary blank.
            // Any other value of _buttonPresentation adds nothing at all, not even a real function.
            switch (_buttonPresentation)
            {
                case MBmodal_presentation.packed:
                    if (fm != M_buttonbarfunc.none) ml.Add(fm);
                    break;
                case MBmodal_presentation.withblanks:
                    ml.Add(fm);
                    break;
                case MBmodal_presentation.withgaps:
                    if (fm == M_buttonbarfunc.none) ml.Add(M_buttonbarfunc.blank);
                    else ml.Add(fm);
                    break;
            }
        }

        /// <summary>
        ///  Helper action, for prepare_MB_List
        ///  pads the collection with blank entries
        /// </summary>
        /// <param name="padamt"></param>
        /// <param name="ml"></param>
        private void addpadding(int padamt, ref List<M_buttonbarfunc> ml)
        {
            // A zero or negative padamt adds no entries.
            for (int iz = 0; iz < padamt; iz++)
            {
                ml.Add(M_buttonbarfunc.blank);
            }
        }

        /// <summary>
        /// Converts up to eight M_buttonbarfunc parameters into a List
        /// for MB_ModeOptions
        /// 
        /// Functions are automatically centered on the MB_Visible,
        /// and the list is padded with blank = M_buttonbarfunc(0).
        /// 
        /// How empty functions, ie none = M_buttonbarfunc(1000), are added
        /// depends on the MBmodal_presentation enum.
        /// 
        /// </summary>
        /// <param name="b0"></param>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <returns>a list appropriate for use with ApplicationManager.MB_ModeOptions</returns>
        public List<M_buttonbarfunc> prepare_MB_List(M_buttonbarfunc b0, M_buttonbarfunc b1, M_buttonbarfunc b2)
        {
            // This first list is replaced at line 106 before any use.
            var result = new List<M_buttonbarfunc>();
            var interim = new List<M_buttonbarfunc>();
            // Order is kept: b0 ends up leftmost on the bar, and the later arguments follow it in
            // order.
            addlast(b0, ref interim);
            addlast(b1, ref interim);
            addlast(b2, ref interim);
            result = new List<M_buttonbarfunc>();
            // Leading pad is half the spare slots, rounded up. With MB_Visible 8 and three entries
            // in interim: (8 - 3 + 1) / 2 = 3 blanks before and 2 after. If interim is longer than
            // MB_Visible the count is negative, the loop adds nothing, and the list comes back
            // longer than MB_Visible.
            addpadding((Model.Model.Instance.ApplicationManager.MB_Visible - interim.Count + 1) / 2, ref result);
            foreach (var f1 in interim)
            {
                result.Add(f1);
            }
            // Trailing pad fills the rest up to MB_Visible. Result.Count here already includes the
            // leading blanks, so the entries stay centred.
            addpadding(Model.Model.Instance.ApplicationManager.MB_Visible - result.Count, ref result);
            return result;
        }
        /// <summary>
        /// 
        /// see prepare_MB_List
        /// 
        /// </summary>
        /// <param name="b0"></param>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <param name="b3"></param>
        /// <returns>a list appropriate for use with ApplicationManager.MB_ModeOptions</returns>
        public List<M_buttonbarfunc> prepare_MB_List(M_buttonbarfunc b0, M_buttonbarfunc b1, M_buttonbarfunc b2,
            M_buttonbarfunc b3)
        {
            var result = new List<M_buttonbarfunc>();
            var interim = new List<M_buttonbarfunc>();
            addlast(b0, ref interim);
            addlast(b1, ref interim);
            addlast(b2, ref interim);
            addlast(b3, ref interim);
            result = new List<M_buttonbarfunc>();
            addpadding((Model.Model.Instance.ApplicationManager.MB_Visible - interim.Count + 1) / 2, ref result);
            foreach (var f1 in interim)
            {
                result.Add(f1);
            }
            addpadding(Model.Model.Instance.ApplicationManager.MB_Visible - result.Count, ref result);
            return result;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="b0"></param>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <param name="b3"></param>
        /// <param name="b4"></param>
        /// <param name="b5"></param>
        /// <returns>a list appropriate for use with ApplicationManager.MB_ModeOptions</returns>
        public List<M_buttonbarfunc> prepare_MB_List(M_buttonbarfunc b0, M_buttonbarfunc b1, M_buttonbarfunc b2,
            M_buttonbarfunc b3, M_buttonbarfunc b4, M_buttonbarfunc b5)
        {
            var result = new List<M_buttonbarfunc>();
            var interim = new List<M_buttonbarfunc>();
            addlast(b0, ref interim);
            addlast(b1, ref interim);
            addlast(b2, ref interim);
            addlast(b3, ref interim);
            addlast(b4, ref interim);
            addlast(b5, ref interim);
            result = new List<M_buttonbarfunc>();
            addpadding((Model.Model.Instance.ApplicationManager.MB_Visible - interim.Count + 1) / 2, ref result);
            foreach (var f1 in interim)
            {
                result.Add(f1);
            }
            addpadding(Model.Model.Instance.ApplicationManager.MB_Visible - result.Count, ref result);
            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="b0"></param>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <param name="b3"></param>
        /// <param name="b4"></param>
        /// <param name="b5"></param>
        /// <param name="b6"></param>
        /// <param name="b7"></param>
        /// <returns>a list appropriate for use with ApplicationManager.MB_ModeOptions</returns>
        public List<M_buttonbarfunc> prepare_MB_List(M_buttonbarfunc b0, M_buttonbarfunc b1, M_buttonbarfunc b2,
            M_buttonbarfunc b3, M_buttonbarfunc b4, M_buttonbarfunc b5, M_buttonbarfunc b6, M_buttonbarfunc b7)
        {
            var result = new List<M_buttonbarfunc>();
            var interim = new List<M_buttonbarfunc>();
            addlast(b0, ref interim);
            addlast(b1, ref interim);
            addlast(b2, ref interim);
            addlast(b3, ref interim);
            addlast(b4, ref interim);
            addlast(b5, ref interim);
            addlast(b6, ref interim);
            addlast(b7, ref interim);
            result = new List<M_buttonbarfunc>();
            addpadding((Model.Model.Instance.ApplicationManager.MB_Visible - interim.Count + 1) / 2, ref result);
            foreach (var f1 in interim)
            {
                result.Add(f1);
            }
            addpadding(Model.Model.Instance.ApplicationManager.MB_Visible - result.Count, ref result);
            return result;
        }

        /// <summary>
        /// send a long or a short version of a mainbutton press
        /// </summary>
        /// <param name="bfunc">the function triggered</param>
        public void BroadcastMainButtonEvent(M_buttonbarfunc bfunc)
        {
            // With no subscriber the press is dropped silently. No event args are built.
            if (MainButtonBroadcastHandler != null)
            {
                MainButtonEventArgs lEvent = new MainButtonEventArgs(bfunc);
                MainButtonBroadcastHandler(this, lEvent);
            }
        }

        public void BroadcastMainLongButtonEvent(M_buttonbarfunc bfunc)
        {
            if (MainButtonBroadcastHandler != null)
            {
                // The true flag marks this as the long-press form. Otherwise it is the same event
                // as BroadcastMainButtonEvent.
                MainButtonEventArgs lEvent = new MainButtonEventArgs(bfunc, true);
                MainButtonBroadcastHandler(this, lEvent);
            }
        }

        public void SendMainModalEnableEvent(List<M_buttonbarfunc> blist, bool Enable)
        {
            if (MainModalEnableEvent != null)
            {
                foreach (var function in blist)
                {
                    // The AssetEvent flag in _tssOkEnabled only follows Enable when a listener is attached to
                    // MainModalEnableEvent. With no subscriber the flag keeps its old value. If AssetEvent appears
                    // more than once, the outcome is the same.
                    if (function == M_buttonbarfunc.AssetEvent) _tssOkEnabled = Enable;
                }
                // Listeners get the same list instance, not a copy.
                MainModalEnableEvent(this, new MainModalEnableArgs(blist, Enable));
            }
        }

        public void SendMainModalEnableEvent(List<M_buttonbarfunc> blist, bool Enable, bool ClearFirst)
        {
            // This overload passes ClearFirst to the listener and leaves _tssOkEnabled unchanged, even when
            // blist holds AssetEvent.
            if (MainModalEnableEvent != null) MainModalEnableEvent(this, new MainModalEnableArgs(blist, Enable, ClearFirst));
        }

        public void SendMainModalEnsureEvent(M_buttonbarfunc NewFunc, List<M_buttonbarfunc> CouldBe)
        {
            List<M_buttonbarfunc> ml;

            if (MainModalEnsureEvent != null)
            {
                // NewFunc always comes first, followed by the CouldBe candidates in their given
                // order. CouldBe must not be null once MainModalEnsureEvent has a listener.
                ml = new List<M_buttonbarfunc>(1 + CouldBe.Count);
                ml.Add(NewFunc);
                foreach (var f in CouldBe)
                {
                    ml.Add(f);
                }

                // Nothing is sent when CouldBe is empty, because there is no alternative to ensure
                // against.
                if (ml.Count > 1) MainModalEnsureEvent(this, new MainModalEnableArgs(ml, true)); ;
            }
        }

        public void SendMainModalEvent(MainModalEventArgs args)
        {
            // Args are forwarded unchanged. With no listener on MainModalStateEvent, the event is dropped.
            if (MainModalStateEvent != null) MainModalStateEvent(this, args);
        }

        public void SendMainModalEvent(string mess, List<M_buttonbarfunc> blist, M_buttonbarfunc latchthisone, bool updatetopstrip, MainButtonMode restoreTo)
        {
            if (MainModalStateEvent != null)
            {
                // Only built when a listener exists. Without one, mess, blist and the latch
                // request are discarded.
                MainModalEventArgs args = new MainModalEventArgs(mess, blist, latchthisone, updatetopstrip, restoreTo);
                MainModalStateEvent(this, args);
            }

        }
        public void SendMainModalEvent(string mess, List<M_buttonbarfunc> blist, M_buttonbarfunc latchthisone,
                                        bool updatetopstrip, MainButtonMode restoreTo,
                                        MainButtonCollectSubMode smode)
        {
            if (MainModalStateEvent != null)
            {
                // Same as the five-argument overload, with the collect sub-mode added for the
                // listener.
                MainModalEventArgs args = new MainModalEventArgs(mess, blist, latchthisone,
                    updatetopstrip, restoreTo, smode);
                MainModalStateEvent(this, args);
            }

        }
    }
}
