using System;
using System.Collections.Generic;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Core.Interfaces;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Base.Interfaces;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Tools;
using PointF = Brimeto.Vce.Geometry.PointF;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Interfaces;
using Brimeto.GeodeticXWrapper;
using Brimeto.Solvarix.Core.Model.Nodes;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Base
{
    using TypesAndEnums = Brimeto.Solvarix.Core.Model.TypesAndEnums;
    /// <summary>
    /// The main Solvarix class representing the core solvarix calculation and mapping functionality.
    /// </summary>
    /// <seealso cref="Brimeto.Solvarix.Core.Model.Interfaces.ISolvarix" />
    public partial class Solvarix : ISolvarix
    {

        #region stuff

        /// <summary>
        /// Occurs when [do show calibration results dialog].
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="gpscalibindex">Index of the gpscalib.</param>
        /// <param name="isTransformation">if set to <c>true</c> [is transformation].</param>
        /// <param name="report">The report.</param>
        /// <param name="returnCallback">The return callback anonymous method.</param>
        public void SendShowCalibrationResultsDialog(List<mainlistitem> items, int gpscalibindex, bool isTransformation, string report, Action<DialogResult, object> returnCallback)
        {
            // With no subscriber on ShowDialogEvent nothing is shown and returnCallback is never invoked, so
            // callers must not depend on it running. The args object is built before that check
            // either way.
            var message = new MessageBoxEventArgs((int)MessageBoxDialogType.ShowCalibrationResultsDialog, string.Empty, string.Empty);
            if (ShowDialogEvent != null)
            {

                // The dialog gets its own copy of the list, so later Add or Remove calls on the
                // caller's list do not change what the dialog holds. The items themselves are
                // shared, and a null items list throws here before anything is raised.
                message.data = new List<mainlistitem>(items);
                {
                    message.ReturnCallback = returnCallback;
                    // The UI reads these dialog-specific values from generic slots: bool1 holds
                    // the transformation flag, intVal1 the calibration index and B0 the report
                    // text.
                    message.bool1 = isTransformation;
                    message.intVal1 = gpscalibindex;
                    message.B0 = report;
                    ShowDialogEvent(this, message);
                }
            }
        }


        /// <summary>
        /// Occurs when [do show calibration settings dialog].
        /// </summary>
        /// <param name="scale">The scale.</param>
        /// <param name="isfixed">The fixed.</param>
        /// <param name="calclevel">if set to <c>true</c> [calclevel].</param>
        /// <param name="returnCallback">The return callback.</param>
        public void SendShowCalibrationSettingsDialog(double scale, bool isfixed, bool calclevel, Action<DialogResult, object> returnCallback)
        {
            var message = new MessageBoxEventArgs((int)MessageBoxDialogType.GNSSCalibrationSettingsDialog, string.Empty, string.Empty);
            if (ShowDialogEvent != null)
            {

                // If ShowDialogEvent has no subscriber, the settings are never shown and returnCallback never
                // runs.
                message.ReturnCallback = returnCallback;

                // Scale, fixed flag and level flag travel together as one GNSSCalibrationSettings
                // object in data rather than in the generic slots.
                message.data = new GNSSCalibrationSettings(scale, isfixed, calclevel);
                ShowDialogEvent(this, message);
            }
        }

        public void SendStartIMUCalibrationsOverTMM()
        {
            // Raised with empty EventArgs, so handlers get no parameters and only learn that the
            // request happened.
            _startIMUCalibrationsOverTMMEvent?.Invoke(this, new EventArgs());
        }

        public void SendGNSSProgressEvent(string valuestring, bool valid, int ZeroToTen, bool withbuttons)
        {
            var args = new TypesAndEnums.MultiPurposeEventArgs(valid, withbuttons, ZeroToTen, valuestring);
            // If nobody subscribes to GNSSProgressEvent, the progress update is dropped without error.
            GNSSProgressEvent?.Invoke(this, args);

        }

        public void SendMessBoxSlaveCommand(string message, string title, string report, string subreport, string iconname, int percent, bool close)
        {
            // This call carries the close flag along with the other fields; it does not close
            // anything itself.
            MessageBoxSlaveEvent?.Invoke(this, new MessBoxSlaveEventArgs(message, title, report, subreport, iconname, percent, close));
        }
        public void ProgressDialogCommand(string message, string title, string report, string subreport, string iconname, int percent, bool close)
        {
            if (_progressDialogEvent != null)
            {
                var args = new MessBoxSlaveEventArgs(message, title, report, subreport, iconname, percent, close);
                // This differs from SendMessBoxSlaveCommand in the flags: the dialog shows a
                // percentage and not raw numbers, and it is raised on _progressDialogEvent instead of MessageBoxSlaveEvent.
                args.ShowPercent = true;
                args.ShowNumbers = false;
                _progressDialogEvent(this, args);
            }
        }
        public void SendStakeoutAcceptWanted(object sender, double H_error, bool H_ok, double V_error, bool V_ok, string Unitsuffix, bool UseVert, gpsnode Node, stakeoutoptype optype, bool averaged)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException.
            var acceptEvent = _stakeoutAcceptEvent;
            // The caller's sender is passed through unchanged, so handlers see the original
            // source, not this Solvarix.
            acceptEvent?.Invoke(sender, new StakeoutAcceptEventArgs(H_error, H_ok, V_error, V_ok, Unitsuffix, UseVert, Node, optype, averaged));
        }

        /// <summary>
        /// Sends the stakeout accept want line to engine.
        /// </summary>
        /// <param name="gnssNode">The gnss node.</param>
        /// <param name="horizontalOffset">The horizontal error.</param>
        /// <param name="horizontalOffsetLimit">The horizontal error acceptance threshold</param>
        /// <param name="hasChain">boolean indicating if stakeout line type is chainage stakeout</param>
        /// <param name="chainOffset">The chainage stakeout error.</param>
        /// <param name="chainOffsetLimit">The chainage error acceptance threshold.</param>
        /// <param name="hasVerticalOffset">boolean indicating if stakeout line type is vertical stakeout</param>
        /// <param name="verticalOffset">The vertical error.</param>
        /// <param name="verticalOffsetLimit">The vertical error acceptance threshold.</param>
        /// <param name="averaged">if set to <c>true</c> [averaged].</param>
        /// <param name="acceptAction">The accept action.</param>
        public void SendStakeoutLineAcceptWanted(gpsnode gnssNode, double horizontalOffset, double horizontalOffsetLimit, bool hasChain, double chainOffset, double chainOffsetLimit,
                                                  bool hasVerticalOffset, double verticalOffset, double verticalOffsetLimit, bool averaged, Action<gpsnode, bool> acceptAction)
        {
            // The same local copy guards against a subscriber being removed between check and
            // invoke. Acceptance is reported back only through acceptAction; with no subscriber it
            // is never called.
            var acceptEvent = _stakeoutLineAcceptEvent;
            acceptEvent?.Invoke(
                    this,
                    new StakeoutLineAcceptEventArgs
                    {
                        GnssNode = gnssNode,
                        HorizontalOffset = horizontalOffset,
                        HorizontalOffsetLimit = horizontalOffsetLimit,
                        HasChain = hasChain,
                        ChainOffset = chainOffset,
                        ChainOffsetLimit = chainOffsetLimit,
                        HasVerticalOffset = hasVerticalOffset,
                        VerticalOffset = verticalOffset,
                        VerticalOffsetLimit = verticalOffsetLimit,
                        Averaged = averaged,
                        AcceptAction = acceptAction
                    });
        }
        public void SendShowNotSupportedMessage()
        {
            ShowNotSupportedMessageEvent?.Invoke(this, new EventArgs());
        }
        public void ChoiceAlert(object sender, string title, string message, List<string> buttontexts, ChoiceAlertID FunctionID, object data)
        {
            // Fire-and-forget: the reply is not routed through a callback here, and handlers
            // receive this Solvarix as sender instead of the sender argument.
            ChoiceAlertEvent?.Invoke(this, new MessageBoxEventArgs(title, message, buttontexts, FunctionID, data));
        }

        public void ChoiceDialog(string title, string message, List<string> buttontexts, ChoiceAlertID FunctionID, object data, Action<int, ChoiceAlertID, object> handler)
        {
            // This overload goes to ChoiceDialogWithHandlerEvent and carries a handler that receives the chosen index, the
            // FunctionID and data. The overload without a handler goes to ChoiceDialogEvent, so the two are
            // handled by different subscribers.
            if (ChoiceDialogWithHandlerEvent != null)
            {
                var args = new MessageBoxEventArgs(title, message, buttontexts, FunctionID, data);
                args.Handler = handler;
                ChoiceDialogWithHandlerEvent(this, args);
            }
        }

        public void ChoiceDialog(string title, string message, List<string> buttontexts, ChoiceAlertID FunctionID, object data)
        {
            ChoiceDialogEvent?.Invoke(this, new MessageBoxEventArgs(title, message, buttontexts, FunctionID, data));
        }

        public void SpinnerDialog(string title, string subtitle, List<string> spinnerContent, ChoiceAlertID FunctionID, object data)
        {
            // The spinner entries use the same list slot as button texts, and subtitle takes the
            // place of message.
            SpinnerDialogEvent?.Invoke(this, new MessageBoxEventArgs(title, subtitle, spinnerContent, FunctionID, data));
        }
        #endregion

        #region Message_Box
        /// <summary>
        /// These are public settable flags. Nothing in this part reads or writes them.
        /// </summary>
        public bool LeaveDialog { get; set; }
        public int ChoiceItemSelected { get; set; }
        public bool OKButton { get; set; }

        /// <summary>
        /// Send a Simple ok cancel messagebox to device screen
        /// </summary>
        /// <param name="message"></param>
        public void Messx_Simple(string message, string title)
        {
            if (MessageBoxEvent != null)
            {
                // Dialog type 1 with title and message; with no subscriber on MessageBoxEvent the message is
                // silently dropped.
                MessageBoxEvent(this, new MessageBoxEventArgs(1, title, message));
            }
        }

        public void RequestMessageBox(string title, string message)
        {
            Messx_Simple(message, title);
        }

        /// <summary>
        /// A message box whose answer handler gets data back.
        /// </summary>
        public void RequestMessageBox(string title, string message, object data)
        {
            if (MessageBoxEvent != null)
            {
                MessageBoxEvent(this, new MessageBoxEventArgs(title, message, data));
            }
        }

        public void messx_SimpleWarning(string message, string title)
        {
            if (MessageBoxEvent != null)
            {
                // This raises exactly the same args as Messx_Simple, so the UI cannot tell a
                // warning apart from a simple message.
                MessageBoxEvent(this, new MessageBoxEventArgs(1, title, message));
            }

        }

        public void KeypadDistance(string title, string entrytext, DistUnitType distanceunit, bool allownegative, bool allowsecondinstrument, bool allowunitconvertion, Action<DialogResult, object> returnCallback)
        {
            var Event = ShowDialogEvent;
            if (Event != null)
            {
                var message = new MessageBoxEventArgs((int)MessageBoxDialogType.Distance, title, entrytext);
                // The slot meaning is specific to the Distance dialog: bool1 allows negative
                // values, bool2 a second instrument, bool3 unit conversion, and intVal1 carries
                // the DistUnitType as an int.
                message.bool1 = allownegative;
                message.intVal1 = (int)distanceunit;
                message.bool3 = allowunitconvertion;
                message.bool2 = allowsecondinstrument;
                message.ReturnCallback = returnCallback;
                ShowDialogEvent(this, message);


            }
        }



        public void KeypadDistanceDismissfirst(string title, string entrytext, DistUnitType distanceunit, bool allownegative, bool allowsecondinstrument, bool allowunitconvertion, Action<DialogResult, object> returnCallback)
        {
            var Event = ShowDialogEvent;
            if (Event != null)
            {
                var message = new MessageBoxEventArgs((int)MessageBoxDialogType.Distance2, title, entrytext);
                message.bool1 = allownegative;
                message.bool3 = allowunitconvertion;
                message.bool2 = allowsecondinstrument;
                // Only one callback form is set, so the UI has no doubt about which one to invoke
                // for Distance2.
                message.ReturnCallbackPlus = null;
                message.intVal1 = (int)distanceunit;
                message.ReturnCallback = returnCallback;
                message.B0 = "";
                ShowDialogEvent(this, message);
            }
        }

        public void KeypadDistanceDismissfirstPlus(string title, string entrytext, DistUnitType distanceunit, bool allownegative, bool allowsecondinstrument, bool allowunitconvertion, string GISname, Action<DialogResult, object, string> returnCallbackP)
        {
            var Event = ShowDialogEvent;
            if (Event != null)
            {
                // Distance3 reports back through the three-argument callback. B0 carries the GIS
                // name.
                var message = new MessageBoxEventArgs((int)MessageBoxDialogType.Distance3, title, entrytext);
                message.bool1 = allownegative;
                message.bool3 = allowunitconvertion;
                message.bool2 = allowsecondinstrument;
                message.B0 = GISname;
                // ReturnCallback is cleared so that only returnCallbackP is used for the reply.
                message.ReturnCallback = null;
                message.ReturnCallbackPlus = returnCallbackP;
                message.intVal1 = (int)distanceunit;
                ShowDialogEvent(this, message);

            }
        }

        public void KeypadAngle(string title, string entrytext, angleunittype angtype, bool allownegative, Action<DialogResult, object> returnCallback)
        {
            var Event = ShowDialogEvent;
            if (Event != null)
            {
                var message = new MessageBoxEventArgs((int)MessageBoxDialogType.Angle, title, entrytext);
                message.bool1 = allownegative;
                // The angle unit travels as an int in intVal1; the UI must cast it back to
                // angleunittype.
                message.intVal1 = (int)angtype;
                message.ReturnCallback = returnCallback;
                ShowDialogEvent(this, message);
            }
        }

        public void AskForText(MessageBoxEventArgs messageBoxEvent)
        {
            if (ShowDialogEvent != null)
            {
                // The caller's args are raised unchanged, so the caller must have set the dialog
                // type and the callback itself.
                ShowDialogEvent(this, messageBoxEvent);
            }


        }

        public void KeypadText(string title, string entrytext, Action<DialogResult, object> returnCallback)
        {
            var Event = ShowDialogEvent;
            if (Event != null)
            {
                var message = new MessageBoxEventArgs((int)MessageBoxDialogType.Text, title, entrytext);
                message.ReturnCallback = returnCallback;
                ShowDialogEvent(this, message);

            }
        }

        public void KeypadTextHint(string title, string hint, string message, Action<DialogResult, object> returnCallback)
        {
            var Event = ShowDialogEvent;
            if (Event != null)
            {
                // This uses the four-argument constructor, with hint and message as separate
                // fields, unlike KeypadText which has a single entry text.
                var msg = new MessageBoxEventArgs((int)MessageBoxDialogType.TextWithHint, title, hint, message);
                msg.ReturnCallback = returnCallback;
                ShowDialogEvent(this, msg);

            }
        }
        #endregion
    }
}
