/*
 * Base for modal tool workflows on the main button bar. The constructor records the host
 * interface, its store and the main button mode active at that moment, then subscribes to the
 * host's main-button broadcasts. Each broadcast first runs a premature-search cleanup hook and
 * then the subclass broadcast hook. Subclasses override the empty virtual hooks to build, show,
 * hide and tear down their own interface. CloseModal is the teardown path: it clears snap and
 * search state and asks CanClose, then detaches from the host, restores the saved mode if asked
 * and runs each cleanup hook. It finishes by redrawing and invoking a one-shot callback set
 * through HandleBack.
 */
using System;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Vce.Geometry;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public abstract class MBmodal_Parent : IMBmodal
    {
        /// <summary>
        /// Resolved from the dependency manager at construction and used only to fetch the
        /// application name as the caption of error messages.
        /// </summary>
        private readonly ITranslationManager _translationManager;

        #region Fields

        private readonly ISolvarix _solvarix;

        private readonly IStore _store;

        /// <summary>
        /// Button mode captured at construction from MyEntryMode and sent back to the host when
        /// CloseModal restores the main buttons.
        /// </summary>
        private MainButtonMode _entryMode;

        private toolboxcategory _category;

        private toolboxtypes _toolboxType;

        /// <summary>
        /// Callback stored by HandleBack(Action) and run at the end of CloseModal; null means there
        /// is nothing to run.
        /// </summary>
        private System.Action _onFinish;

        #endregion

        #region Properties

        protected ISolvarix Intface
        {
            get { return _solvarix; }
        }

        protected IStore Store
        {
            get { return _store; }
        }

        protected MainButtonMode EntryMode
        {
            get { return _entryMode; }
            set { _entryMode = value; }
        }

        #endregion

        #region Construction

        protected MBmodal_Parent(ISolvarix iface)
        {
            _translationManager = DependencyInjection.DependencyManager.Get<ITranslationManager>();

            // Sets unknown type and category as defaults; a subclass constructor runs after this
            // one and can call SetMyFunction again with its real values.
            SetMyFunction(toolboxtypes.tb_unknown, toolboxcategory.tb_cat_unknown);

            _store = iface.Store;

            // Snapshot of the application's current main button mode, so a later change to that
            // mode does not alter what CloseModal restores.
            EntryMode = MyEntryMode;

            _solvarix = iface;

            // Removed again in CloseModal; until then every main-button broadcast from the host
            // reaches this instance.
            Intface.MainButtonBroadcastHandler += intface_MainButtonBroadcastHandler;
        }

        protected void SetMyFunction(toolboxtypes typ, toolboxcategory cat)
        {
            Category = cat;
            Toolboxtype = typ;
        }
        #endregion

        #region Message Broadcast processors

        /// <summary>
        /// CleanPrematureSearchExit runs before every broadcast reaches the subclass handler, so
        /// pending search state is cleared first.
        /// </summary>
        protected void intface_MainButtonBroadcastHandler(object sender, MainButtonEventArgs fe)
        {
            CleanPrematureSearchExit();

            BroadcastHandler(sender, fe);
        }

        public void RightClick(object sender, EventArgs e)
        {
            RightClickHandler(sender);
        }

        #endregion

        #region IMBmodal implimentation

        public toolboxcategory Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public toolboxtypes Toolboxtype
        {
            get { return _toolboxType; }
            set { _toolboxType = value; }
        }

        /// <summary>
        /// Null means this modal supplies no navigation offset; subclasses that navigate override
        /// it.
        /// </summary>
        public virtual double? CurrentNavigationOffset
        {
            get { return null; }
        }

        public virtual double? CurrentNavigationDistance
        {
            get { return null; }
        }

        public void Hide()
        {
            HideInterface();
        }

        public void Show()
        {
            ShowInterface();
        }

        public void Close(bool restoreMain)
        {
            CloseModal(restoreMain, true);
        }

        /// <summary>
        /// forceRedrawAll takes precedence over redrawMap: for example (restoreMain, false, true)
        /// skips the snap clear but still ends with a full RedrawMapMode.All redraw, while
        /// (restoreMain, true, false) gives a Normal redraw.
        /// </summary>
        protected void CloseModal(bool restoreMain, bool redrawMap = true, bool forceRedrawAll = false)
        {
            if (redrawMap)
            {
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.SnapPointClear,
                    new RequestSnapEventArgs(messageid.Unknown, snapPointMode.ClearCorrectNode));

                // The latest node index is reset to -1 only when no node move is in progress, so
                // an active move keeps its node.
                if (!Intface.EditFunctionWorker.MoveNodeActive)
                {
                    Intface.LatestNodeIndex = -1;
                }
            }

            Intface.SendGeneralSignal(this, GeneralSignal.NodeSearchModeOff);
            Intface.EscodeWorker.CodingActive = true;

            // The search-off signal and coding flag above are already set at this point; when
            // CanClose returns false nothing below runs, so the modal stays registered and
            // subscribed.
            if (CanClose() == false) return;
            // ClearFocus runs here and again after CancelProcesses, so overrides must tolerate
            // being called twice.
            ClearFocus();
            ClearDisables();

            // Let go of the handlers
            try
            {
                // Unregisters this modal as the host's active modal.
                Intface.MBmodal = null;
            }
            catch (Exception ex)
            {
                Intface.Messx_Simple(ex.Message, _translationManager.GetTranslationFromId("ApplicationName"));
            }

            // When the main buttons are restored, the bar is sent back to the entry mode saved at
            // construction (no buttons, that mode to restore).
            if (restoreMain)
            {
                try
                {
                    Intface.SendMainModalEvent("",
                        null,
                        M_buttonbarfunc.Descriptions,
                        false,
                        EntryMode);
                }
                catch (Exception ex)
                {
                    Intface.Messx_Simple(ex.Message, _translationManager.GetTranslationFromId("ApplicationName"));
                }
            }

            // Stop talking
            try
            {
                Intface.MainButtonBroadcastHandler -= intface_MainButtonBroadcastHandler;
            }
            catch (Exception ex)
            {
                Intface.Messx_Simple(ex.Message, _translationManager.GetTranslationFromId("ApplicationName"));
            }

            try
            {
                ClearHandlers();
            }
            catch (Exception ex)
            {
                Intface.Messx_Simple(ex.Message, _translationManager.GetTranslationFromId("ApplicationName"));
            }

            // Clear the screen of other buttons
            try
            {
                ClearInterface();
            }
            catch (Exception ex)
            {
                Intface.Messx_Simple(ex.Message, _translationManager.GetTranslationFromId("ApplicationName"));
            }

            //Get rid of work we are doing

            try
            {
                CancelProcesses();
            }
            catch (Exception ex)
            {
                Intface.Messx_Simple(ex.Message, _translationManager.GetTranslationFromId("ApplicationName"));
            }

            // Lose the focus stuff
            try
            {
                ClearFocus();
            }
            catch (Exception ex)
            {
                Intface.Messx_Simple(ex.Message, _translationManager.GetTranslationFromId("ApplicationName"));
            }

            // Lose talkers etc
            try
            {
                CleanupResources();
            }
            catch (Exception ex)
            {
                Intface.Messx_Simple(ex.Message, _translationManager.GetTranslationFromId("ApplicationName"));
            }

            // Redraw happens after all cleanup hooks so the map reflects the cleared state.
            if (forceRedrawAll)
            {
                Intface.RedrawMap(RedrawMapMode.All);
            }
            else if (redrawMap)
            {
                Intface.RedrawMap(RedrawMapMode.Normal);
            }

            ReEnableAutoSAve();
            RecorderUpdate();

            // SendEnded runs before the finish callback, so subclasses report their end before the
            // caller continues.
            SendEnded();

            // Copied to a local before the null test; the field is cleared only after the callback
            // returns.
            var temp = _onFinish;
            if (temp == null) return;
            temp();

            _onFinish = null;
        }

        public virtual void RedrawFocusGraphics()
        {
        }

        /// <summary>
        /// Stores the callback, then defers to the overridable HandleBack; the callback runs only
        /// when CloseModal later reaches its end.
        /// </summary>
        public bool HandleBack(System.Action finishedAction)
        {
            _onFinish = finishedAction;
            return HandleBack();
        }

        /// <summary>
        /// Base returns true; subclasses override to decide how a back request is handled.
        /// </summary>
        public virtual bool HandleBack()
        {
            return true;
        }

        public virtual void ReCreateButtons()
        { }

        public virtual void VerifyAndLogPoint(gpsnode gnssNode, bool averaged)
        {
        }
        #endregion

        #region Virtual Member Functions

        /// <summary>
        /// Read live from the model singleton each time; the constructor copies its value into
        /// EntryMode.
        /// </summary>
        protected MainButtonMode MyEntryMode
        {
            get { return Model.Model.Instance.ApplicationManager.mainButtonMode; }
        }

        protected virtual void BroadcastHandler(object sender, MainButtonEventArgs fe)
        {
        }

        protected virtual void RightClickHandler(object sender)
        {
        }

        protected virtual bool CanClose()
        {
            return true;
        }

        protected virtual void ClearDisables()
        {
        }

        protected virtual void HideInterface()
        {
        }

        protected virtual void ShowInterface()
        {
        }

        protected virtual void ClearInterface()
        {
        }

        protected virtual void ClearHandlers()
        {
        }

        protected virtual void ClearFocus()
        {
        }

        /// <summary>
        /// Only abstract member; each concrete modal must supply its own recalculation.
        /// </summary>
        public abstract bool Recalculate();

        protected virtual void CancelProcesses()
        {
        }

        protected virtual void CleanupResources()
        {
        }

        protected virtual void SendEnded()
        {
        }

        protected virtual void ReEnableAutoSAve()
        {
        }

        protected virtual void RecorderUpdate()
        {
        }

        public virtual string Name
        {
            get { return "Modal"; }
        }

        public virtual void CleanPrematureSearchExit()
        { }
        #endregion

        public virtual void PrepareForExternalForcedClose()
        {

        }
        /// <summary>
        /// Enabling with timeout 500 fires at once (due time 0) and then every 500 ms; disabling
        /// passes -1 for both values, which stops the timer without disposing it. A null timer is
        /// ignored.
        /// </summary>
        protected static void TimerEnable(ref System.Threading.Timer timer, bool enable, long timeout)
        {
            if (timer == null) return;
            if (enable)
            {
                timer.Change(0, timeout);
            }
            else
            {
                timer.Change(-1, -1);
            }
        }
    }
}
