using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : Model.Interfaces.ISolvarix
    {
        public void SendGeneralSignalPlus(object sender, GeneralSignalPlus signal, object data)
        {
            // The null-conditional invoke reads the delegate once, so a handler that unsubscribes
            // in between cannot cause a null call.
            _generalSignalPlusEvent?.Invoke(sender, new GeneralSignalPlusEventArgs(signal, data));
        }

        /// <summary>
        /// Same as the overload above, but also passes the extra flag to the event args.
        /// </summary>
        public void SendGeneralSignalPlus(object sender, GeneralSignalPlus signal, object data, bool flag)
        {
            _generalSignalPlusEvent?.Invoke(sender, new GeneralSignalPlusEventArgs(signal, data, flag));
        }

        public void SendSolvarixLicensingMessage(object sender, SolvarixLicensingSignal signal, object data)
        {
            // The event is read twice here, once for the check and once for the call.
            if (SolvarixLicensingMessage != null)
                SolvarixLicensingMessage(sender, new SolvarixLicensingEventArgs(signal, data));
        }

        /// <summary>
        /// Sends the GFX selection made.
        /// </summary>
        /// <param name="functid">The functid.</param>
        /// <param name="gfxID">The gfx identifier.</param>
        public void SendGFXselectionMade(object sender, GFXselfunc functid, int gfxID)
        {
            if (GFXselectionMade != null)
                GFXselectionMade(sender, new GFXselEventArgs(functid, gfxID));
        }

        /// <summary>
        /// Sends GIS database manager request to Add New/close Existing GIS Table by Name.
        /// Called from:
        /// 1) Common - When processing a input pipe request 'tblset', which is generated the on-screen GIS TableSet dialog.
        /// 2) SDialogs - When launching the Manage GIS Tables dialog.
        /// </summary>
        /// <param name="index">If 0 or positive, specifies the index of the table to work on.</param>
        /// <param name="tablename">If not blank, gives the name of an existing or non-existing table to work on.</param>
        /// <param name="drow">If not 0, specifies the corresponding table row in the project database table (esri database) to reopen.</param>
        /// <remarks>See TBL_IndexAdd() in Gis.cs.</remarks>
        public void SendGISaddExistingRequest(int index, string tablename, object drow)
        {
            // The args are built before the subscriber check, so the three values are packed even
            // when nobody listens.
            MultiPurposeEventArgs ev = new MultiPurposeEventArgs(index, tablename, drow);
            if (SendGISaddExistingRequestEvent != null) SendGISaddExistingRequestEvent(this, ev);
        }

        /// <summary>
        /// Sends GIS database manager request to Add New Table by Name.
        /// Called from:
        /// 1) Common - When processing a input pipe request 'tbladd', which is not used by the GUI.
        /// 2) SDialogs - When processing new table input from the on-screen GIS Table Manager dialog.
        /// </summary>
        /// <param name="index">This is the recommended index where the new table will be inserted.</param>
        /// <param name="tablename">If not blank, gives the desired name of the new table.</param>
        /// <remarks>See TBL_IndexAdd() in Gis.cs.</remarks>
        public void SendGISaddRequest(int index, string tablename)
        {
            // The leading true selects the add-new form of MultiPurposeEventArgs, unlike the
            // add-existing request above.
            MultiPurposeEventArgs ev = new MultiPurposeEventArgs(true, index, tablename);
            if (SendGISaddRequestEvent != null) SendGISaddRequestEvent(this, ev);
        }

        /// <summary>
        /// Sends GIS database manager request to select a layer's visible attribute fields.
        /// Called from SDialogs when launching the Specify GIS Attributes dialog.
        /// </summary>
        /// <param name="esc">The escode of the point or line to be searched for.</param>
        /// <param name="tablename">Name of the layer that needs the reference done.</param>
        /// <remarks>See Dlgselatts.cs.</remarks>
        public void SendGISforIncompleteFeaturRequest(escode esc, string tablename)
        {
            // The tablename parameter is not passed on; only the escode travels with the
            // selectAndClosureAssistForFeature signal.
            GeneralSignalPlusEventArgs ev = new GeneralSignalPlusEventArgs(GeneralSignalPlus.selectAndClosureAssistForFeature, esc);
            if (SendGISforIncompleteFeaturRequestEvent != null) SendGISforIncompleteFeaturRequestEvent(this, ev);
        }

        /// <summary>
        /// Informs that a new survey or file has been loaded.
        /// Used to force the Model View to rebuild itself.
        /// </summary>
        public void SendNewSurveyEvent()
        {
            if (NewSurveyEvent != null)
            {
                EventArgs ev = new EventArgs();
                NewSurveyEvent(this, ev);
            }

            // After the survey event, layers and then symbols are always announced too, even with
            // no NewSurveyEvent subscriber, so views rebuild in that order.
            SendNewLayersEvent();
            SendNewSymbolsEvent();
        }

        /// <summary>
        /// Informs that the moldelview layers have been rebuilt.
        /// </summary>
        public void SendNewLayersEvent()
        {
            if (NewLayersEvent != null)
            {
                EventArgs ev = new EventArgs();
                NewLayersEvent(this, ev);
            }
        }

        /// <summary>
        /// Informs that the moldelview symbols have been rebuilt.
        /// </summary>
        public void SendNewSymbolsEvent()
        {
            if (NewSymbolsEvent != null)
            {
                EventArgs ev = new EventArgs();
                NewSymbolsEvent(this, ev);
            }
        }
        public void SendLayersChangedEvent(LayerChangeSender sender, int layindex)
        {
            if (LayersChangedEvent != null)
            {
                LayersChangedEventArgs ev = new LayersChangedEventArgs(sender, layindex);
                LayersChangedEvent(this, ev);
            }
        }

        public void SendRedrawSurveyStart()
        {
            if (_redrawSurveyStartEvent != null)
                _redrawSurveyStartEvent(this, new EventArgs());
        }

        public void SendRedrawSurveyEnd()
        {
            if (_redrawSurveyEndEvent != null)
                _redrawSurveyEndEvent(this, new EventArgs());
        }

        public void SendRedrawMapEnd()
        {
            if (_redrawMapEndEvent != null)
                _redrawMapEndEvent(this, new EventArgs());
        }

        /// <summary>
        /// Sends focus graphic active/deactive event
        /// </summary>
        /// <param name="activ">if true, set active showing focus graphic</param>
        public void SendFocusGraphic(bool activ)
        {
            if (FocusGraphicEvent != null)
                FocusGraphicEvent(this, new MultiPurposeEventArgs(activ, 0d));
        }

        /// <summary>
        /// Sends intermediate  graphic active/deactive event
        /// </summary>
        /// <param name="activ">if true, set active showing intermediate graphic</param>
        public void SendConstructionGraphic(bool activ)
        {
            if (ConstructionGraphicEvent != null)
                ConstructionGraphicEvent(this, new MultiPurposeEventArgs(activ, 0d));
        }

        /// <summary>
        /// sends event that map rotation is complete
        /// so that self should be set to the middle of the drawing area
        /// </summary>
        public void SetStakeoutCenterInMap()
        {
            if (SetStakeoutCenterInMapEvent != null)
                SetStakeoutCenterInMapEvent(this, new MultiPurposeEventArgs());
        }

        /// <summary>
        /// Operation failed most likely because the current CRS cannot be used for the job.
        /// Send the event to show the dialog so the user can select another CRS.
        /// </summary>
        public void SendShowCRSDialogAfterException()
        {
            if (SendShowCRSDialogAfterExceptionEvent != null)
                SendShowCRSDialogAfterExceptionEvent(this, new EventArgs());
        }

        public void SendShowStakeProgressUI(TopButtonMode mode)
        {
            if (ShowStakeProgressUIEvent != null)
                ShowStakeProgressUIEvent(this, new MultiPurposeEventArgs(false, (int)mode));
        }

        public void SendStakeoutVerticalIndicatorUpdate(string buttonText, double actualValue, double errorLimit, M_buttonbarfunc function)
        {
            if (UpdateStakeProgressUIEvent != null)
                UpdateStakeProgressUIEvent(this, new UpdateStakeProgressUIEventArgs(buttonText, actualValue, errorLimit, function));
        }

        public void SendUpdateStakeoutDistance(string distanceValue)
        {
            if (SendUpdateStakeoutDistanceEvent != null)
                SendUpdateStakeoutDistanceEvent(this, new MultiPurposeEventArgs(false, 0, distanceValue));
        }

        public void SendUpdateGFXselect(string selval, object _twostr)
        {
            // This raises the stakeout distance event, the same one SendUpdateStakeoutDistance
            // uses; the leading true separates a selection update from a distance update, which
            // passes false.
            if (SendUpdateStakeoutDistanceEvent != null)
                SendUpdateStakeoutDistanceEvent(this, new MultiPurposeEventArgs(true, selval, _twostr));
        }

        /// <summary>
        /// Raises event to send coordinate and graphic index.
        /// </summary>
        /// <param name="c"> Absolute coordinate for caller. </param>
        /// <param name="graphicindex"> Graphic index for caller. Not used if usercancel is true. </param>
        /// <param name="themessage"> Message id of selAndClose that was pressed. </param>
        /// <param name="usercancel"> The user cancelled the coordinate entry. </param>
        public void SendCoordinateAndGraphic(coord c, int graphicindex, messageid themessage, bool usercancel)
        {
            if (SendCoordsEvent != null)
            {
                // On cancel the graphic index is not passed on, so listeners must check the cancel
                // flag before using any index.
                if (usercancel)
                {
                    SendCoordsEvent(this, new SendCoordsEventArgs(themessage, c, usercancel));
                }
                else
                {
                    SendCoordsEvent(this, new SendCoordsEventArgs(themessage, c, graphicindex));
                }
            }
        }

        /// <summary>
        /// Raises event to send coordinate and graphic index list.
        /// </summary>
        /// <param name="c"> Absolute coordinate for caller. </param>
        /// <param name="gfxindices"> Graphic index list. </param>
        /// <param name="themessage"> Message id of selAndClose that was pressed. </param>
        /// <param name="usercancel"> The user cancelled the coordinate entry. </param>
        public void SendCoordinateAndGraphicList(coord c, List<int> gfxindices, messageid themessage, bool usercancel)
        {
            if (SendCoordsEvent != null)
            {
                // As in the single-index overload, a cancel drops the index list and sends only
                // the message and coordinate.
                if (usercancel)
                {
                    SendCoordsEvent(this, new SendCoordsEventArgs(themessage, c, usercancel));
                }
                else
                {
                    SendCoordsEvent(this, new SendCoordsEventArgs(themessage, c, gfxindices));
                }
            }
        }

        /// <summary>
        /// To send coordinates.
        /// </summary>
        /// <param name="coordlist">The coordinate list.</param>
        /// <param name="indices">The indices.</param>
        /// <param name="themessage">The message types.</param>
        public void SendCoordinates(ref List<coord> coordlist, ref List<int> indices, messageid themessage)
        {
            if (SendCoordsEvent != null)
            {
                // Handlers get the caller's lists by reference and may set PostSearchSignal while
                // they run, so it is read only after this call returns.
                SendCoordsEvent(this, new SendCoordsEventArgs(themessage, ref coordlist, ref indices));
                GeneralSignal sig = GeneralSignal.none;
                // Keep only the last non-none value of PostSearchSignal, clearing it each pass so
                // handlers raised below can set it again without being lost or resent.
                while (PostSearchSignal != GeneralSignal.none)
                {
                    sig = PostSearchSignal;
                    PostSearchSignal = GeneralSignal.none;
                }
                // At most one follow-up signal is raised per send, and only when handlers left a
                // value other than none.
                if (sig != GeneralSignal.none)
                {
                    SendGeneralSignal(this, sig);
                }
            }
        }

        /// <summary>
        /// To send coordinates.
        /// </summary>
        /// <param name="c">A coordinate list.</param>
        /// <param name="i">An indice to be sent. Must be set to -1 if not used.</param>
        /// <param name="themessage">The message type.</param>
        public void SendCoordinates(coord c, int i, messageid themessage)
        {
            if (SendCoordsEvent != null)
                SendCoordsEvent(this, new SendCoordsEventArgs(themessage, c, i));
        }

        /// <summary>
        /// Raises event to show map graphic option menu.
        /// </summary>
        /// <param name="gislocateGfxEvent">The located graphic event data.</param>
        public void Send_ShowMapOptionMenu(GISlocateGFXEventArgs gislocateGfxEvent)
        {
            if (_ShowMapOptionMenu != null)
                _ShowMapOptionMenu(this, gislocateGfxEvent);
        }

        /// <summary>
        /// To send azimuth direction (in degrees).
        /// </summary>
        /// <param name="compassChangedEventArgs">The compass change data.</param>
        public void SendAzimuth(CompassChangedEventArgs compassChangedEventArgs)
        {
            if (CompassChangedEvent != null)
                CompassChangedEvent(this, compassChangedEventArgs);
        }

        /// <summary>
        /// Send the fixed action bar height Snap point item to the main thread event so this can be added to the map view.
        /// </summary>
        /// <param name="messId">THe message id</param>
        /// <param name="coordIndicsList">Gfx to be snapped to list.</param>
        public void SendSnapPoints(messageid messId, ref List<int> coordIndicsList)
        {
            if (SendSnapPointsEvent != null)
                SendSnapPointsEvent(this, new SendCoordsEventArgs(messId, ref coordIndicsList));
        }

        public void SendSgnalEndSearch(object sender)
        {
            // Unlike most senders here, this passes the given sender on rather than this instance.
            EventArgs ev = new EventArgs();
            if (signalEndSearch != null)
                signalEndSearch(sender, ev);
        }

        public void SendNotification(string text, ToastType type = ToastType.Success)
        {

            if (msgNotification != null)
            {
                msgNotification(this, new NotificationEventArgs(text, type));
            }
        }

        /// <summary>
        /// ZoomChanged external event handler to trigger a signal to update the scale bar in the UI.
        /// </summary>
        public void ZoomChangedHandler(object sender, EventArgs e)
        {
            // Meant to be attached to an outside zoom event; the update goes out as a general
            // signal, not as a separate event.
            SendGeneralSignal(this, GeneralSignal.updateScaleBar);
        }

        public void SendLoadingEvent(Brimeto.Solvarix.Storage.Core.Types.LoadingError error, int readPDNVersion)
        {
            if (msgLoadErrorEvent != null)
            {
                msgLoadErrorEvent(this, new Brimeto.Solvarix.Core.Model.ErrorEventArgs(error, readPDNVersion));
            }
        }

        /// <summary>
        /// To send a PNR number for a license code check.
        /// </summary>
        /// <param name="source">The sender.</param>
        /// <param name="data">The PNR data.</param>
        public void SendPNRCodeCheck(object source, object data)
        {
            if (PnrCodeCheck != null)
                PnrCodeCheck(this, new DataEventArgs(source, data));
        }

        /// <summary>
        /// To send a mouse down coordinate.
        /// </summary>
        /// <param name="x">The mouse point x coordinate.</param>
        /// <param name="y">The mouse point y coordinate.</param>
        /// <param name="coordinate">The mouse world coordinate.</param>
        /// <param name="inzoompan">Has the user pressed the zoom/pan tool.</param>
        /// <param name="searchRadius">The search radius.</param>
        public void SendMouseDown(int x, int y, coord coordinate, bool inzoompan, double searchRadius)
        {
            // The fourth argument is always true for a press from this method.
            MouseCoordEventArgs ev = new MouseCoordEventArgs(x, y, coordinate, true, inzoompan, searchRadius);
            if (MouseDown != null)
                MouseDown(this, ev);
        }

        /// <summary>
        /// To send a start gnsswork or TS (search for sv prism) signal
        /// </summary>
        /// <param name="isrunning">Whether the work is running.</param>
        public void SendGPSrunningEvent(bool isrunning)
        {
            if (GPSrunningEvent != null)
            {
                MultiPurposeEventArgs ev = new MultiPurposeEventArgs(isrunning, 0);
                GPSrunningEvent(this, ev);
            }
        }

        public void SendNetworkStateChanged(bool connected)
        {
            if (_networkStateChanged != null)
            {
                _networkStateChanged(this, new MultiPurposeEventArgs(connected, 0));
            }
        }

        public void SendShowSkyplot(bool show)
        {
            if (ShowSkyplotEvent != null)
            {
                ShowSkyplotEvent(this, new MultiPurposeEventArgs(show, 0));
            }
            else
                Brimeto.Solvarix.Core.Utils.Logger.GeodeticLogger.GNSSDiagnostics($"SendShowSkyplotis NullReferenceException");
        }

        /// <summary>
        /// send when PDN was created in Tablet, and then cheched GNSS Diagnostics
        /// and after that Controller was plugged while Existing project diaog is shown.
        /// Then BearerType is T01 and we need use Tablet remote connect as a defatult
        /// </summary>
        public void SendGNSSButtonOff()
        {
            if (SendGNSSButtonOffEvent != null)
            {
                SendGNSSButtonOffEvent(this, new EventArgs());
            }
        }

        public void SendGNSSStart()
        {
            if (GNSSStartEvent != null)
            {
                GNSSStartEvent(this, new EventArgs());
            }
        }

        public void SendActionBarUpdate(bool showContent)
        {
            if (SendActionBarUpdateEvent != null)
            {
                // This instance is passed as the source, and the show flag is passed as the data.
                SendActionBarUpdateEvent(this, new DataEventArgs(this, showContent));
            }
        }

        public void SendMainButtonUpdate()
        {
            if (MainButtonUpdate != null)
                MainButtonUpdate(this, new EventArgs());
        }

        public void SendUpdateGNSSButtonNotCorrectNTRIPMode(object sender, bool isLowerQuality, bool notCorrValue, int count)
        {
            if (UpdateGNSSButtonNotCorrectNTRIPMode != null)
            {
                // The NTRIP flag comes first and the quality flag second, the reverse of this
                // method's parameter order.
                UpdateGNSSButtonNotCorrectNTRIPMode(sender, new MultiPurposeEventArgs(notCorrValue, isLowerQuality, count));
            }
        }

        public void SendUpdateSatelliteCount(object sender, int count)
        {
            // The count is stored before the null check, so satSendCount stays current even when
            // no screen has subscribed.
            satSendCount = count;
            if (InfoSatellitesCountChanged != null)
            {
                // The first argument is always true for this event; listeners of the shared
                // MultiPurposeEventArgs may tell satellite counts apart by it.
                InfoSatellitesCountChanged(sender, new MultiPurposeEventArgs(true/*important!*/, count));
            }
        }

        public void SendRoverAntHtChangedEvent(int senderID)
        {
            if (RoverAntHtChangedEvent != null)
            {
                GNSSAntennaChangeEventArgs ev = new GNSSAntennaChangeEventArgs(senderID);
                RoverAntHtChangedEvent(this, ev);
            }
        }

        public void SendTopMessageStripEvent(string message, bool show, int millisecs, ToastType type)
        {
            // This args object is built even when nobody listens; only the raise depends on a
            // subscriber.
            MultiPurposeEventArgs ev = new MultiPurposeEventArgs(show, millisecs, message, type);
            if (TopMessageStripEvent != null)
                TopMessageStripEvent(this, ev);
        }

        public void SendTopMessageStripEvent(string message, bool show, int millisecs, bool red)
        {
            // The bool overload maps true to an error toast and false to a success toast, then
            // sends the same strip event as the ToastType overload.
            ToastType type = red ? ToastType.Error : ToastType.Success;
            MultiPurposeEventArgs ev = new MultiPurposeEventArgs(show, millisecs, message, type);
            if (TopMessageStripEvent != null)
                TopMessageStripEvent(this, ev);
        }

        public void SendShowBacksideConfirmDialog(bool isStandPoint, bool isKnownStation, OperationMode mode, int nodeIndex, Action<DialogResult, object> returnCallback)
        {
            // Dialog id 2000 picks the backside confirm layout; title and text stay empty because
            // the bool and int fields carry the content.
            MessageBoxEventArgs ev = new MessageBoxEventArgs(2000, string.Empty, string.Empty);
            if (ShowMessageBox != null)
            {
                ev.bool1 = isStandPoint;
                ev.bool2 = isKnownStation;
                // The mode goes in as its int value, so the receiver must cast it back to
                // OperationMode.
                ev.intVal1 = (int)mode;
                ev.intVal2 = nodeIndex;
                // The caller gets its answer only through this callback; with no ShowMessageBox
                // subscriber nothing is shown and the callback is never called.
                ev.ReturnCallback = returnCallback;
                ShowMessageBox(this, ev);
            }
        }

        public void SendShowGNSSObservationDialog(List<GNSS_obblock> items, Action<DialogResult, object> returnCallback)
        {
            // Dialog id 2001 picks the GNSS observation layout.
            MessageBoxEventArgs ev = new MessageBoxEventArgs(2001, string.Empty, string.Empty);
            if (ShowMessageBox != null)
            {
                ev.ReturnCallback = returnCallback;
                // The list is copied so that later changes to the caller's list do not alter what
                // the dialog shows.
                ev.data = new List<GNSS_obblock>(items);
                ShowMessageBox(this, ev);
            }
        }
    }
}
