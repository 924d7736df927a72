/*
 * Declares the one contract through which the model layer is reached. It exposes the sub-services
 * as get-only properties (focus, store, stakeout, preset, coordinate system, GNSS and
 * total-station units, GIS, administration, code and edit workers), plus project, rounding and
 * snapping state shared by callers. It also declares a long list of Send*, dialog and keypad
 * methods next to events with related names. Many requests hand their outcome back through a
 * callback or handler parameter instead of a return value, so a caller must not expect a dialog or
 * keypad result to be ready when the call returns.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Model.Models;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    /// <summary>
    /// An implementer must supply every property, method and event below. Overloads that differ
    /// only in trailing parameters are separate members, so each one needs its own body.
    /// </summary>
    public interface ISolvarix
    {
        IFocus GraphicFocus { get; }
        IStore Store { get; }
        IStakeout Stakeout { get; }
        IPreset Preset { get; }
        ICoordinateSystem CoordinateSystem { get; }
        /// <summary>
        /// Unlike the service properties above it, this one and Templateinfo have setters, so
        /// callers may replace them at runtime while holding a reference to the interface.
        /// </summary>
        IRtcmOnlineTransformation RtcmOnlineTransformation { get; set; }
        IGNSSUnit GNSSUnit { get; }
        ITSUnit TSUnit { get; } //  Total Station
        IGISmain GisMain { get; }
        IAdministration SolvarixAdministration { get; }
        IEscodeWorker EscodeWorker { get; }
        IEditfunctionWorker EditFunctionWorker { get; }
        ITemplateInfo Templateinfo { get; set; }
        void RedrawMap(RedrawMapMode mode);

        /// <summary>
        /// RedrawNode always addresses a node index, while RedrawSpecificGraphic lets the caller
        /// say which kind of identifier it passes.
        /// </summary>
        void RedrawNode(int nodeIndex);
        /// <summary>
        /// The isNodeIndex flag decides how identifier is read: as a node index when true, as a
        /// graphic identifier when false. The CurrentGraphicID and IsNodeIndex pair further down
        /// hold the same two-part choice as state.
        /// </summary>
        void RedrawSpecificGraphic(int identifier, bool isNodeIndex);
        bool SupportInVeKosBB { get; }
        /// <summary>
        /// When this flag is false the two decimal-place counts below are not meant to be applied.
        /// X/Y and Z have separate counts, so heights can be rounded differently from plan
        /// coordinates.
        /// </summary>
        bool RoundCoordinates { get; }
        int RoundDecimalPlacesXY { get; }
        int RoundDecimalPlacesZ { get; }

        string ProjectName { get; set; }
        string LastTemplateName { get; set; }

        string GNSSUnitPrefix { get; }
        string GNSSUnitRTPrefix { get; }
        string DefaultPointNumber { get; }

        bool SetFreeNodes { get; set; }
        bool SnapMapPoints { get; set; }
        bool SnapPointsOverSelectionBar { get; set; }
        bool ContextMenuActive { get; set; }
        bool MapOptionRestrict { get; set; }
        //  Count of satellites in view (that are being used, or can be used, at the current moment) in a GNSS position
        int SatCount { get; set; }
        /// <summary>
        /// Like SatCount, this is a settable count kept on the shared object, so any component
        /// holding the interface can read or overwrite it.
        /// </summary>
        int CalibrationCount { get; set; }
        int CurrentGraphicID { get; set; }
        bool IsNodeIndex { get; set; }

        /// <summary>
        /// These two flags are settable by any caller. Code that changes project state should keep
        /// them consistent with the actual load progress.
        /// </summary>
        bool IsProjectLoaded { get; set; }
        bool IsProjectStartup { get; set; }

        /// <summary>
        /// Get-only, but the returned list itself can still be modified by callers, because only
        /// the property reference is read-only.
        /// </summary>
        List<RasterCollectionModel> RasterCollections { get; }
        void UpdateProjPreset();
        DateTime SyncWriteTime(String filename);  // return last write ... use our preset or device for sync first
        /// <summary>
        /// These name lookups turn enum values into display strings. GNSSconfigsuffix combines
        /// manufacturer and model.
        /// </summary>
        String GNSSManufacturerName(gpsmanufacturer manufacturer);
        String GNSSModelName(GpsModel model);
        String GNSSconfigsuffix(gpsmanufacturer manu, GpsModel model);     //  will be "" or a 3 character string
        String ExternalGNSSAntennaName(TrotterGnssAntenna model);
        /// <summary>
        /// The checkGridfiles argument lets a caller force a projection change with or without a
        /// grid-file check.
        /// </summary>
        void EnforceProjChange(bool checkGridfiles);
        void SetDefaultMapLatLonFromCRS();
        String GetSurveyUnitSuffix(DistUnitType type);
        void PresentChooseCalibrationToLoad();
        void PresentLoadCalibration(string configName);
        void CheckForRasterBackgrounds();
        void SendLoadingTextUpdate(String text);

        /// <summary>
        /// Each dialog request below returns void. The DialogResult and an untyped object reach the
        /// caller only through returnCallback, so the callback must cast the object to whatever the
        /// dialog delivers.
        /// </summary>
        void SendShowBacksideConfirmDialog(bool isStandPoint, bool isKnownStation, OperationMode mode, int nodeIndex, Action<DialogResult, object> returnCallback);
        void SendShowGNSSObservationDialog(List<GNSS_obblock> items, Action<DialogResult, object> returnCallback);
        void SendShowCalibrationResultsDialog(List<mainlistitem> items, int gpscalibindex, bool isTransformation, string report, Action<DialogResult, object> returnCallback);
        void SendShowCalibrationSettingsDialog(double scale, bool isfixed, bool calclevel, Action<DialogResult, object> returnCallback);

        /// <summary>
        /// The coordinate senders come in single-graphic, graphic-list and coordinate-list forms.
        /// Each carries a messageid so that receivers can tell the purpose of the coordinates
        /// apart.
        /// </summary>
        void SendCoordinateAndGraphic(coord c, int graphicindex, messageid themessage, bool usercancel);
        void SendCoordinateAndGraphicList(coord c, List<int> gfxindices, messageid themessage, bool usercancel);
        /// <summary>
        /// Both lists are passed by ref, so an implementation may replace either list reference and
        /// the caller will see the new one after the call.
        /// </summary>
        void SendCoordinates(ref List<coord> coordlist, ref List<int> indices, messageid themessage);
        void SendCoordinates(coord c, int i, messageid themessage);

        void SendAzimuth(CompassChangedEventArgs compassChangedEventArgs);
        void Send_LatchButton_Event(M_buttonbarfunc functionID, bool latch);
        void SendGeneralSignal(Object sender, GeneralSignal signal);
        /// <summary>
        /// The second overload adds a bool flag; otherwise both pass the same sender, signal and
        /// untyped data.
        /// </summary>
        void SendGeneralSignalPlus(Object sender, GeneralSignalPlus signal, Object data);
        void SendGeneralSignalPlus(Object sender, GeneralSignalPlus signal, Object data, bool flag);
        void SendSolvarixLicensingMessage(Object sender, SolvarixLicensingSignal signal, Object data);
        void SendGFXselectionMade(Object sender, GFXselfunc functid, int gfxID);
        void SendGISaddRequest(int index, String tablename);
        void SendGISaddExistingRequest(int index, String tablename, Object drow);
        void SendGISforIncompleteFeaturRequest(escode esc, string tablename);
        void SendGPSrunningEvent(bool isrunning);

        //from iFeatureExecuteAcceptFunction in Cloud.Model.Montage
        void SendGNSSButtonOff();
        void SendGNSSStart();

        /// <summary>
        /// The outcome is delivered to the desthandler passed in, not returned. The config index,
        /// config name and save name travel with the request so the handler can tell which
        /// configuration it belongs to.
        /// </summary>
        void SendGSMParameterWanted(GPS_CorrCombined_params parameters, int configindex, string configname, string savename, EventHandler<GNSSWantGSMParameterEventArgs> desthandler, bool supportsMobileAtController, List<string> portlistID, List<string> portlistLabel);
        /// <summary>
        /// channelmin and channelmax bound the radio channels offered. The port and frequency lists
        /// are passed as separate plain string lists.
        /// </summary>
        void SendRADIOchannelstreamWanted(GPS_CorrCombined_params parameters, int configindex, string configname, string savename, EventHandler<GNSSWantRADIOchannelstreamEventArgs> desthandler, int channelmin, int channelmax, bool simplestreams, List<string> portlist, List<string> frqlist);
        void SendReceivedBluetoothInfoSignal(Object sender, List<String> items, List<String> subitems);
        void SendRoverAntHtChangedEvent(int senderID);
        /// <summary>
        /// The two overloads differ only in how the strip is styled: a ToastType value or a bool
        /// named red.
        /// </summary>
        void SendTopMessageStripEvent(String message, bool show, Int32 millisecs, ToastType type);
        void SendTopMessageStripEvent(String message, bool show, Int32 millisecs, bool red);
        void SendTSrunningEvent(bool isrunning);
        void SendGNSSProgressEvent(string valuestring, bool valid, Int32 ZeroToTen, bool withbuttons);
        /// <summary>
        /// SendMessBoxSlaveCommand and ProgressDialogCommand take the same parameters, including
        /// the close flag. The declaration alone does not tie either one to a particular event.
        /// </summary>
        void SendMessBoxSlaveCommand(string message, string title, string report, string subreport, string iconname, Int32 percent, bool close);
        void ProgressDialogCommand(string message, string title, string report, string subreport, string iconname, Int32 percent, bool close);
        void SendMessBoxProgressCommand(string message, string title, string percentText, Int32 percent, bool close);
        void SendMouseDown(int x, int y, coord coordinate, bool inzoompan, double searchRadius);
        void SendNewLayersEvent();
        void SendNewSurveyEvent();
        void SendNewSymbolsEvent();
        void SendRedrawSurveyStart();
        void SendRedrawSurveyEnd();
        void SendRedrawMapEnd();
        void SendLayersChangedEvent(LayerChangeSender sender, int layindex);
        /// <summary>
        /// The horizontal and vertical errors each come with their own ok flag. UseVert says
        /// whether the vertical pair is meant to count, and averaged marks a position built from
        /// averaging.
        /// </summary>
        void SendStakeoutAcceptWanted(Object sender
            , double H_error
            , bool H_ok
            , double V_error
            , bool V_ok
            , String Unitsuffix
            , bool UseVert
            , gpsnode Node
            , stakeoutoptype optype
            , bool averaged);

        /// <summary>
        /// Each optional part is gated by its own bool: hasChain for the chain offset and limit,
        /// hastVerticalOffset for the vertical offset and limit. The decision comes back through
        /// acceptAction with the node and a bool, not through a return value.
        /// </summary>
        void SendStakeoutLineAcceptWanted(
            gpsnode gnssNode,
            double horizontalOffset, double horizontalOffsetLimit,
            bool hasChain, double chainOffset, double chainOffsetLimit,
            bool hastVerticalOffset,double verticalOffset,double verticalOffsetLimit,
            bool averaged, Action<gpsnode, bool> acceptAction);

        void SendUpdateSatelliteCount(Object sender, int count);

        /// <summary>
        /// Carries both a lower-quality flag and a not-correct flag together with the satellite
        /// count.
        /// </summary>
        void SendUpdateGNSSButtonNotCorrectNTRIPMode(Object sender, bool isLowerQuality, bool notCorrValue, int count);
        /// <summary>
        /// One overload takes a number with a comment, the other a single code string.
        /// </summary>
        void SendPointNumberUpdate(String number, String comment);
        void SendPointNumberUpdate(String code);
        void SendFocusGraphic(bool activ);
        void SendConstructionGraphic(bool activ);
        void UpdatePNlevelDisplay_Temporary(bool showlevels);

        //SolvarixCode traffic follows --------------------------------------

        //68 told to the audit Code did not define a PointNumber
        //69 told  code not valid in Codelist.pdc (not loaded in the instrument ? )
        void SendPNRCodeCheck(Object sender, Object data);
        /// <summary>
        /// Callers that omit the type get ToastType.Success.
        /// </summary>
        void SendNotification(string text, ToastType type = ToastType.Success);
        void SendLoadingEvent(LoadingError error, int readPDNVersion);

        void Send_ShowMapOptionMenu(GISlocateGFXEventArgs gislocateGfxEvent);

        void SendShowCRSDialogAfterException();
        void SendShowSkyplot(Boolean show);
        void SendNetworkStateChanged(Boolean connected);
        /// <summary>
        /// indices is passed by ref, so the receiver can hand back a different list of snapped
        /// indices.
        /// </summary>
        void SendSnapPoints(messageid themessage, ref List<int> indices);

        void SendSgnalEndSearch(Object sender);
        void SendShowNotSupportedMessage();


        /// <summary>
        /// The Send_ES group below reports changes to codes and pages. The add, replace and ending
        /// calls carry names or a UID, while several others carry no arguments at all.
        /// </summary>
        void Send_ESAddCode_Event(string codename);
        void Send_ESAddPage_Event(string pagename);
        void Send_ESReplaceCode_Event(string codename);
        void Send_ESDisableCode_Event();

        void Send_ESRemoveCode_Event();
        void Send_ESRemoveAllCode_Event();
        void Send_ESCodeEnding_Event();
        void Send_ESCodeEnding_Event(string UID);
        void Send_ESChange_Event(); //Multi Codes or pages added or removed
        /// <summary>
        /// Separate undo and redo flags let a receiver enable each control on its own.
        /// </summary>
        void Send_ESUndoRedoChange_Event(bool undo, bool redo);
        void Send_ESUndoPresent_Event(bool showundo);
        void Send_ESUndoPresent_EventX(bool showundo); // = without setting the indicator back at the end
        void Send_ESClear_Event();
        void Send_ESUpdateIcons_Event();

        /// <summary>
        /// Each of these shape events takes a typed graphics object rather than an untyped payload.
        /// </summary>
        void Send_ESCreateCircle1_Event(graphicscircle gfx);
        void Send_ESCreateRect2_Event(graphicsrect2 gfx);

        void Send_ESCodeExtendPointProcess(coord c, double adjustedscanrad, double radScreenPoint);
        /// <summary>
        /// The two overloads differ by taking either an old and a new ID, or a single ID, together
        /// with the record type and an index.
        /// </summary>
        void Send_ESrecord_Event(escoderecordtype rectype, string ID_old, string ID_new, int index);
        void Send_ESrecord_Event(escoderecordtype rectype, string ID, int index);
        void Send_ESReshowAdd_Event();
        void Send_ESReshowAlter_Event();

        //these were passing only tuples, handed to FeatureTool - Now we hand over the Solvarix ESCommon and the tuple
        void Send_ESeditAdd(Object data);
        /// <summary>
        /// Like Send_ESeditAdd, these pass the payload as an untyped object, so the receiver must
        /// know its runtime type.
        /// </summary>
        void Send_ESeditEdit(Object data);
        void Send_ESeditCopy(Object data);

        /// <summary>
        /// querymode is a plain int, so the valid values are fixed by the implementation, not by
        /// the type.
        /// </summary>
        void Send_GISquery(coord c, double adjustedscanrad, double radScreenPoint, int querymode);

        /// <summary>
        /// Returns whether a file was chosen. The chosen path comes back through the ref argument,
        /// so callers should read fullfilename only on true.
        /// </summary>
        bool RequestFile(string filter, ref string fullfilename);

        /// <summary>
        /// ChoiceAlert adds a sender. Neither this nor the first ChoiceDialog overload takes a
        /// callback, so their results must be picked up another way, such as the events or
        /// ChoiceItemSelected.
        /// </summary>
        void ChoiceAlert(Object sender, String title, String message, List<String> buttontexts, ChoiceAlertID FunctionID, Object data);
        void ChoiceDialog(String title, String message, List<String> buttontexts, ChoiceAlertID FunctionID, Object data);
        /// <summary>
        /// This overload hands the result to handler as an int together with the same FunctionID
        /// and data it was given.
        /// </summary>
        void ChoiceDialog(String title, String message, List<String> buttontexts, ChoiceAlertID FunctionID, Object data, Action<int,ChoiceAlertID, object> handler);

        int ChoiceItemSelected { get; set; }

        string GetTranText(String lookup);
        /// <summary>
        /// The second overload supplies a fallback string to use for the lookup.
        /// </summary>
        string GetTranText(String lookup, string fallback);
        bool OKButton {get;set;}
        bool LeaveDialog { get; set; }

        void Messx_Simple(String message, String title);
        void RequestMessageBox(string title, string message);
        void RequestMessageBox(string title, string message, object data);
        void messx_SimpleWarning(String message, String title);
        /// <summary>
        /// Every keypad request reports back through a callback. The Dismissfirst variants share
        /// the distance parameters, and the Plus variant adds a GISname and a callback with an
        /// extra string argument.
        /// </summary>
        void KeypadDistance(String title, String entrytext, DistUnitType distanceunit, bool allownegative, bool allowsecondinstrument, bool allowunitconvertion, Action<DialogResult, object> returnCallback);
        void KeypadDistanceDismissfirst(String title, String entrytext, DistUnitType distanceunit, bool allownegative, bool allowsecondinstrument, bool allowunitconvertion, Action<DialogResult, object> returnCallback);
        void KeypadDistanceDismissfirstPlus(String title, String entrytext, DistUnitType distanceunit, bool allownegative, bool allowsecondinstrument, bool allowunitconvertion, String GISname, Action<DialogResult, object, string> returnCallbackP);
        /// <summary>
        /// Allows negative angles only when allownegative is true; the unit comes from angtype.
        /// </summary>
        void KeypadAngle(String title, String entrytext, angleunittype angtype, bool allownegative, Action<DialogResult, object> returnCallback);
        /// <summary>
        /// keyPadtype selects the kind of latitude/longitude entry.
        /// </summary>
        void KeypadLatLon(String title, String entrytext, Keypadtype keyPadtype, Action<DialogResult, object> returnCallback);
        void AskForText(MessageBoxEventArgs messageBoxEvent);
        void KeypadText(String title, String entrytext, Action<DialogResult, object> returnCallback);
        void KeypadTextHint(String title, String hint, string message,	Action<DialogResult, object> returnCallback);
        void MeasurementMode(String title, Action<DialogResult, object> returnCallback);

        /// <summary>
        /// The bool tells the implementation whether the call comes after Bluetooth discovery has
        /// finished.
        /// </summary>
        void TurnOnGNSS(bool fromBTdiscoveryFinish);
        /// <summary>
        /// The callback is optional and defaults to null, so callers need not wait for the turn-off
        /// to finish.
        /// </summary>
        void TurnOffGNSS(Action callback = null);
        /// <summary>
        /// Continuous measurement and epoch collection each have a start call taking a mode and a
        /// stop call with no arguments.
        /// </summary>
        void StartGNSSContinuous(ContinuousMode mode);
        void StopGNSSContinuous();
        void StartEpochCollection(CollectionMode mode);
        void StopEpochCollection();
        void UpdateAntennaHeight(double antennaHeight);

        /// <summary>
        /// The only settable GNSS tuning value here, next to the get-only Gives2Drms flag.
        /// </summary>
        double ElevationMask { get; set; }
        bool Gives2Drms { get; }


        //GNSS interfacing -------------------------
        bool CheckContinuousMeasurementActive();
        /// <summary>
        /// The averaging query pairs with AbortAveraging, which takes a string naming the mode to
        /// leave.
        /// </summary>
        bool CheckAverageIsActive();
        void AbortAveraging(string leaveMode);
        void SendStartIMUCalibrationsOverTMM();
        /// <summary>
        /// GNSS_ON and GNSSnotBusy are get-only, while GNSSSensorStarting and
        /// AndroidMockLocationConnected can be set by callers.
        /// </summary>
        bool GNSS_ON { get; }
        bool GNSSnotBusy { get; }
        bool GNSSSensorStarting { get; set; }
        bool AndroidMockLocationConnected { get; set; }
        void StopGNSSContinuousTimer();
        /// <summary>
        /// The continuous timer can be stopped, started and queried; IsGNSSContinuousTimerRunning
        /// lets callers check before starting it again.
        /// </summary>
        void StartGNSSContinuousTimer();
        bool IsGNSSContinuousTimerRunning();
        void GNSS_Respond_AcceptClick();
        void ReactGNSSButton();
        /// <summary>
        /// Returns the current node, and ReturnAcceptabilityOfPosition grades that position.
        /// </summary>
        gpsnode ReturnCurrentGNSSnode();
        PosAcceptability ReturnAcceptabilityOfPosition();
        /// <summary>
        /// Returns a bool for the device switch. whoasked defaults to 0 when the caller does not
        /// identify itself.
        /// </summary>
        bool SetGNSSdevice(
                gpsmanufacturer GNSS_maker,
                GpsModel GNSS_model,
                TrotterGnssAntenna Antenna_model,
                String comportname,
                comparams portparams,
                BrimetoPrecisionSDKparams brimetoparams,
                Int32 whoasked = 0
            );
        /// <summary>
        /// Extends logGPSpoint with the SEN, OFF and REF switches and their two numeric values.
        /// </summary>
        void logGPSpointSEN(gpsnode node, bool averaged, bool useSEN, bool addOFF, bool useREF, double REFlevel, double SENval);
        void logGPSpoint(gpsnode node, bool averaged);  //handed over to Servicesequence
        /// <summary>
        /// Returns a plain double; the interface gives no unit for it.
        /// </summary>
        double SensorGetValue();
        bool IsInVeKosNrw();
        bool IsInVeKosNrwAdminMode();
        /// <summary>
        /// Returns a bool and fills the record passed by ref, so the caller must check the result
        /// before using pdr.
        /// </summary>
        bool Getpendingcodedata(ref pointdatarec pdr);
        //--------------------------------------------

        event EventHandler<MessageBoxEventArgs> MessageBoxEvent;
        /// <summary>
        /// The ChoiceAlert, ChoiceDialog and ChoiceDialogWithHandler events share
        /// MessageBoxEventArgs, which matches the three choice methods declared above.
        /// </summary>
        event EventHandler<MessageBoxEventArgs> ChoiceAlertEvent;
        event EventHandler<MessageBoxEventArgs> ChoiceDialogEvent;
        event EventHandler<MessageBoxEventArgs> ChoiceDialogWithHandlerEvent;

        event EventHandler<MessageBoxEventArgs> SpinnerDialogEvent;
        event EventHandler<MessageBoxEventArgs> ShowDialogEvent;

        /// <summary>
        /// These two events share MessBoxSlaveEventArgs, matching the two methods that take
        /// identical message, title, report and percent arguments.
        /// </summary>
        event EventHandler<MessBoxSlaveEventArgs> MessageBoxSlaveEvent;
        event EventHandler<MessBoxSlaveEventArgs> ProgressDialogEvent;

        event EventHandler<MultiPurposeEventArgs> TopMessageEvent;
        event EventHandler<LatchButtonEventArgs> LatchButtonEvent;

        /// <summary>
        /// The main modal state, enable and ensure events go with the SendMainModalEvent,
        /// SendMainModalEnableEvent and SendMainModalEnsureEvent methods below.
        /// </summary>
        event EventHandler<MainModalEventArgs> MainModalStateEvent;
        event EventHandler<MainModalEnableArgs> MainModalEnableEvent;
        event EventHandler<MainModalEnableArgs> MainModalEnsureEvent;
        event EventHandler<MainButtonEventArgs> MainButtonBroadcastHandler;
        event EventHandler<GeneralSignalEventArgs> GeneralSignalEvent;
        event EventHandler<GeneralSignalPlusEventArgs> GeneralSignalPlusEvent;
        event EventHandler<SolvarixLicensingEventArgs> SolvarixLicensingEvent;
        event EventHandler<GFXselEventArgs> GFXselectedEvent;

        /// <summary>
        /// These two events use plain EventArgs, matching the argument-free SendGNSSButtonOff and
        /// SendGNSSStart.
        /// </summary>
        event EventHandler<EventArgs> GNSSButtonOffEvent;
        event EventHandler<EventArgs> GNSSStartEvent;
        event EventHandler<DataEventArgs> ActionBarEvent;
        event EventHandler<MultiPurposeEventArgs> GNSSrunningEvent;
        event EventHandler<MultiPurposeEventArgs> GNSSNumberOfSatellitesEvent;
        event EventHandler<MultiPurposeEventArgs> GNSSNotCorrectNTRIPModeEvent;
        event EventHandler<GNSSAntennaChangeEventArgs> RoverAntHtChangedEvent;

        /// <summary>
        /// SendCoords and ZoomInEvent share SendCoordsEventArgs.
        /// </summary>
        event EventHandler<SendCoordsEventArgs> SendCoords;
        event EventHandler<DataEventArgs> SendData;
        event EventHandler<CompassChangedEventArgs> AzimuthEvent;      //esc for DX pointcode
        event EventHandler<SendCoordsEventArgs> ZoomInEvent;       //DX measure
        event EventHandler<EventArgs> SignalEndSearch;

        /// <summary>
        /// ESCodeEnding_Event uses plain EventArgs even though one Send_ESCodeEnding_Event overload
        /// takes a UID.
        /// </summary>
        event EventHandler<EventArgs> ESCodeEnding_Event;
        event EventHandler<MultiPurposeEventArgs> ESChange_Event;

        event EventHandler<EventArgs> NewSurveyEvent;
        event EventHandler<EventArgs> NewSymbolsEvent;
        event EventHandler<EventArgs> NewLayersEvent;
        event EventHandler<LayersChangedEventArgs> LayersChangedEvent;
        event EventHandler<EventArgs> MainButtonUpdateEvent;
        event EventHandler<MouseCoordEventArgs> MouseDownEvent;
        event EventHandler<MultiPurposeEventArgs> GNSSProgressEvent;
        event EventHandler<GeneralSignalEventArgs> GNSSSignalEvent;

        event EventHandler<PointEventArgs> PointNumberUpdateEvent;

        /// <summary>
        /// The survey redraw has separate start and end events, so a subscriber can bracket work
        /// between them.
        /// </summary>
        event EventHandler<EventArgs> RedrawSurveyStartEvent;
        event EventHandler<EventArgs> RedrawSurveyEndEvent;
        event EventHandler<EventArgs> RedrawMapEndEvent;
        event EventHandler<EventArgs> RecreateMapViewFragment;	//(UAPlocal) to create on-UI-thread
        /// <summary>
        /// Carries RedrawMapEventArgs, in line with RedrawMap taking a mode, while the specific
        /// redraw uses MultiPurposeEventArgs.
        /// </summary>
        event EventHandler<RedrawMapEventArgs> RedrawAllGraphicsEvent;
        event EventHandler<MultiPurposeEventArgs> RedrawSpecificGraphicEvent;

        event EventHandler<MultiPurposeEventArgs> ActivateFocusGraphicEvent;
        event EventHandler<MultiPurposeEventArgs> ActivateConstructionGraphicEvent;
        event EventHandler<GISlocateGFXEventArgs> ShowMapOptionMenuEvent;
        event EventHandler<ESCodeExtendPPEventArgs> iFeatureExtendProcess;

        /// <summary>
        /// The point and line stakeout accept requests each have their own event and args type.
        /// </summary>
        event EventHandler<StakeoutAcceptEventArgs> StakeoutAccept_Event;
        event EventHandler<StakeoutLineAcceptEventArgs> StakeoutLineAccept_Event;

        event EventHandler<MultiPurposeEventArgs> StakeoutCenter;

        /// <summary>
        /// The stake progress events go with SendShowStakeProgressUI,
        /// SendStakeoutVerticalIndicatorUpdate and SendUpdateStakeoutDistance.
        /// </summary>
        event EventHandler<MultiPurposeEventArgs> ShowStakeProgressUI;
        event EventHandler<UpdateStakeProgressUIEventArgs> UpdateStakeProgressUI;
        event EventHandler<MultiPurposeEventArgs> UpdateStakeoutDistanceUI;

        event EventHandler<DataEventArgs> UpdateLoadingTextEvent;

        //GIS
        event EventHandler<GISlocateGFXEventArgs> queryGISProcess;
        /// <summary>
        /// The GIS add, incomplete-feature and existing-feature events go with the three SendGIS
        /// request methods.
        /// </summary>
        event EventHandler<MultiPurposeEventArgs> AddGISdialogEvent;
        event EventHandler<GeneralSignalPlusEventArgs> GISforIncompleteFeatureEvent;
        event EventHandler<MultiPurposeEventArgs> AddGISexistingEvent;

        event EventHandler<NotificationEventArgs> NotificationEvent;

        /// <summary>
        /// Errors are reported as an event, so a failure is only seen by whoever subscribed.
        /// </summary>
        event EventHandler<ErrorEventArgs> ErrorEvent;

        event EventHandler<EventArgs> ShowNotSupportedMessageEvent;

        event EventHandler<EventArgs> ShowCRSDialog;

        event EventHandler<MultiPurposeEventArgs> ShowSkyplot;
        event EventHandler<MultiPurposeEventArgs> NetworkStateChanged;
        event EventHandler<EventArgs> StartIMUCalibrationsOverTMMEvent;

        /// <summary>
        /// Takes the handler as a string, so the check depends on the name the implementation
        /// compares against.
        /// </summary>
        bool IsSendCoordEventHandlerRegistered(string prospectiveHandler);
        /// <summary>
        /// Has the standard event-handler signature, so it can be subscribed directly to any
        /// EventHandler.
        /// </summary>
        void ZoomChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Settable, so one caller can store the signal that another uses after a search ends.
        /// </summary>
        GeneralSignal PostSearchSignal { get; set; }

        /// <summary>
        /// The overloads build the button list from 3, 4, 6 or 8 functions. No overload exists for
        /// 5 or 7, so callers needing those counts must build the list another way.
        /// </summary>
        List<M_buttonbarfunc> prepare_MB_List(M_buttonbarfunc b0, M_buttonbarfunc b1, M_buttonbarfunc b2);
        List<M_buttonbarfunc> prepare_MB_List(M_buttonbarfunc b0, M_buttonbarfunc b1, M_buttonbarfunc b2, M_buttonbarfunc b3);
        List<M_buttonbarfunc> prepare_MB_List(M_buttonbarfunc b0, M_buttonbarfunc b1, M_buttonbarfunc b2, M_buttonbarfunc b3, M_buttonbarfunc b4, M_buttonbarfunc b5);
        List<M_buttonbarfunc> prepare_MB_List(M_buttonbarfunc b0, M_buttonbarfunc b1, M_buttonbarfunc b2, M_buttonbarfunc b3, M_buttonbarfunc b4, M_buttonbarfunc b5, M_buttonbarfunc b6, M_buttonbarfunc b7);

        /// <summary>
        /// A settable property, so the object behind it can be replaced at runtime.
        /// </summary>
        IMBmodal MBmodal { get; set; }

        //true if TS on or TS GNSS mode
        Boolean TSSOKEnabled { get; }

        /// <summary>
        /// The respond_menu methods take a single node index, a slope flag, or the stakeout button
        /// with map size and auto-scroll. Most take no arguments.
        /// </summary>
        void respond_menu_Id();
        void respond_menu_Id(int nodeIdx);
        void respond_menu_extend(Boolean slope);
        void respond_menu_chainnode();
        void respond_menu_bilatnode();
        void respond_menu_constrStart();
        void respond_menu_enterdatanode();
        void respond_menu_gpscalib();
        void respond_menu_stakeout(M_buttonbarfunc buttonfunc, List<int> mapSize, Boolean isAutoScroll);
        void respond_menu_replacegraphic();
        /// <summary>
        /// Takes the section type and whether the route is closed.
        /// </summary>
        void respond_selectroute(ReplaceSectionType RSS, Boolean IsClosed);
        void respond_menu_movenode();
        void respond_menu_splitline();

        /// <summary>
        /// The second overload adds ClearFirst, letting the caller choose whether the list replaces
        /// or adds to the current enable state.
        /// </summary>
        void SendMainModalEnableEvent(List<M_buttonbarfunc> blist, bool Enable);
        void SendMainModalEnableEvent(List<M_buttonbarfunc> blist, bool Enable, bool ClearFirst);
        /// <summary>
        /// NewFunc is passed together with the list of functions it may stand in for.
        /// </summary>
        void SendMainModalEnsureEvent(M_buttonbarfunc NewFunc, List<M_buttonbarfunc> CouldBe);
        void SendMainModalEvent(MainModalEventArgs args);

        /// <summary>
        /// The later overloads add a submode, button texts, or a target mode (SetTo) in addition to
        /// the mode to restore to.
        /// </summary>
        void SendMainModalEvent(String mess, List<M_buttonbarfunc> blist, M_buttonbarfunc latchthisone, bool updatetopstrip, MainButtonMode restoreTo);
        void SendMainModalEvent(String mess, List<M_buttonbarfunc> blist, M_buttonbarfunc latchthisone, bool updatetopstrip, MainButtonMode restoreTo, MainButtonCollectSubMode smode);
        void SendMainModalEvent(String mess, List<M_buttonbarfunc> blist, List<string> bTextlist, M_buttonbarfunc latchthisone, bool updatetopstrip, MainButtonMode restoreTo);
        void SendMainModalEvent(String mess, List<M_buttonbarfunc> blist, List<string> bTextlist, M_buttonbarfunc latchthisone, bool updatetopstrip, MainButtonMode restoreTo, MainButtonMode SetTo);
        void NotThisMethod();
        void SendMainButtonUpdate();
        void SendActionBarUpdate(bool showContent);

        /// <summary>
        /// Normal and long presses of the same button function are broadcast through separate
        /// methods.
        /// </summary>
        void BroadcastMainButtonEvent(M_buttonbarfunc bfunc);
        void BroadcastMainLongButtonEvent(M_buttonbarfunc bfunc);

        //Plättchen----------------
        //Flags
        List<graphics> LastSavedTemporaryElements { get; set; }
        /// <summary>
        /// Get-only, unlike the element list above, though the returned list can still be changed
        /// by callers.
        /// </summary>
        List<int> LastSavedTemporaryEscodeIndics { get; }
        int LatestNodeIndex { get; set; }
        Boolean SnapMapGraphics { get; set; }
        /// <summary>
        /// Settable, so an external measurement can be stored here and read by other components.
        /// </summary>
        ExternalMeasuredPoint ExternalMeasuredPoint { get; set; }

        void SendUpdateGFXselect(string selval, Object _twostr);
        bool SOFeature_Valid();
        /// <summary>
        /// SOFeature_Valid is a separate bool query, so callers can check validity before starting
        /// the stakeout service.
        /// </summary>
        void StartServiceStakeOut(StakeoutEventArgs fe);

        void UpdateStakeOutStage(StakeOutStage newstage);

        /// <summary>
        /// The total-station variant takes the coordinate separately from the node, while the GNSS
        /// variant takes only the node.
        /// </summary>
        void RemotelogStakeoutGPSpoint(gpsnode node, stakeoutoptype optype, VerifyAcceptMode acceptmode);
        void RemotelogStakeoutTSpoint(totstnnode node, coord nodecoord, stakeoutoptype optype, VerifyAcceptMode acceptmode);
        /// <summary>
        /// Returns a double computed from the given current position.
        /// </summary>
        double FillFocusStakeOut(coord currentPosition);
        void SetStakeoutCenterInMap();

        void SendShowStakeProgressUI(TopButtonMode mode);   //TopButtonMode.STAKEPROGRESS

        void SendStakeoutVerticalIndicatorUpdate(string buttonText, double actualValue, double errorLimit, M_buttonbarfunc function);
        void SendUpdateStakeoutDistance(string distanceValue);
        /// <summary>
        /// Lets callers check whether a stakeout is running before calling the other stakeout
        /// members.
        /// </summary>
        bool IsStakeoutActive();
        void ResetFocusSavedCircleValues();
        void GenerateStakeoutReport();
        /// <summary>
        /// Most store calls take an untyped data object whose type the implementation must know.
        /// StoreEnterData also takes a caller ID, and StoreAndFeatureLogNode takes an index and an
        /// averaged flag.
        /// </summary>
        void StoreBilateration(object data);
        void StoreExtend(object data);
        void StoreEnterData(object data, int callerID);
        void StoreConstruction(Object data);
        void StoreChainAndOffset(object data);
        void StoreAndFeatureLogNode(int index, bool averaged);

        /// <summary>
        /// Takes the two backup target paths and returns a string.
        /// </summary>
        string BackupFiles(string backupPdtPath, string backupRecPath);

        // Handle Line Symbol iFeature End Points Extension 
        bool HandleExtendedType(string stickyNoteKey);

        /// <summary>
        /// Takes no arguments and returns nothing, so any outcome must be observed through the
        /// events and state above.
        /// </summary>
        void ReStartModalStartBaseConfiguration();
    }
}
