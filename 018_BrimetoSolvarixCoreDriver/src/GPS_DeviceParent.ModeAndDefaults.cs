/*
 * Base behaviour for a GNSS receiver driver that concrete drivers extend by overriding its virtual
 * members. The Mode setter holds most of the logic: it stops whatever the outgoing collection mode
 * was running, stores the new mode, and writes a matching numeric code into the driver model's
 * measure settings. Both ShowRTKConfig overloads build a local correction config, from passed-in
 * parameters, a stored config or the requested menu mode, and pass it to DoShowRTKConfig. The
 * other members mostly expose fields shared with the rest of the class, or are hooks that do
 * nothing and return false, null, empty or fixed values until a subclass overrides them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;

using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Ssi.Interfaces.Gnss;

using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

using Brimeto.Solvarix.Core.Utils.Interfaces;
using Xamarin.Essentials;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Licensing.Portable;
using Brimeto.Ssi.DriverCommon.Connection;
using SiteVisionRTCM = Brimeto.Ssi.DriverCommon.Connection.SiteVisionRTCM;
using Brimeto.Ssi.DriverManagement.Core;
using Brimeto.Solvarix.Mathematics;
using Brimeto.EMPOWER.Manager.Common;
using Brimeto.EMPOWER.Common;
using Brimeto.Solvarix.CoordinateSystem;


namespace Brimeto.Solvarix.Core.Driver
{
	public partial class GPS_DeviceParent  : IDisposable, IGNSSUnit, IObservable<GNSSPositionData>, IObservable<GNSSSatelliteData>, IObservable<Model.DeviceInfo>
	{
		public CollectionMode Mode
		{
			get
			{
				return collectionMode;
			}
			// Teardown has to happen before the assignment, because the first switch reads the
			// outgoing collectionMode. For example, moving from Average to PointOutSetout calls
			// StopAveraging("SetMode") and then sets gpscoll_mode to 3. Assigning the current mode
			// again still runs both steps.
			set
			{
				// Modes not listed here, such as the default mode, need no teardown and fall
				// through without a call.
				switch (collectionMode)
				{
					case CollectionMode.Average:
						StopAveraging("SetMode");
						break;
					case CollectionMode.AcquiringPosition:
						StopAveraging("SetMode");
						break;
					//Don't call SwitchToBaseOrRover(false) here as dispose of CollectionModel.cs[CollectionModeChanging] is followed
					//by init, and this takes care of SwitchToBase/Rover
					case CollectionMode.Base:
					case CollectionMode.PointOutAzimuth:
					case CollectionMode.PointOutSetout:
						StopContinuous();
						break;
				}
				
		  collectionMode = value;

				// The stored code is Average 1, Base 2, PointOutSetout 3, PointOutAzimuth 4 and
				// AcquiringPosition 5. Any other value, including modes added to the enum later,
				// writes 0.
				switch (value)
				{
					case CollectionMode.Average:
						_gnssDriverModel.MeasureModeSettings.gpscoll_mode = 1;
						break;
					case CollectionMode.AcquiringPosition:
						_gnssDriverModel.MeasureModeSettings.gpscoll_mode = 5;
						break;
					case CollectionMode.Base:
						_gnssDriverModel.MeasureModeSettings.gpscoll_mode = 2;
						break;
					case CollectionMode.PointOutSetout:
						_gnssDriverModel.MeasureModeSettings.gpscoll_mode = 3;
						break;
					case CollectionMode.PointOutAzimuth:
						_gnssDriverModel.MeasureModeSettings.gpscoll_mode = 4;
						break;
					default:
						_gnssDriverModel.MeasureModeSettings.gpscoll_mode = 0;
						break;
				}
				UpdateSatCount( 99 /* means show no satcount */ );
			}
		}

		/// <summary>
		/// Reads and writes the xpos field directly, with no range check.
		/// </summary>
		public int Battery1Percent
		{
			get { return xpos; }
			set { xpos = value; }
		}

		/// <summary>
		/// Reads and writes the ypos field directly, with no range check.
		/// </summary>
		public int Battery2Percent
		{
			get { return ypos; }
			set { ypos = value; }
		}

		//Signals whether to show the GPS position as a map markup or not
		public bool ShowOnMap
		{
			get { return _showOnMap; }
			set { _showOnMap = value; }
		}

		//The holder for this device of the latest received corrections
		public XList CorrXlist
		{
			// Read-only: callers get the correctionsTwoWayXlist reference held by this device and
			// cannot swap it from outside.
			get { return correctionsTwoWayXlist; }
		}

		//The holder for this device of the GPS configuration params
		public GPS_CorrCombined_params CorrectionParams
		{
			get
			{
				return CorrParams;
			}
			set
			{
				CorrParams = value;
			}
		}

		/// <summary>
		/// Together with CoordStore, exposes the dumppos array and the dumpposcnt counter, with no
		/// bounds check between the two.
		/// </summary>
		public int CoordStoreMostRecent
		{
			get { return dumpposcnt; }
			set { dumpposcnt = value; }
		}

		public coord[] CoordStore
		{
			get { return dumppos; }
			set { dumppos = value; }
		}
		
		/// <summary>
		/// Reads from oldnode, whereas HasValidPosition inspects node. The two may describe
		/// different fixes.
		/// </summary>
		public earthcoord EarthCoord
		{
			get { return oldnode.grec.wgs84; }
		}

		public virtual List<radiotype> RadioTypeList
		{
			get
			{
				// A new list is built on every read, so changes a caller makes to it never reach
				// the driver. Subclasses override this to list the radios they support.
				return new List<radiotype>
				{
					radiotype.T900_solvarix,
					radiotype.T900_linkup
				};
			}
		}

		public virtual List<streamtype> StreamTypeList
		{
			get
			{
				// As with RadioTypeList, each read returns a fresh list, so callers may change it
				// freely.
				return new List<streamtype>
				{
					streamtype.SiteVision_Europe,
					streamtype.SiteVision_Custom,
					streamtype.SiteVision
				};
			}
        }

        #region BaseStation
        public virtual int StartBaseStation(EarthCoordinateModel baseEarthCoordinateModel, CoordinateModel baseCoordinateModel, int baseIndex)
        {
            // -1 is the base result, meaning no base station was started. Drivers that support a
            // base override this.
            return -1;
        }
		public virtual string GetBaseStationInformations()
        {
			return String.Empty;
        }
#endregion


#region RawMenu

		public bool RawModeEnabled
		{
			get
			{
				// supportsRaw is false in this class, so raw mode reads as off unless a subclass
				// enables support, whatever gpscoll_storeraw holds.
				if (!supportsRaw)
					return false;
				return _gnssDriverModel.gpscoll_storeraw;
			}
		}

#endregion
	
	
		public double RTKage
		{
			get { return rtkage; }
		}
		public bool HasValidPosition()
		{
			// Only QualityError and QualityNA count as invalid; any other quality value, however
			// poor, is treated as a valid position.
			if (node.grec.quality == GpsQuality.QualityError || node.grec.quality == GpsQuality.QualityNA)
				return false;
			return true;
		}

		public bool RTCMOnlineTransformationEnabled
		{
			get
			{
				return rtcmOnlineTransformationEnabled;
			}
			set
			{
				// The flag is mirrored into the NTRIP section of the current correction params, so
				// CorrParams and its NTRIP part must be non-null or the assignment throws.
				rtcmOnlineTransformationEnabled = value;
				CorrectionParams.NTRIP.UseRTCMOnlineTransformation = rtcmOnlineTransformationEnabled;
			}
		}

		public virtual gpsmanufacturer GPS_manufacturer()
		{
			return gpsmanufacturer.none;
		}
		public virtual GpsModel GPS_model()
		{
			return GpsModel.MOD_GENERIC;
		}

		public virtual void ForceCOMport(string portname, comparams portparams)
		{
		}
		
		///Used for testing of comms methods of connecting to a different receiver than that first set up for connection
		public virtual void ForceConnection(BrimetoPrecisionSDKparams param)
		{
			// Copies the given values into the existing parameter object instead of replacing the
			// reference, so any holder of brimetoParams sees the change.
			brimetoParams.CopyFrom(param);
		}

        public void SetSsiCommunicator(object communicator)
		{
			// A plain cast: passing an object that is not an ICommunicator throws
			// InvalidCastException, while null is stored as null.
			_communicator = (Ssi.Connection.ICommunicator)communicator;
		}

		public virtual void ClearLastMode()
		{
		}
		
#region MenuItems

		public virtual void RestartIMU()
		{
		}
		public virtual bool StartGPS()
		{
			// The base driver cannot run a receiver. It resets the mock-location, stop and
			// bad-comms flags, marks the model as not running, tells the user the system is
			// unconfigured, and reports failure.
			_intaface.AndroidMockLocationConnected = false;
			instop = false;
			badcomms = false;
			_gnssDriverModel.Running = false;
			ShowMessageBox("GPS_DeviceParent", "GNSS system unconfigured");
			return false;
		}
		public virtual bool CanStopGps()
		{
			return false;
		}
		public virtual void StartCorrections()
		{
			// Only flips connectedcorr here. Subclasses that really open a correction link
			// override both this and StopCorrections.
			connectedcorr = true;
		}
		public virtual void StopCorrections()
		{
			connectedcorr = false;
		}
		public virtual bool RTXInitKnownPoint(earthcoord wgs84)
		{
			return false;
		}
		public virtual SourceTable GetSourceTable(string IPadd, string prt)
		{
			// Null is the base answer, so callers must handle a missing source table.
			// givesSourceTable returns false here as well.
			return null;
		}
		public virtual void ShowConfig(Object sender)
		{
			// Shows a translated message looked up by its id, rather than a configuration screen.
			ShowMessageBox("", _translationManager.GetTranslationFromId("_messBx085"));
		}

		public virtual void SetUpdateRate(bool isfast)
		{
		}
		
		public virtual void ShowTestConfig()
		{
		}

		public virtual void ShowRTKConfig(GPS_CorrectionMode mode, 
			GPS_CorrCombined_params param, string configname, string savename)
		{
			Model.GPS_CorrCombined_params config = default(Model.GPS_CorrCombined_params);
			GpsCorrectionMode savemode = default(GpsCorrectionMode);
			
			// The mode is logged at three points so the effect of the MODE_S_SWITCH mapping can be
			// traced in diagnostics.
			_diagnostics.GNSSDiagnostics("*****PLACE 1 Local mode variable=" + mode.ToString());

			// A fresh object is built and filled from param with CopyFrom, so DoShowRTKConfig
			// works on this local config rather than on the caller's reference.
			config = new GPS_CorrCombined_params("unset", GpsCorrectionMode.Unknown);
			config.CopyFrom(param);
			
			_diagnostics.GNSSDiagnostics("*****PLACE 2 Local mode variable=" + mode.ToString());
			
			// MODE_S_SWITCH takes its mode from the copied config. Each stored correction mode
			// maps to its menu mode, and an unknown value falls back to GPRS (NTRIP). The mapped
			// mode only reaches the diagnostics line; DoShowRTKConfig receives the config alone.
			if (mode == GPS_CorrectionMode.MODE_S_SWITCH)
			{
				savemode = config.mode;
				switch (savemode)
				{
				case GpsCorrectionMode.MobileRTK: mode = GPS_CorrectionMode.GSM; break;
				case GpsCorrectionMode.Radio: mode = GPS_CorrectionMode.RADIO; break;
				case GpsCorrectionMode.CorrectionsService: mode = GPS_CorrectionMode.RTX; break;
				case GpsCorrectionMode.SBAS: mode = GPS_CorrectionMode.SBAS; break;
				case GpsCorrectionMode.NTRIP: mode = GPS_CorrectionMode.GPRS; break;
				case GpsCorrectionMode.DirectIp: mode = GPS_CorrectionMode.DirectIp; break;
				case GpsCorrectionMode.BrimetoHub: mode = GPS_CorrectionMode.BrimetoHub; break;
				default: mode = GPS_CorrectionMode.GPRS; break;
				}
			}
			
			_diagnostics.GNSSDiagnostics("*****PLACE 3 Local mode variable=" + mode.ToString());
			
			DoShowRTKConfig(config, configname, savename);
		}

		public virtual void ShowRTKConfig(GPS_CorrectionMode mode, 
			string configname, string savename)
		{
			Model.GPS_CorrCombined_params config = default(Model.GPS_CorrCombined_params);
			GpsCorrectionMode savemode = default(GpsCorrectionMode);
			
			//Always allow loading of stored config
			int cfgnum = GetConfigNumberFromName(configname);

			config = new GPS_CorrCombined_params("unset", GpsCorrectionMode.Unknown);
			
			// Any negative number from GetConfigNumberFromName is read as "no stored config" and
			// leads to a config built from the requested mode.
			if (cfgnum >= 0)
			{
				//reloading from stored config
                config.CopyFrom(LoadRealTimeConfig(cfgnum));

			}
			else
			{
				// Modes with no case here, MODE_S_SWITCH included, leave the fresh config at
				// GpsCorrectionMode.Unknown. The switch below then maps Unknown to GPRS (NTRIP).
				switch (mode)
				{
				// Example: GSM with no stored config produces a config with mode MobileRTK, and
				// mode itself stays GSM for the later diagnostics line.
				case GPS_CorrectionMode.GPRS:
					_diagnostics.GNSSDiagnostics("*****PLACE 1 Setting to NTRIP in ShowRTKConfig(" +
						mode.ToString() + "," + configname + "," + savename + ")");
					config.mode = GpsCorrectionMode.NTRIP;
					break;
				case GPS_CorrectionMode.DirectIp:
					_diagnostics.GNSSDiagnostics("*****PLACE 1 Setting to DirectIp in ShowRTKConfig(" +
						mode.ToString() + "," + configname + "," + savename + ")");
					config.mode = GpsCorrectionMode.DirectIp;
					break;
				case GPS_CorrectionMode.GSM:
					_diagnostics.GNSSDiagnostics("*****PLACE 1 Setting to GSM in ShowRTKConfig("
						+ mode.ToString() + "," + configname + "," + savename + ")");
					config.mode = GpsCorrectionMode.MobileRTK;
					break;
				case GPS_CorrectionMode.RADIO:
					_diagnostics.GNSSDiagnostics("*****PLACE 1 Setting to RADIO in ShowRTKConfig("
						+ mode.ToString() + "," + configname + "," + savename + ")");
					config.mode = GpsCorrectionMode.Radio;
					break;
				case GPS_CorrectionMode.SBAS: //SBAS
					_diagnostics.GNSSDiagnostics("*****PLACE 1 Setting to SBAS in ShowRTKConfig(" +
						mode.ToString() + "," + configname + "," + savename + ")");
					config.mode = GpsCorrectionMode.SBAS;
					break;
				case GPS_CorrectionMode.RTX: //RTX
					_diagnostics.GNSSDiagnostics("*****PLACE 1 Setting to RTX in ShowRTKConfig(" +
						mode.ToString() + "," + configname + "," + savename + ")");
					config.mode = GpsCorrectionMode.CorrectionsService;
					break;
				case GPS_CorrectionMode.BrimetoHub:
					_diagnostics.GNSSDiagnostics("*****PLACE 1 Setting to BrimetoHub in ShowRTKConfig(" +
						mode.ToString() + "," + configname + "," + savename + ")");
					config.mode = GpsCorrectionMode.BrimetoHub;
					break;
				}
			}
			
			_diagnostics.GNSSDiagnostics("*****PLACE 2 Local mode variable=" + mode.ToString());
			
			// Example: MODE_S_SWITCH loading a stored Radio config makes mode RADIO. With no
			// stored config the mode is Unknown, so it becomes GPRS.
			if (mode == GPS_CorrectionMode.MODE_S_SWITCH)
			{
				savemode = config.mode;
				switch (savemode)
				{
				case GpsCorrectionMode.MobileRTK: mode = GPS_CorrectionMode.GSM; break;
				case GpsCorrectionMode.Radio: mode = GPS_CorrectionMode.RADIO; break;
				case GpsCorrectionMode.CorrectionsService: mode = GPS_CorrectionMode.RTX; break;
				case GpsCorrectionMode.SBAS: mode = GPS_CorrectionMode.SBAS; break;
				case GpsCorrectionMode.DirectIp: mode = GPS_CorrectionMode.DirectIp; break;
				case GpsCorrectionMode.NTRIP: mode = GPS_CorrectionMode.GPRS; break;
				case GpsCorrectionMode.BrimetoHub: mode = GPS_CorrectionMode.BrimetoHub; break;
				default: mode = GPS_CorrectionMode.GPRS; break;
				}
			}
			
			_diagnostics.GNSSDiagnostics("*****PLACE 3 Local mode variable=" + mode.ToString());
			
			DoShowRTKConfig(config, configname, savename);
		}

		public virtual void ShowAboutBox()
		{
		}

		public virtual Model.DeviceInfo GetInfo(bool handleStopOutside)
		{
			// Always clears _handleStopOutside before returning the cached deviceInfo.
			_handleStopOutside = false;
			return deviceInfo;
		}

		public virtual Model.DeviceInfo GetInfo()
		{
			// Returns the cached deviceInfo object and queries nothing on the receiver.
			return deviceInfo;
		}
		
		public virtual string GetPFSDKcomport()
		{
			return "";
		}

		public virtual void ChangedRealTimeConfig(int configindex, string configname,
		GpsCorrectionMode oldmode)
		{
		}

		/// <summary>
		/// Mode changes rely on this being called during re-initialisation rather than from the
		/// Mode setter.
		/// </summary>
		public virtual void SwitchToBaseOrRover(bool isRover)
		{
			//Default nothing to be done, 
		}

		public virtual void ForceBTunpair()
		{
		}

		public virtual void StartRaw(int nodeindex)
		{
		}

		public virtual void EndRawNormal()
		{
		}

		public virtual void EndRawAveraged(int nodeindex)
		{
		}

		public virtual void EndRawUnwanted(string caller)
		{
		}

		public virtual void RawCleanup(int currentnodeindex)
		{
		}

		public virtual void ScanBluetoothDevices()
		{
		}

		public virtual bool ConnectBluetoothDevice()
		{
			return false;
		}

		public virtual bool DisconnectBluetoothDevice()
		{
			return false;
		}
		
		//Applicable for connections made over Bluetooth where we have the choice of profile
		public virtual int GetBluetoothProfileChannel(string address)
		{
			// 0 is the base channel, returned for any address.
			return 0;
		}

		public virtual bool StartTransparentMode()
		{
			return false;
		}
		
		public virtual bool StopTransparentMode()
		{
			return false;
		}

		public virtual bool GetModemResponse(string commandString, string waitString,
			bool clearStrings, bool ignoreOK, int timeout, out string returnString)
		{
			// The out string is set to empty before returning false, so callers that skip the
			// return value still read a non-null string.
			returnString = "";
			return false;
		}

		public virtual bool SendDataToBluetooth(string commandString, int timeout)
		{
			return false;
		}

		public virtual void GetGSMPortlist()
		{
		}

		public virtual void SetAntenntaHeightToReceiver()
		{
		}
		
		public virtual List<string> GetAllRadioFrequencies(out int minChannel, out int maxChannel )
		{
			// The out range is fixed at channels 1 to 4, but the list returned is null, so callers
			// must check it before use.
			minChannel = 1;
			maxChannel = 4;
			return null;
		}		
		public virtual bool ShowMessageShutDownReceiver
		{
			get { return _showMessageShutDownReceiver; }
			set { _showMessageShutDownReceiver = value; }
		}
		public virtual bool SkyPlotActive
		{
			get { return skyplotactive; }
			set { skyplotactive = value; }
		}
	public virtual bool BubbleActive
		{
			get { return bubbleactive; }
			set { bubbleactive = value; }
		}


#endregion //MenuItems
		
		/// <summary>
		/// The capability flags here return false in this base class, so the features they gate
		/// stay hidden until a subclass overrides the flag that applies to it.
		/// </summary>
		public virtual bool BrimetoPrecisionSDK			{ get { return false; } }
		public virtual bool supportsRaw					{ get { return false; } }
		public virtual bool supportsRefMode		 		{ get { return false; } }
		public virtual bool supportsGSM		   			{ get { return false; } }
		public virtual bool supportsGSMExternal  		{ get { return false; } }
		public virtual bool supportsGSMoverBluetooth	{ get { return false;} } 
		public virtual bool supportsGSMoverCable		{ get { return false;} } 
		public virtual bool supportsGPRS	    		{ get { return false; } }
		public virtual bool supportsGPRSExternal    	{ get { return false; } }
		public virtual bool supportsRADIO				{ get { return false; } }
		public virtual bool supportsRADIOExternal   	{ get { return false; } }
		public virtual bool supportsSBAS	        	{ get { return false; } }
		public virtual bool supportsRTX	        		{ get { return false; } }
		public virtual bool supportsCatalyst	    	{ get { return false; } }
		public virtual bool supportsBubble				{ get { return false; } }
		public virtual bool supportsMagnetometer		{ get { return false; } }
		public virtual bool supportsIMU					{ get { return false; } }
		public virtual bool supportsMobileAtController 	{ get { return false; } }

        public virtual bool SupportsBase { get { return false; } }



		/// <summary>
		/// Passes straight through to the driver model's gpselevmask, with no unit conversion or
		/// range check at this level.
		/// </summary>
		public virtual double elevmask			        {set{_gnssDriverModel.gpselevmask = value;} get{ return _gnssDriverModel.gpselevmask;}
        }
		public virtual bool gives2Drms		    	    { get { return false; } }
		public virtual bool givesSourceTable	    	{ get { return false; } }
		/// <summary>
		/// RTconfigprefix defaults to this value, so overriding configprefix also changes the
		/// real-time config prefix unless RTconfigprefix is overridden too.
		/// </summary>
		public virtual string configprefix				{ get { return "GPSGEN"; } }

		public virtual string RTconfigprefix				{ get { return this.configprefix; } }
		public virtual bool allowPDAwirelessManager	    { get{return false;}}

		/// <summary>
		/// No antenna offset in the base driver: 0 metres.
		/// </summary>
		public virtual double AntennaHeightOffsetMetres	     { get{return 0;}}
        public virtual bool RunningProcess				     {get{return false;}}
        public virtual bool BluetoothDirect				     {get{return false;}}
		public virtual bool SupportsSensor				     {get{return false;}}
		public virtual bool AllowedInElements		         {get{return false;}}

		//Info from bubble
		public CompensatorReading BubbleValues
		{
			get
			{
				// Both get and set take lockobject, so reads and writes of bubbleReading are
				// serialised with any other code that locks the same object.
				lock(lockobject)
				{
					return bubbleReading;
				}
			}
			set
			{
				lock(lockobject)
				{
					bubbleReading = value;
				}
		  }
	    }

        
}

      

}
