/*
 * Moves the application's settings between the key-value store reached through config and the
 * in-memory models. Load fills Model.Model.Instance and the managers resolved from
 * DependencyManager with stored values, or with fixed defaults where a key is absent. Save writes
 * the same fields back. Keys are ConfigurationKeyEnum member names or literal strings, and GNSS
 * device keys are built from a prefix, a name and a suffix obtained from the ISolvarix passed in.
 * Load's steps run in an order that matters, because later readers use the units and projection
 * that earlier steps set. Save raises config.inhibitsave for the whole batch, and most save
 * helpers repeat the same raise-and-restore pattern so they can also be called alone.
 */
using System;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.IDiagnostics.Types;


namespace Brimeto.Solvarix.Core.Base
{
    /// <summary>
    /// All members are static, so the solvarix field below holds the value passed to whichever of
    /// Load or Save ran last.
    /// </summary>
    public static class ModelSerialiser
    {
        /// <summary>
        /// Set at the start of Load and Save. It is read by PS_ReadFromConfig, the DGPS key
        /// builders, loadGNSScommon, loadSolvarixGNSSCollect and the device save helpers. A public
        /// helper called without a prior Load or Save uses whatever an earlier call left here,
        /// which is null before any call.
        /// </summary>
        private static ISolvarix solvarix;
        /// <summary>
        /// Checked only by Save. While false, the default for a static bool, Save writes every
        /// setting. When true, Save only records solvarix and writes nothing.
        /// </summary>
        private static bool resetonly;

        /// <summary>
        /// Reads every setting into the models, falling back to defaults for missing entries. The
        /// solvarix argument may be null; the steps that call it directly assume it is not.
        /// </summary>
        public static void Load(ISolvarix solvarix)
        {
            // Stored before any step runs, because the GNSS key builders and the pole-height
            // defaults read this field rather than the parameter.
            ModelSerialiser.solvarix = solvarix;

            // Each lookup follows one shape. FindEntry takes the field by ref and returns whether
            // the key exists. On a hit, the empty statement keeps what FindEntry wrote; on a miss,
            // the else branch assigns the default. Because the default is assigned explicitly, the
            // result does not depend on what FindEntry leaves in the ref when the key is absent.
            if (config.FindEntry("SOF_Allow", ref Model.Model.Instance.ApplicationManager.AllowFeatureStakeout))
                ;
            else
                Model.Model.Instance.ApplicationManager.AllowFeatureStakeout = false;

            // temp is shared by the unit and mode lookups below, and each of them assigns it on
            // both the hit and the miss path before the cast.
            int temp = 0;
            if (config.FindEntry(ConfigurationKeyEnum.AngleUnit.ToString(), ref temp))
                ;
            else
                temp = (int)angleunittype.DMS;
            // The int is cast without a range check, so a stored number outside angleunittype
            // still becomes an angleunittype value, one that matches no named member.
            Model.Model.Instance.UnitManager.angleunit = (angleunittype)temp;

            if (config.FindEntry(ConfigurationKeyEnum.DistanceUnit.ToString(), ref temp))
                ;
            else
                temp = (int)DistUnitType.Metric;
            // Set here first, and loadGNSSprojection sets it again from the same key and default.
            // loadStakeoutTolerances reads distanceunit after both assignments to choose between
            // the feet and metric tables.
            Model.Model.Instance.UnitManager.distanceunit = (DistUnitType)temp;

            // The two tolerance loaders write straight into CalibrationModel fields by ref and
            // share no state with the GNSS steps that follow.
            loadTStolerances();

            loadGNSStolerances();

            // Runs before UpdateProjPreset, so that call sees the preset and survey selections
            // just loaded.
            loadGNSSprojection();

            // Skipped when no ISolvarix was given, leaving the projection preset as loaded,
            // without this update.
            if (solvarix != null)
                solvarix.UpdateProjPreset();

            // Runs after both distanceunit assignments, so FEET and USFEET units get thresholds
            // converted from feet and feet-based tolerance defaults.
            loadStakeoutTolerances();

            // loadGNSScommon and loadSolvarixGNSSCollect both read the rover pole height and IS
            // offset. The later call wins, and both call solvarix.IsInVeKosNrw without a null check.
            loadGNSScommon();

            // This also loads the base device.
            loadSolvarixGNSSDevice();

            // Fills the RMS colour limits, fix mode, elevation mask and one-sigma flag on the
            // shared IGNSSDriverModel; this step does not touch solvarix.
            loadSolvarixGNSSQuality();

            // Besides the per-mode collect settings, this raises SendRoverAntHtChangedEvent(0)
            // once the pole height is in place, provided solvarix is not null.
            loadSolvarixGNSSCollect();

            // The DGPS key depends on solvarix.GNSSUnit, so the value loaded here belongs to the
            // unit type that is present when Load runs.
            loadSolvarixGNSSDGPS();

            // Unlike the device loaders, this reads fixed keys with no make or model suffix, so a
            // single base radio setup serves every base receiver.
            loadSolvarixGNSSBaseRadio();

            // The drawing defaults that follow are fixed numbers: a search radius of 10, 0.2 for
            // arc element size and blend scale, 100 for blend arc radius, and 1 for end caps.
            if (config.FindEntry(ConfigurationKeyEnum.PixelSearchMeter.ToString(), ref Model.Model.Instance.ApplicationManager.searchradiusMeter))
                ;
            else
                Model.Model.Instance.ApplicationManager.searchradiusMeter = 10;

            if (config.FindEntry(ConfigurationKeyEnum.arcelementsize.ToString(), ref Model.Model.Instance.StoreManager.arcelementsize))
                ;
            else
                Model.Model.Instance.StoreManager.arcelementsize = 0.2;
            if (config.FindEntry(ConfigurationKeyEnum.blendelementscale.ToString(), ref Model.Model.Instance.StoreManager.blendelementscale))
                ;
            else
                Model.Model.Instance.StoreManager.blendelementscale = 0.2;
            if (config.FindEntry(ConfigurationKeyEnum.blendarcradius.ToString(), ref Model.Model.Instance.StoreManager.blendarcradius))
                ;
            else
                Model.Model.Instance.StoreManager.blendarcradius = 100;
            if (config.FindEntry(ConfigurationKeyEnum.blendautoradius.ToString(), ref Model.Model.Instance.StoreManager.blendautoradius))
                ;
            else
                Model.Model.Instance.StoreManager.blendautoradius = true;
            if (config.FindEntry(ConfigurationKeyEnum.blendendcaps.ToString(), ref Model.Model.Instance.StoreManager.blendendcaps))
                ;
            else
                Model.Model.Instance.StoreManager.blendendcaps = 1;
            // The three style indices and pointindex all fall back to 0 when their keys are
            // absent.
            if (config.FindEntry(ConfigurationKeyEnum.layerindex.ToString(), ref Model.Model.Instance.StoreManager.LayerIndex))
                ;
            else
                Model.Model.Instance.StoreManager.LayerIndex = 0;
            if (config.FindEntry(ConfigurationKeyEnum.linestyleindex.ToString(), ref Model.Model.Instance.StoreManager.LineStyleIndex))
                ;
            else
                Model.Model.Instance.StoreManager.LineStyleIndex = 0;
            if (config.FindEntry(ConfigurationKeyEnum.areastyleindex.ToString(), ref Model.Model.Instance.StoreManager.AreaStyleIndex))
                ;
            else
                Model.Model.Instance.StoreManager.AreaStyleIndex = 0;
            if (config.FindEntry(ConfigurationKeyEnum.pointindex.ToString(), ref Model.Model.Instance.StoreManager.pointindex))
                ;
            else
                Model.Model.Instance.StoreManager.pointindex = 0;
            // quickdraw_level falls back to 15 and PtLevelDecimals to 1 when absent; the stored
            // ints are copied without a range check.
            if (config.FindEntry(ConfigurationKeyEnum.QDthreshold.ToString(), ref Model.Model.Instance.ApplicationManager.quickdraw_level))
                ;
            else
                Model.Model.Instance.ApplicationManager.quickdraw_level = 15;
            if (config.FindEntry(ConfigurationKeyEnum.Ptleveldec.ToString(), ref Model.Model.Instance.ApplicationManager.PtLevelDecimals))
                ;
            else
                Model.Model.Instance.ApplicationManager.PtLevelDecimals = 1;
            if (config.FindEntry(ConfigurationKeyEnum.shownodes.ToString(), ref Model.Model.Instance.ApplicationManager.shownodes))
                ;
            else
                Model.Model.Instance.ApplicationManager.shownodes = true;

            // Any stored number outside the listed modes falls to MANUAL. This keeps polarmode a
            // known value even when the stored int is not.
            temp = (int)rangefindermode.MANUAL;
            if (config.FindEntry(ConfigurationKeyEnum.Polarmode.ToString(), ref temp))
                ;
            else
                temp = (int)rangefindermode.MANUAL;
            switch ((rangefindermode)temp)
            {
                case rangefindermode.Stakeout:
                    Model.Model.Instance.ApplicationManager.polarmode = rangefindermode.Stakeout;
                    break;
                case rangefindermode.StakeoutVerify:
                    Model.Model.Instance.ApplicationManager.polarmode = rangefindermode.StakeoutVerify;
                    break;
                case rangefindermode.Floating:
                    Model.Model.Instance.ApplicationManager.polarmode = rangefindermode.Floating;
                    break;
                default:
                    Model.Model.Instance.ApplicationManager.polarmode = rangefindermode.MANUAL;
                    break;
            }


            // temp still holds the polar value here. Bilateration accepts only Stakeout and
            // StakeoutVerify besides MANUAL; a stored Floating becomes MANUAL.
            if (config.FindEntry(ConfigurationKeyEnum.Bilaterationmode.ToString(), ref temp))
                ;
            else
                temp = (int)rangefindermode.MANUAL;
            switch ((rangefindermode)temp)
            {
                case rangefindermode.Stakeout:
                    Model.Model.Instance.ApplicationManager.bilaterationmode = rangefindermode.Stakeout;
                    break;
                case rangefindermode.StakeoutVerify:
                    Model.Model.Instance.ApplicationManager.bilaterationmode = rangefindermode.StakeoutVerify;
                    break;
                default:
                    Model.Model.Instance.ApplicationManager.bilaterationmode = rangefindermode.MANUAL;
                    break;
            }

            // sTemp starts as "Feature", so a miss that leaves the ref untouched still ends up in
            // the feature branch below.
            string sTemp = "Feature";
            if (!config.FindEntry("CollectMode", ref sTemp))
                Model.Model.Instance.ApplicationManager.FeatureCollect = true;
            // This comparison decides FeatureCollect on every path and overrides the assignment
            // just above it. Only text equal to NUMBER after ToUpper, such as "Number" or
            // "number", clears the flag; any other text sets it. Save writes "Feature" or
            // "Number", which round-trips through this test.
            if (sTemp.ToUpper().Equals("NUMBER"))
                Model.Model.Instance.ApplicationManager.FeatureCollect = false;
            else
                Model.Model.Instance.ApplicationManager.FeatureCollect = true;

            // Runs after the unit and mode steps and uses the FindEntry overload that returns the
            // value or the given default in one call.
            loadProjectionReduction();

            // The literal keys for the two startup flags match the literals Save writes, so both
            // flags round-trip; each defaults to true.
            if (config.FindEntry("ShowAtStartup_CS", ref Model.Model.Instance.ApplicationManager.crsOnStartup))
                ;
            else
                Model.Model.Instance.ApplicationManager.crsOnStartup = true;

            if (config.FindEntry("ShowAtStartup_Wizard", ref Model.Model.Instance.ApplicationManager.wizardOnStartup))
                ;
            else
                Model.Model.Instance.ApplicationManager.wizardOnStartup = true;

            // keepDisplayOn defaults to true when its key is absent.
            if (config.FindEntry(ConfigurationKeyEnum.KeepDisplayOn.ToString(), ref Model.Model.Instance.ApplicationManager.keepDisplayOn))
                ;
            else
                Model.Model.Instance.ApplicationManager.keepDisplayOn = true;

            // Starts empty. On a miss, the enum is first set to On, and then the string property
            // is assigned on both paths. Save writes CameraFlashMode.ToString(), so a stored value
            // is an enum member name.
            string cameraFlashMode = string.Empty;
            if (!Brimeto.Solvarix.Tools.config.FindEntry(ConfigurationKeyEnum.CameraFlashMode.ToString(), ref cameraFlashMode))
            {
                Model.Model.Instance.CameraModeManager.CameraFlashMode = CameraFlashMode.On;
            }
            Model.Model.Instance.CameraModeManager.CameraFlashModeString = cameraFlashMode;

            // There is no fallback here, so if the key is absent the field keeps whatever it held
            // before Load. The literal key equals
            // ConfigurationKeyEnum.UseScrollThreshold.ToString(), which Save uses, because an
            // enum's ToString yields the member name.
            config.FindEntry("UseScrollThreshold", ref Model.Model.Instance.ApplicationManager.useScrollThreshold);
            // A value of 0 doubles as "not set". Only a nonzero value read into temp2 replaces
            // mapScrollThreshold: a stored 2.5 replaces it, while a stored 0 leaves the previous
            // threshold in place.
            double temp2 = 0;
            config.FindEntry("ScrollThreshold", ref temp2);
            if (!temp2.Equals(0))
                Model.Model.Instance.ApplicationManager.mapScrollThreshold = temp2;

            // Keeps the in-memory flag so that a miss restores it, leaving testSettings as it was
            // before Load instead of forcing a fixed default.
            bool newValueTestSettings = Model.Model.Instance.ApplicationManager.testSettings;
            if (config.FindEntry(ConfigurationKeyEnum.ApplyTestSettings.ToString(), ref Model.Model.Instance.ApplicationManager.testSettings))
                ;
            else
                Model.Model.Instance.ApplicationManager.testSettings = newValueTestSettings;

            // The logging flags load on every call, whatever the value of testSettings.
            loadLoggingConfig();

            // allowExitWithoutSave and the TestConfig flags are read only when testSettings is
            // true; otherwise they keep their in-memory values. Save applies the same condition
            // when writing them.
            if (Model.Model.Instance.ApplicationManager.testSettings == true)
            {
                loadSolvarixTestConfig();
            }

            // The map view state loads last; no earlier step in Load reads MapSettingModel.
            LoadAndroidMapSettings();
        }

        public static void loadProjectionReduction()
        {
            // Resolved from DependencyManager rather than Model.Model.Instance. Save resolves the
            // same registration when it writes these three keys.
            ICoordinateSystemManager model = DependencyManager.Get<ICoordinateSystemManager>();

            model.projectionreduction = config.FindEntry(ConfigurationKeyEnum.ProjectionReduction.ToString(), true);
            int temp = config.FindEntry(ConfigurationKeyEnum.AreaHeightReductionType.ToString(), 0);
            // Enum.IsDefined guards the cast, so an int that names no AreaHeightReductionType
            // member becomes None rather than an unnamed enum value.
            if (Enum.IsDefined(typeof(AreaHeightReductionType), temp))
                model.areaHeightReductionType = (AreaHeightReductionType)temp;
            else
                model.areaHeightReductionType = AreaHeightReductionType.None;
            model.areaReductionHeight = config.FindEntry(ConfigurationKeyEnum.AreaReductionHeight.ToString(), 0.0);
        }

        public static void loadSolvarixGNSSDevice()
        {
            // The rover and base loaders both resolve IGNSSDriverModel from DependencyManager and
            // fill the same registered object.
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();

            // temp is reused for make, model and antenna. Each is cast without a range check, so
            // an unknown stored number stays as an unnamed enum value.
            int temp = 0;
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_make.ToString(), ref temp))
                model.gps7_manu = (gpsmanufacturer)temp;
            else
                model.gps7_manu = gpsmanufacturer.none;

            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_model.ToString(), ref temp))
                model.gps7_model = (GpsModel)temp;
            else
                model.gps7_model = GpsModel.Undefined;
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_extAntenna.ToString(), ref temp))
                model.gps7_extAntenna = (TrotterGnssAntenna)temp;
            else
                model.gps7_extAntenna = TrotterGnssAntenna.Intern;

            // The key suffix comes from the make and model just assigned, so this call must stay
            // after those two assignments. A null result from a failed read is stored in
            // TrmPSDK_GNSS as it is.
            model.TrmPSDK_GNSS = PS_ReadFromConfig(model.gps7_manu, model.gps7_model, false);

            // Runs after the rover, so the base parameters land in TrmPSDK_BaseGNSS, read from
            // their "Base"-prefixed keys.
            loadSolvarixGNSSBaseDevice();
        }

        public static void loadSolvarixGNSSBaseDevice()
        {
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();

            int temp = 0;
            // Unlike the rover, whose make defaults to none, the base make and model default to a
            // named receiver pair.
            if (config.FindEntry(ConfigurationKeyEnum.BaseGPSP7_make.ToString(), ref temp))
                model.gps7_basemanu = (gpsmanufacturer)temp;
            else
                model.gps7_basemanu = gpsmanufacturer.KolidaExtNetrixMc03;

            if (config.FindEntry(ConfigurationKeyEnum.BaseGPSP7_model.ToString(), ref temp))
                model.gps7_basemodel = (GpsModel)temp;
            else
                model.gps7_basemodel = GpsModel.KolidaExtMC03;
            // Passing true makes every parameter key read for the base carry the "Base" prefix.
            model.TrmPSDK_BaseGNSS = PS_ReadFromConfig(model.gps7_basemanu, model.gps7_basemodel, true);
        }


        public static void loadSolvarixGNSSBaseRadio()
        {
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();

            int temp = 0;
            // Each of the four BaseRadioParams fields is assigned on both paths, so none keeps a
            // value from before Load.
            if (config.FindEntry(ConfigurationKeyEnum.BaseGPS_RadioType.ToString(), ref temp))
                model.BaseRadioParams.radioType = (radiotype)temp;
            else
                model.BaseRadioParams.radioType = radiotype.none;

            if (config.FindEntry(ConfigurationKeyEnum.BaseGPS_RadioInternal.ToString(), ref model.BaseRadioParams.UseInternal))
                ;
            else
                model.BaseRadioParams.UseInternal = false;

            if (config.FindEntry(ConfigurationKeyEnum.BaseGPS_RadioStream.ToString(), ref temp))
                model.BaseRadioParams.stream = (streamtype)temp;
            else
                model.BaseRadioParams.stream = streamtype.Csd;

            // A missing channel becomes -1, which differs from the channel default of 1 used in
            // PS_ReadFromConfig.
            if (config.FindEntry(ConfigurationKeyEnum.BaseGPS_RadioChannel.ToString(), ref temp))
                model.BaseRadioParams.channel = temp;
            else
                model.BaseRadioParams.channel = -1;
        }

        /// <summary>
        /// Builds a parameter object from keys of the form prefix + name + suffix. The prefix is
        /// "Base" for the base device and empty for the rover; the suffix comes from
        /// solvarix.GNSSconfigsuffix for the make and model. For example, a base with suffix S
        /// reads its port from "BaseTRM_port" followed by S. Missing keys get fixed defaults: port
        /// -1, channel 1, network id 1, IP port 5018, and empty strings for most text fields.
        /// </summary>
        private static BrimetoPrecisionSDKparams PS_ReadFromConfig(gpsmanufacturer gpsmanu, GpsModel gpsmodel, bool isBase)
        {
            string NetStrP = string.Empty;
            // Called before the try, so an exception from GNSSconfigsuffix, including one from a
            // null solvarix, reaches the caller instead of producing a null result.
            string NetStrConfigSuf = solvarix.GNSSconfigsuffix(gpsmanu, gpsmodel);
            BrimetoPrecisionSDKparams parameters = new BrimetoPrecisionSDKparams();

            try
            {
                // temp starts empty; the switch reads it only after one of the two lookups has
                // reported a hit.
                string temp = "";
                // The base's connection key has the "Base" prefix like the keys below, so a rover and
                // base of the same make and model keep their own connection. A base saved before it
                // had the prefix is read from the key without it.
                if (config.FindEntry((isBase ? "Base" : "") + ConfigurationKeyEnum.TRM_connection.ToString() + NetStrConfigSuf, ref temp)
                    || config.FindEntry(ConfigurationKeyEnum.TRM_connection.ToString() + NetStrConfigSuf, ref temp))
                {
                    // The stored text is matched case-sensitively against the names
                    // PS_SaveToConfig writes. Any other text, including a name in different
                    // casing, yields Unknown.
                    switch (temp)
                    {
                        case "Bluetooth":
                            parameters.Connection = TrmConnectionType.Bluetooth;
                            break;
                        case "BluetoothExternal":
                            parameters.Connection = TrmConnectionType.BluetoothExternal;
                            break;
                        case "BluetoothAdvanced":
                            parameters.Connection = TrmConnectionType.BluetoothAdvanced;
                            break;
                        case "Radio":
                            parameters.Connection = TrmConnectionType.Radio;
                            break;
                        case "Serial":
                            parameters.Connection = TrmConnectionType.Serial;
                            break;
                        case "Usb":
                            parameters.Connection = TrmConnectionType.Usb;
                            break;
                        case "Wifi":
                            parameters.Connection = TrmConnectionType.Wifi;
                            break;
                        case "IP":
                            parameters.Connection = TrmConnectionType.IP;
                            break;
                        case "WiFiExternal":
                            parameters.Connection = TrmConnectionType.WiFiExternal;
                            break;
                        case "IPExternal":
                            parameters.Connection = TrmConnectionType.IPExternal;
                            break;
                        case "IPExternalEMPower":
                            parameters.Connection = TrmConnectionType.IPExternalEMPower;
                            break;
                        case "AndroidService":
                            parameters.Connection = TrmConnectionType.AndroidService;
                            break;
                        case "SerialOnBordExternal":
                            parameters.Connection = TrmConnectionType.SerialOnBordExternal;
                            break;
                        default:
                            parameters.Connection = TrmConnectionType.Unknown;
                            break;
                    }
                }
                else
                {
                    parameters.Connection = TrmConnectionType.Unknown;
                }
                // temp3 and temp4 are reused across the lookups. Each lookup assigns its own field
                // on both paths, so a value read for one key never carries into the next field.
                int temp3 = -1;
                // This is the same prefix rule as for the connection key, but without the
                // fallback, so a base's port, channel and text fields are read only from "Base"
                // keys.
                if (!isBase)
                    NetStrP = "";
                else
                    NetStrP = "Base";
                if (config.FindEntry(NetStrP + ConfigurationKeyEnum.TRM_port.ToString() + NetStrConfigSuf, ref temp3))
                    parameters.Port = temp3;
                else
                    parameters.Port = -1;
                if (config.FindEntry(NetStrP + ConfigurationKeyEnum.TRM_channel.ToString() + NetStrConfigSuf, ref temp3))
                    parameters.Channel = temp3;
                else
                    parameters.Channel = 1;
                if (config.FindEntry(NetStrP + ConfigurationKeyEnum.TRM_networkid.ToString() + NetStrConfigSuf, ref temp3))
                    parameters.NetworkID = temp3;
                else
                    parameters.NetworkID = 1;
                // Pin, serial number, Bluetooth name and address, and WiFi parameter default to
                // empty strings; the host default is a fixed literal.
                string temp4 = "";
                if (config.FindEntry(NetStrP + ConfigurationKeyEnum.TRM_pin.ToString() + NetStrConfigSuf, ref temp4))
                    parameters.Pin = temp4;
                else
                    parameters.Pin = "";
                if (config.FindEntry(NetStrP + ConfigurationKeyEnum.TRM_serialnumber.ToString() + NetStrConfigSuf, ref temp4))
                    parameters.SerialNumber = temp4;
                else
                    parameters.SerialNumber = "";
                if (config.FindEntry(NetStrP + ConfigurationKeyEnum.TRM_host.ToString() + NetStrConfigSuf, ref temp4))
                    parameters.Host = temp4;
                else
                    parameters.Host = "192.169.142.1";
                if (config.FindEntry(NetStrP + ConfigurationKeyEnum.TRM_portIP.ToString() + NetStrConfigSuf, ref temp3))
                    parameters.PortIP = temp3;
                else
                    parameters.PortIP = 5018;
                if (config.FindEntry(NetStrP + ConfigurationKeyEnum.TRM_btName.ToString() + NetStrConfigSuf, ref temp4))
                    parameters.BTName = temp4;
                else
                    parameters.BTName = "";
                if (config.FindEntry(NetStrP + ConfigurationKeyEnum.TRM_btAdress.ToString() + NetStrConfigSuf, ref temp4))
                    parameters.BTAdress = temp4;
                else
                    parameters.BTAdress = "";
                if (config.FindEntry(NetStrP + ConfigurationKeyEnum.TRM_WiFiParameter.ToString() + NetStrConfigSuf, ref temp4))
                    parameters.WiFiParameter = temp4;
                else
                    parameters.WiFiParameter = "";
            }
            catch
            {
                // The exception is swallowed without logging, and the caller stores null as the
                // device parameters.
                return null;
            }
            return parameters;
        }// PS_ReadFromConfig

        public static void loadGNSScommon()
        {
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();

            string temp2 = "";
            // The NMEA file name falls back to a fixed file name when no entry exists.
            if (config.FindEntry(ConfigurationKeyEnum.GPS7_nmeafile.ToString(), ref temp2))
                model.gps7_nmeafile = temp2;
            else
                model.gps7_nmeafile = @"solvarix.net.gpsdiagnostic.txt";

            double temp = 0;
            // The default depends on solvarix.IsInVeKosNrw(), which is evaluated only when the key
            // is missing, so a stored height never triggers that call.
            if (config.FindEntry(ConfigurationKeyEnum.GPS7_roverpoleht.ToString(), ref temp))
                ;
            else
                temp = solvarix.IsInVeKosNrw() ? 0.00 : 2.0; //use zero pole height for Keys in NRW Germany Projects
            double RoverISOfsetTemp = 0;
            if (config.FindEntry(ConfigurationKeyEnum.GPS7_roverisoffset.ToString(), ref RoverISOfsetTemp))
                ;
            else
                RoverISOfsetTemp = 0;
            model.RoverPoleHeight = temp;
            model.RoverISOffset = RoverISOfsetTemp;

            // The base antenna height defaults to 2.0 with no solvarix call, unlike the rover pole
            // height above.
            double baseAntennaHeight = 0;
            if (config.FindEntry(ConfigurationKeyEnum.GPSbaseantht.ToString(), ref baseAntennaHeight))
                ;
            else
                baseAntennaHeight = 2.0;
            model.gpsbaseantht = baseAntennaHeight;
        }

        public static void loadSolvarixGNSSQuality()
        {
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();

            int temp = 0;
            double temp2 = 0;
            bool use1sigmaTemp = false;

            // The defaults keep green (1.0) below amber (5.0). Values read from the store are
            // taken as they are, with no check of that order.
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_maxRMS_Green.ToString(), ref temp2))
                model.gpsmaxrms_green = temp2;
            else
                model.gpsmaxrms_green = 1.0;
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_maxRMS_Amber.ToString(), ref temp2))
                model.gpsmaxrms_amber = temp2;
            else
                model.gpsmaxrms_amber = 5.0;
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_fixmode.ToString(), ref temp))
                model.gpscursor_fixmode = temp;
            else
                model.gpscursor_fixmode = 0;

            // The elevation mask defaults to 5.0, and the one-sigma flag below defaults to false.
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_elev.ToString(), ref temp2))
                model.gpselevmask = temp2;
            else
                model.gpselevmask = 5.0;

            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_1sigma.ToString(), ref use1sigmaTemp))
                model.gps7_use1sigma = use1sigmaTemp;
            else
                model.gps7_use1sigma = false;
        }

        public static void loadSolvarixGNSSCollect()
        {
            // The topo, control and stakeout groups each get a collect mode, averaging epochs, a
            // time interval and, later, a distance interval. The defaults are the same across
            // groups except for control, which starts in mode 1 with -1 averaging epochs.
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();

            int temp = 0;
            bool temp2 = false;
            double temp3 = 0;
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_collmode.ToString(), ref temp))
                model.TopoModeSettings.gpscoll_mode = temp;
            else
                model.TopoModeSettings.gpscoll_mode = 0;

            // temp is reused for every int setting in this method, and each lookup assigns its
            // target on both paths before the next lookup runs.
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_aveint.ToString(), ref temp))
                model.TopoModeSettings.gpscoll_ave_epochs = temp;
            else
                model.TopoModeSettings.gpscoll_ave_epochs = 5;
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_contint.ToString(), ref temp))
                model.TopoModeSettings.gpscoll_cont_interval = temp;
            else
                model.TopoModeSettings.gpscoll_cont_interval = 5;

            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_collmode_control.ToString(), ref temp))
                model.ControlModeSettings.gpscoll_mode = temp;
            else
                model.ControlModeSettings.gpscoll_mode = 1;

            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_aveint_control.ToString(), ref temp))
                model.ControlModeSettings.gpscoll_ave_epochs = temp;
            else
                model.ControlModeSettings.gpscoll_ave_epochs = -1;
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_contint_control.ToString(), ref temp))
                model.ControlModeSettings.gpscoll_cont_interval = temp;
            else
                model.ControlModeSettings.gpscoll_cont_interval = 5;

            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_collmode_stakeout.ToString(), ref temp))
                model.StakeoutModeSettings.gpscoll_mode = temp;
            else
                model.StakeoutModeSettings.gpscoll_mode = 0;

            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_aveint_stakeout.ToString(), ref temp))
                model.StakeoutModeSettings.gpscoll_ave_epochs = temp;
            else
                model.StakeoutModeSettings.gpscoll_ave_epochs = 5;
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_contint_stakeout.ToString(), ref temp))
                model.StakeoutModeSettings.gpscoll_cont_interval = temp;
            else
                model.StakeoutModeSettings.gpscoll_cont_interval = 5;

            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_storeraw.ToString(), ref temp2))
                model.gpscoll_storeraw = temp2;
            else
                model.gpscoll_storeraw = false;

            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_allowrawdiag.ToString(), ref temp2))
                model.allowrawdiag = temp2;
            else
                model.allowrawdiag = false;

            // Read again with the same key and default rule as loadGNSScommon, so both produce the
            // same value unless the store changes between the two calls.
            double RoverPoleHeight = 0;
            if (config.FindEntry(ConfigurationKeyEnum.GPS7_roverpoleht.ToString(), ref RoverPoleHeight))
                ;
            else
                RoverPoleHeight = solvarix.IsInVeKosNrw() ? 0.00 : 2.0; //use zero pole height for Keys in NRW Germany Projects

            double RoverISOfsetTemp = 0;
            if (config.FindEntry(ConfigurationKeyEnum.GPS7_roverisoffset.ToString(), ref RoverISOfsetTemp))
                ;
            else
                RoverISOfsetTemp = 0;


            model.RoverPoleHeight = RoverPoleHeight;
            model.RoverISOffset = RoverISOfsetTemp;

            // Fires only after both rover fields hold their new values, and only when solvarix is
            // not null.
            if (solvarix != null)
                solvarix.SendRoverAntHtChangedEvent(0);

            // The distance intervals are doubles read through temp3, while the time intervals
            // above are ints; all three groups default to 10.
            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_contdist.ToString(), ref temp3))
                model.TopoModeSettings.gpscoll_dist_interval = temp3;
            else
                model.TopoModeSettings.gpscoll_dist_interval = 10;

            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_contdist_control.ToString(), ref temp3))
                model.ControlModeSettings.gpscoll_dist_interval = temp3;
            else
                model.ControlModeSettings.gpscoll_dist_interval = 10;

            if (config.FindEntry(ConfigurationKeyEnum.GPSP7_contdist_stakeout.ToString(), ref temp3))
                model.StakeoutModeSettings.gpscoll_dist_interval = temp3;
            else
                model.StakeoutModeSettings.gpscoll_dist_interval = 10;

            if (config.FindEntry(ConfigurationKeyEnum.GPS_TiltMode.ToString(), ref temp))
                model.gpscoll_tilt_mode = temp;
            else
                model.gpscoll_tilt_mode = 0;

            if (config.FindEntry(ConfigurationKeyEnum.GPS_TiltTolerance.ToString(), ref temp3))
                model.gpscoll_tiltTolerance = temp3;
            else
                model.gpscoll_tiltTolerance = 0.05;

            if (config.FindEntry(ConfigurationKeyEnum.GPS_SurePoint.ToString(), ref temp2))
                model.gpscoll_SurePoint = temp2;
            else
                model.gpscoll_SurePoint = false;

            // The tilt calibration validity interval and date are ints read through temp,
            // defaulting to 1 and 0. The tilt tolerance above defaults to 0.05.
            if (config.FindEntry(ConfigurationKeyEnum.GPS_TiltCalibValid.ToString(), ref temp))
                model.gpscoll_tiltcalib_valid_interval = temp;
            else
                model.gpscoll_tiltcalib_valid_interval = 1;

            if (config.FindEntry(ConfigurationKeyEnum.GPS_TiltCalibDate.ToString(), ref temp))
                model.gpscoll_tiltcalib_date = temp;
            else
                model.gpscoll_tiltcalib_date = 0;

            // Assigned 1 on every load, whatever the store holds; the value Save writes under
            // GPS_TiltResponse is not read back here.
            model.gpscoll_tiltresponse = 1;
        }

        private static void loadGNSSprojection()
        {
            // Fills the GNSS preset and four survey selections on IGNSSSettingManager, and the
            // projection flag on ICoordinateSystemManager, each through the FindEntry overload
            // that returns the value or the default.
            ICoordinateSystemManager csmodel = DependencyManager.Get<ICoordinateSystemManager>();
            IGNSSSettingManager model = DependencyManager.Get<IGNSSSettingManager>();

            // The preset default is the model's own defaultpreset, so it follows whatever that
            // property returns at load time.
            model.gpspresetselected = config.FindEntry(ConfigurationKeyEnum.gpspresetselected.ToString(), model.defaultpreset);
            // The survey selections are kept as whole strings; this method does not parse them,
            // and saveGNSSprojection writes them back unchanged.
            model.Survey_SystemSelected = config.FindEntry(ConfigurationKeyEnum.TGL_System.ToString(), "2959,Germany/UTM");
            model.Survey_ZoneSelected = config.FindEntry(ConfigurationKeyEnum.TGL_Zone.ToString(), "1366,UTM Zone 32");
            model.Survey_DatumSelected = config.FindEntry(ConfigurationKeyEnum.TGL_Datum.ToString(), "2322,1,1,ETRF89");
            model.Survey_GeoidSelected = config.FindEntry(ConfigurationKeyEnum.TGL_Geoid.ToString(), "972,EGM96 (Global)");
            csmodel.UseSolvarixProjection = config.FindEntry(ConfigurationKeyEnum.GPSP7usePMproj.ToString(), false);
            // Repeats the distance-unit read from Load, with the same key and default and an
            // unchecked cast. Because it runs later, this is the value loadStakeoutTolerances
            // sees.
            Model.Model.Instance.UnitManager.distanceunit = (DistUnitType)config.FindEntry(ConfigurationKeyEnum.DistanceUnit.ToString(), (int)DistUnitType.Metric);
        }

        /// <summary>
        /// The DGPS key is suffixed with the unit's RT prefix only when a GNSS unit is present. So
        /// the last config is stored per unit type, and a null solvarix or unit uses the bare key.
        /// </summary>
        private static void loadSolvarixGNSSDGPS()
        {
            string gnssrtprefix = ConfigurationKeyEnum.GPSP7_DGPSlast.ToString();
            if (solvarix != null && solvarix.GNSSUnit != null)
                gnssrtprefix += "_" + solvarix.GNSSUnitRTPrefix;
            // A missing key gives -1. saveSolvarixGNSSDGPS builds the same key, so a stored value
            // comes back only while the same unit type, or no unit, is present.
            int temp = -1;
            if (config.FindEntry(gnssrtprefix, ref temp))
                DependencyManager.Get<IGNSSDriverModel>().gps_lastconfig = temp;
            else
                DependencyManager.Get<IGNSSDriverModel>().gps_lastconfig = -1;
        }


        private static void loadGNSStolerances()
        {
            // Both GNSS calibration limits default to 0.04, and stored values are copied in by ref
            // without range checks.
            if (config.FindEntry(ConfigurationKeyEnum.GNSS_calibration_Hlimit.ToString(), ref Model.Model.Instance.CalibrationModel.GNSS_calibration_Hlimit))
                ;
            else
                Model.Model.Instance.CalibrationModel.GNSS_calibration_Hlimit = 0.04;
            if (config.FindEntry(ConfigurationKeyEnum.GNSS_calibration_Vlimit.ToString(), ref Model.Model.Instance.CalibrationModel.GNSS_calibration_Vlimit))
                ;
            else
                Model.Model.Instance.CalibrationModel.GNSS_calibration_Vlimit = 0.04;
        }

        private static void loadStakeoutTolerances()
        {
            int temp = 0;

            // Only stakeout_threshold_index is stored. stakeout_threshold is derived below from
            // the index and the distance unit, and Save does not write it.
            if (config.FindEntry(ConfigurationKeyEnum.SO_confirm.ToString(), ref Model.Model.Instance.StakeoutModel.stakeout_confirm))
                ;
            else
                Model.Model.Instance.StakeoutModel.stakeout_confirm = true;
            if (config.FindEntry(ConfigurationKeyEnum.SO_ignorezero.ToString(), ref Model.Model.Instance.StakeoutModel.stakeout_ignorezeroelev))
                ;
            else
                Model.Model.Instance.StakeoutModel.stakeout_ignorezeroelev = true;
            // The default index 10 maps to 1 in the metric table and to 3 in the feet table.
            if (config.FindEntry(ConfigurationKeyEnum.SO_threshold.ToString(), ref Model.Model.Instance.StakeoutModel.stakeout_threshold_index))
                ;
            else
                Model.Model.Instance.StakeoutModel.stakeout_threshold_index = 10;
            DistUnitType unit = Model.Model.Instance.UnitManager.distanceunit;
            // USFEET counts as feet too; every other unit, including an unnamed cast value, takes
            // the metric table.
            bool feetUnit = (unit == DistUnitType.FEET) || (unit == DistUnitType.USFEET);

            // In the feet branch, the index picks a length that is passed with the current unit to
            // ConvertToMetres. For example, index 11 passes 15. Indices 5 to 10 and any unlisted
            // index all pass 3.
            if (feetUnit)
            {
                temp = Model.Model.Instance.StakeoutModel.stakeout_threshold_index;
                switch (temp)
                {
                    case 0:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(25, Model.Model.Instance.UnitManager.distanceunit);
                        break;
                    case 1:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(50, Model.Model.Instance.UnitManager.distanceunit);
                        break;
                    case 2:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(100, Model.Model.Instance.UnitManager.distanceunit);
                        break;
                    case 3:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(150, Model.Model.Instance.UnitManager.distanceunit);
                        break;
                    case 4:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(200, Model.Model.Instance.UnitManager.distanceunit);
                        break;
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(3, Model.Model.Instance.UnitManager.distanceunit);

                        break;
                    case 10:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(3, Model.Model.Instance.UnitManager.distanceunit);
                        break;
                    case 11:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(15, Model.Model.Instance.UnitManager.distanceunit);
                        break;
                    case 12:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(1.5, Model.Model.Instance.UnitManager.distanceunit);
                        break;
                    case 13:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(1, Model.Model.Instance.UnitManager.distanceunit);
                        break;
                    case 14:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(0.5, Model.Model.Instance.UnitManager.distanceunit);

                        break;
                    default:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = SolvarixUnits.ConvertToMetres(3, Model.Model.Instance.UnitManager.distanceunit);
                        break;
                }
            }
            else
            {
                // In the metric branch, lengths are used as given; for example, index 12 gives
                // 0.75. Indices 5 to 9, like any unlisted index, fall to the default of 1, the
                // same as index 10.
                switch (Model.Model.Instance.StakeoutModel.stakeout_threshold_index)
                {
                    case 0:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 10;
                        break;
                    case 1:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 20;
                        break;
                    case 2:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 30;
                        break;
                    case 3:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 50;
                        break;
                    case 4:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 100;
                        break;
                    case 10:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 1;
                        break;
                    case 11:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 5;
                        break;
                    case 12:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 0.75;
                        break;
                    case 13:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 0.50;
                        break;
                    case 14:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 0.25;
                        break;
                    default:
                        Model.Model.Instance.StakeoutModel.stakeout_threshold = 1;
                        break;
                }
            }

            //read the tolerances

            if (config.FindEntry(ConfigurationKeyEnum.SO_H.ToString(), ref Model.Model.Instance.StakeoutModel.stakeout_Hlimit))
                ;
            else
                Model.Model.Instance.StakeoutModel.stakeout_Hlimit = feetUnit ? 0.2 : 0.04;
            // Unlike the threshold, these limits are not converted. The feet flag only chooses the
            // defaults: 0.2 and 0.1 for feet, against 0.04 and 0.03 otherwise. A stored limit is
            // used as read, whatever the unit.
            if (config.FindEntry(ConfigurationKeyEnum.SO_V.ToString(), ref Model.Model.Instance.StakeoutModel.stakeout_Vlimit))
                ;
            else
                Model.Model.Instance.StakeoutModel.stakeout_Vlimit = feetUnit ? 0.2 : 0.04;
            if (config.FindEntry(ConfigurationKeyEnum.SOV_H.ToString(), ref Model.Model.Instance.StakeoutModel.verify_Hlimit))
                ;
            else
                Model.Model.Instance.StakeoutModel.verify_Hlimit = feetUnit ? 0.1 : 0.03;
            if (config.FindEntry(ConfigurationKeyEnum.SOV_V.ToString(), ref Model.Model.Instance.StakeoutModel.verify_Vlimit))
                ;
            else
                Model.Model.Instance.StakeoutModel.verify_Vlimit = feetUnit ? 0.1 : 0.03;
        }

        private static void loadTStolerances()
        {
            // The defaults are 0.03 for the error limit and 0 for the vertical limit;
            // saveTStolerances writes both back under the same keys.
            if (config.FindEntry(ConfigurationKeyEnum.TS_drErrorLimit.ToString(), ref Model.Model.Instance.CalibrationModel.TS_drErrorLimit))
                ;
            else
                Model.Model.Instance.CalibrationModel.TS_drErrorLimit = 0.03;
            if (config.FindEntry(ConfigurationKeyEnum.TS_VertErrorLimit.ToString(), ref Model.Model.Instance.CalibrationModel.TS_VertErrorLimit))
                ;
            else
                Model.Model.Instance.CalibrationModel.TS_VertErrorLimit = 0;
        }

        private static void loadLoggingConfig()
        {
            // The ILoggingConfig comes from the registered IDiagnostics, and the flags are set on
            // that shared object. With no stored entries, TS and memory logging are off and the
            // other five are on.
            ILoggingConfig loggingconfig = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>().LoggingConfig;
            bool temp = false;
            // temp is reused, and every branch assigns its flag, so no earlier flag value carries
            // into the next.
            if (config.FindEntry(ConfigurationKeyEnum.LoggingCommon.ToString(), ref temp))
                loggingconfig.CommonLogging = temp;
            else
                loggingconfig.CommonLogging = true;
            if (config.FindEntry(ConfigurationKeyEnum.LoggingGNSS.ToString(), ref temp))
                loggingconfig.GNSSLogging = temp;
            else
                loggingconfig.GNSSLogging = true;
            if (config.FindEntry(ConfigurationKeyEnum.LoggingTS.ToString(), ref temp))
                loggingconfig.TSLogging = temp;
            else
                loggingconfig.TSLogging = false;
            if (config.FindEntry(ConfigurationKeyEnum.LoggingMap.ToString(), ref temp))
                loggingconfig.MapLogging = temp;
            else
                loggingconfig.MapLogging = true;
            if (config.FindEntry(ConfigurationKeyEnum.LoggingLaunchpad.ToString(), ref temp))
                loggingconfig.LaunchpadLogging = temp;
            else
                loggingconfig.LaunchpadLogging = true;
            if (config.FindEntry(ConfigurationKeyEnum.LoggingRTK.ToString(), ref temp))
                loggingconfig.RTKLogging = temp;
            else
                loggingconfig.RTKLogging = true;
            if (config.FindEntry(ConfigurationKeyEnum.LoggingMemory.ToString(), ref temp))
                loggingconfig.MemoryLogging = temp;
            else
                loggingconfig.MemoryLogging = false;
        }

        private static void loadSolvarixTestConfig()
        {
            // allowExitWithoutSave lives on ApplicationManager itself, while the other six flags
            // are read into TestConfig.
            SolvarixTestConfig testConfig = Model.Model.Instance.ApplicationManager.TestConfig;

            if (config.FindEntry(ConfigurationKeyEnum.AllowExitWithoutSave.ToString(), ref Model.Model.Instance.ApplicationManager.allowExitWithoutSave))
                ;
            else
                Model.Model.Instance.ApplicationManager.allowExitWithoutSave = false;

            // Map rotation and zoom thresholds default to 10 and 100; internal modem and GIS view
            // default to false, and thumbnails to true.
            if (config.FindEntry(ConfigurationKeyEnum.TestManualMapRotation.ToString(), ref testConfig.DisableManualMapRotation))
                ;
            else
                testConfig.DisableManualMapRotation = false;

            if (config.FindEntry(ConfigurationKeyEnum.TestMapRotationValue.ToString(), ref testConfig.ThresholdRotationValue))
                ;
            else
                testConfig.ThresholdRotationValue = 10;

            if (config.FindEntry(ConfigurationKeyEnum.TestMapZoomingValue.ToString(), ref testConfig.ThresholdZoomingValue))
                ;
            else
                testConfig.ThresholdZoomingValue = 100;

            if (config.FindEntry(ConfigurationKeyEnum.TestGNSSUseInternalModem.ToString(), ref testConfig.useGNSSInternalModem))
                ;
            else
                testConfig.useGNSSInternalModem = false;

            if (config.FindEntry(ConfigurationKeyEnum.TestDeviceAllowViewGIS.ToString(), ref testConfig.AllowViewGIS))
                ;
            else
                testConfig.AllowViewGIS = false;

            if (config.FindEntry(ConfigurationKeyEnum.TestDeviceShowThumbails.ToString(), ref testConfig.AllowThumbnails))
                ;
            else
                testConfig.AllowThumbnails = true;

            if (config.FindEntry(ConfigurationKeyEnum.TestGNSSEM100Support.ToString(), ref testConfig.useReceiverEM100))
                ;
            else
                testConfig.useReceiverEM100 = true;

            // This leaves useReceiverEM100 true after every load, whatever was stored, while
            // saveSolvarixTestConfig still writes the flag out.
            if (testConfig.useReceiverEM100 == false)
                testConfig.useReceiverEM100 = true;
        }


        private static void LoadAndroidMapSettings()
        {
            MapSettingModel model = Model.Model.Instance.MapSettingModel;

            // The default layer is a fixed name string that this class does not check against any
            // list of layers.
            if (config.FindEntry(ConfigurationKeyEnum.MapCurrentLayer.ToString(), ref model.currentMapLayer))
                ;
            else
                model.currentMapLayer = "Google Maps";

            if (config.FindEntry(ConfigurationKeyEnum.MapLastUsedZoomLevel.ToString(), ref model.lastUsedZoomLevel))
                ;
            else
                model.lastUsedZoomLevel = 16;

            // A missing centre loads as double.NaN, which compares unequal to every value, itself
            // included, so only double.IsNaN recognises it; a missing longitude is handled the
            // same way.
            if (config.FindEntry(ConfigurationKeyEnum.MapCenterLat.ToString(), ref model.mapCenterLat))
                ;
            else
                model.mapCenterLat = double.NaN;

            if (config.FindEntry(ConfigurationKeyEnum.MapCenterLon.ToString(), ref model.mapCenterLon))
                ;
            else
                model.mapCenterLon = double.NaN;

            // Orientation defaults to 0, snap mode to 1, and the three view flags that follow to
            // true.
            if (config.FindEntry(ConfigurationKeyEnum.MapOrientation.ToString(), ref model.mapOrientation))
                ;
            else
                model.mapOrientation = 0;

            if (config.FindEntry(ConfigurationKeyEnum.MapSnapMode.ToString(), ref model.snapMode))
                ;
            else
                model.snapMode = 1;

            if (config.FindEntry(ConfigurationKeyEnum.MapGNSSAutoscroll.ToString(), ref model.gnssAutoscroll))
                ;
            else
                model.gnssAutoscroll = true;

            if (config.FindEntry(ConfigurationKeyEnum.MapSmoothZoom.ToString(), ref model.smoothZoom))
                ;
            else
                model.smoothZoom = true;

            if (config.FindEntry(ConfigurationKeyEnum.MapZoomControl.ToString(), ref model.zoomControl))
                ;
            else
                model.zoomControl = true;

            if (config.FindEntry(ConfigurationKeyEnum.MapShowCommentsInMap.ToString(), ref model.showCommentsInMap))
                ;
            else
                model.showCommentsInMap = true;
        }

        /// <summary>
        /// Stores solvarix first, because the device and DGPS save helpers read the field. While
        /// resetonly is false, the whole batch runs under one raised inhibitsave.
        /// </summary>
        public static void Save(ISolvarix solvarix)
        {
            ModelSerialiser.solvarix = solvarix;
            if (!resetonly)
            {
                ICoordinateSystemManager model = DependencyManager.Get<ICoordinateSystemManager>();

                // savelock records whether a caller had already raised inhibitsave. Only when it
                // was false does Save raise it here and lower it at the end, so an outer holder
                // keeps control, and each nested helper finds the flag already true and leaves it
                // alone.
                bool savelock = config.inhibitsave;

                if (savelock == false)
                    config.inhibitsave = true;
                // save all entries


                saveGNSSprojection();
                // saveGNSScommon and saveSolvarixGNSSCollect both write the rover pole height and
                // IS offset from the same model fields, so the second write repeats the first.
                saveGNSScommon();
                // Writes the rover keys and then the base device keys. Each device ends in
                // PS_SaveToConfig, which calls ForceSaveConfigFile while inhibitsave is still
                // raised.
                saveSolvarixGNSSDevice();
                saveSolvarixGNSSQuality();
                saveSolvarixGNSSCollect();
                saveSolvarixGNSSDGPS();
                saveSolvarixGNSSBaseRadio();
                saveTStolerances();
                saveGNSStolerances();



                // Enum units are stored as ints, matching the int reads in Load. DistanceUnit was
                // already written by saveGNSSprojection with the same value.
                config.UpdateEntry(ConfigurationKeyEnum.AngleUnit.ToString(), (int)Model.Model.Instance.UnitManager.angleunit);
                config.UpdateEntry(ConfigurationKeyEnum.DistanceUnit.ToString(), (int)Model.Model.Instance.UnitManager.distanceunit);

                config.UpdateEntry(ConfigurationKeyEnum.PixelSearchMeter.ToString(), Model.Model.Instance.ApplicationManager.searchradiusMeter);

                config.UpdateEntry(ConfigurationKeyEnum.arcelementsize.ToString(), Model.Model.Instance.StoreManager.arcelementsize);
                config.UpdateEntry(ConfigurationKeyEnum.blendelementscale.ToString(), Model.Model.Instance.StoreManager.blendelementscale);
                config.UpdateEntry(ConfigurationKeyEnum.blendarcradius.ToString(), Model.Model.Instance.StoreManager.blendarcradius);
                config.UpdateEntry(ConfigurationKeyEnum.blendautoradius.ToString(), Model.Model.Instance.StoreManager.blendautoradius);
                config.UpdateEntry(ConfigurationKeyEnum.blendendcaps.ToString(), Model.Model.Instance.StoreManager.blendendcaps);
                config.UpdateEntry(ConfigurationKeyEnum.pointindex.ToString(), Model.Model.Instance.StoreManager.pointindex);
                config.UpdateEntry(ConfigurationKeyEnum.Ptleveldec.ToString(), Model.Model.Instance.ApplicationManager.PtLevelDecimals);

                config.UpdateEntry(ConfigurationKeyEnum.QDthreshold.ToString(), Model.Model.Instance.ApplicationManager.quickdraw_level);

                config.UpdateEntry(ConfigurationKeyEnum.shownodes.ToString(), Model.Model.Instance.ApplicationManager.shownodes);
                config.UpdateEntry(ConfigurationKeyEnum.SO_confirm.ToString(), Model.Model.Instance.StakeoutModel.stakeout_confirm);
                config.UpdateEntry(ConfigurationKeyEnum.SO_ignorezero.ToString(), Model.Model.Instance.StakeoutModel.stakeout_ignorezeroelev);
                // Only the threshold index is saved; Load recomputes stakeout_threshold from it
                // and the current unit.
                config.UpdateEntry(ConfigurationKeyEnum.SO_threshold.ToString(), Model.Model.Instance.StakeoutModel.stakeout_threshold_index);
                config.UpdateEntry(ConfigurationKeyEnum.SO_H.ToString(), Model.Model.Instance.StakeoutModel.stakeout_Hlimit);
                config.UpdateEntry(ConfigurationKeyEnum.SO_V.ToString(), Model.Model.Instance.StakeoutModel.stakeout_Vlimit);

                config.UpdateEntry(ConfigurationKeyEnum.SOV_H.ToString(), Model.Model.Instance.StakeoutModel.verify_Hlimit);
                config.UpdateEntry(ConfigurationKeyEnum.SOV_V.ToString(), Model.Model.Instance.StakeoutModel.verify_Vlimit);

                // Both modes are saved as ints; Load maps any int it does not accept back to
                // MANUAL.
                savePolar();
                saveBilateration();

                // Writes exactly "Feature" or "Number", and Load treats only NUMBER, ignoring
                // case, as number mode.
                config.UpdateEntry("CollectMode", Model.Model.Instance.ApplicationManager.FeatureCollect ? "Feature" : "Number");

                config.UpdateEntry(ConfigurationKeyEnum.ProjectionReduction.ToString(), model.projectionreduction);
                config.UpdateEntry(ConfigurationKeyEnum.AreaHeightReductionType.ToString(), (int)model.areaHeightReductionType);
                config.UpdateEntry(ConfigurationKeyEnum.AreaReductionHeight.ToString(), model.areaReductionHeight);

                config.UpdateEntry("ShowAtStartup_CS", Model.Model.Instance.ApplicationManager.crsOnStartup);

                config.UpdateEntry("ShowAtStartup_Wizard", Model.Model.Instance.ApplicationManager.wizardOnStartup);
                config.UpdateEntry(ConfigurationKeyEnum.KeepDisplayOn.ToString(), Model.Model.Instance.ApplicationManager.keepDisplayOn);

                config.UpdateEntry(ConfigurationKeyEnum.UseScrollThreshold.ToString(), Model.Model.Instance.ApplicationManager.useScrollThreshold);
                config.UpdateEntry(ConfigurationKeyEnum.ScrollThreshold.ToString(), Model.Model.Instance.ApplicationManager.mapScrollThreshold);

                // Saved as the enum member name; Load hands that text to CameraFlashModeString.
                config.UpdateEntry(ConfigurationKeyEnum.CameraFlashMode.ToString(), Model.Model.Instance.CameraModeManager.CameraFlashMode.ToString());

                saveLoggingConfig();

                // This is the same condition under which Load reads the test keys, so those keys
                // are only written when they will be read back.
                if (Model.Model.Instance.ApplicationManager.testSettings == true)
                {
                    saveSolvarixTestConfig();
                }

                SaveAndroidMapSettings();

                // Lowered only if Save raised it. If a helper throws before this line, the
                // exception leaves Save with the flag still raised.
                if (savelock == false)
                    config.inhibitsave = false;
            }
        }

        /// <summary>
        /// Passes straight through to config and returns its result unchanged.
        /// </summary>
        public static bool ForceSaveConfigFile()
        {
            return config.ForceSaveConfigFile();
        }

        public static void saveSolvarixGNSSDevice()
        {
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();
            {
                // l plays the role that savelock plays in Save: the flag is raised only if it was
                // down, and lowered at the end only in that case.
                bool l = config.inhibitsave; if (l == false) config.inhibitsave = true;
                // save all entries
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_make.ToString(), (int)model.gps7_manu);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_model.ToString(), (int)model.gps7_model);
                // Enums are written as ints, matching the casts in loadSolvarixGNSSDevice.
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_extAntenna.ToString(), (int)model.gps7_extAntenna);


                // solvarix is dereferenced without a check, so saving the device needs a non-null
                // solvarix.
                PS_SaveToConfig(solvarix.GNSSconfigsuffix(model.gps7_manu, model.gps7_model), model.TrmPSDK_GNSS);

                if (l == false)
                {
                    config.inhibitsave = false;
                }
            }
            // Called after the rover's flag handling has ended, so when this method runs on its
            // own, the base save raises and lowers inhibitsave itself.
            saveSolvarixGNSSBaseDevice();
        }

        public static void saveSolvarixGNSSBaseDevice()
        {
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();
            {
                bool l = config.inhibitsave; if (l == false) config.inhibitsave = true;
                // save all entries

                config.UpdateEntry(ConfigurationKeyEnum.BaseGPSP7_make.ToString(), (int)model.gps7_basemanu);
                config.UpdateEntry(ConfigurationKeyEnum.BaseGPSP7_model.ToString(), (int)model.gps7_basemodel);
                // Passing true selects the "Base"-prefixed keys that PS_ReadFromConfig reads back
                // when isBase is true. Like the rover save, this dereferences solvarix directly.
                PS_SaveToConfig(solvarix.GNSSconfigsuffix(model.gps7_basemanu, model.gps7_basemodel), model.TrmPSDK_BaseGNSS, true);

                if (l == false)
                {
                    config.inhibitsave = false;
                }
            }
        }

        public static void saveSolvarixGNSSBaseRadio()
        {
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();
            {
                bool l = config.inhibitsave; if (l == false) config.inhibitsave = true;
                // save all entries
                config.UpdateEntry(ConfigurationKeyEnum.BaseGPS_RadioType.ToString(), (int)model.BaseRadioParams.radioType);
                // These are the same four fixed keys loadSolvarixGNSSBaseRadio reads, with the
                // enums written as ints.
                config.UpdateEntry(ConfigurationKeyEnum.BaseGPS_RadioInternal.ToString(), model.BaseRadioParams.UseInternal);
                config.UpdateEntry(ConfigurationKeyEnum.BaseGPS_RadioStream.ToString(), (int)model.BaseRadioParams.stream);
                config.UpdateEntry(ConfigurationKeyEnum.BaseGPS_RadioChannel.ToString(), model.BaseRadioParams.channel);

                if (l == false)
                {
                    config.inhibitsave = false;
                }
            }

        }


        /// <summary>
        /// Mirrors PS_ReadFromConfig with the same prefix, names and session suffix, so a value
        /// written here is found by the reader for the same make, model and role. The connection is
        /// stored as text equal to the enum member name, and anything not listed becomes "Unknown",
        /// which the reader maps back to TrmConnectionType.Unknown.
        /// </summary>
        private static void PS_SaveToConfig(string session, BrimetoPrecisionSDKparams parameters, bool isBase = false)
        {
            try
            {
                // The reader also falls back to the unprefixed connection key for a base, but this
                // writer only ever uses the prefixed one.
                string connectionKey = (isBase ? "Base" : "") + ConfigurationKeyEnum.TRM_connection.ToString() + session;
                // A null parameters argument, as PS_ReadFromConfig returns after a failure, throws
                // here before any key is written, and the catch below logs it.
                switch (parameters.Connection)
                {
                    case TrmConnectionType.Bluetooth:
                        config.UpdateEntry(connectionKey, "Bluetooth");
                        break;
                    case TrmConnectionType.BluetoothExternal:
                        config.UpdateEntry(connectionKey, "BluetoothExternal");
                        break;
                    case TrmConnectionType.BluetoothAdvanced:
                        config.UpdateEntry(connectionKey, "BluetoothAdvanced");
                        break;
                    case TrmConnectionType.Radio:
                        config.UpdateEntry(connectionKey, "Radio");
                        break;
                    case TrmConnectionType.Serial:
                        config.UpdateEntry(connectionKey, "Serial");
                        break;
                    case TrmConnectionType.Usb:
                        config.UpdateEntry(connectionKey, "Usb");
                        break;
                    case TrmConnectionType.Wifi:
                        config.UpdateEntry(connectionKey, "Wifi");
                        break;
                    case TrmConnectionType.IP:
                        config.UpdateEntry(connectionKey, "IP");
                        break;
                    case TrmConnectionType.WiFiExternal:
                        config.UpdateEntry(connectionKey, "WiFiExternal");
                        break;
                    case TrmConnectionType.IPExternal:
                        config.UpdateEntry(connectionKey, "IPExternal");
                        break;
                    case TrmConnectionType.IPExternalEMPower:
                        config.UpdateEntry(connectionKey, "IPExternalEMPower");
                        break;
                    case TrmConnectionType.AndroidService:
                        config.UpdateEntry(connectionKey, "AndroidService");
                        break;
                    case TrmConnectionType.SerialOnBordExternal:
                        config.UpdateEntry(connectionKey, "SerialOnBordExternal");
                        break;
                    default:
                        bool temp = config.UpdateEntry(connectionKey, "Unknown");
                        break;
                }
                // The prefix is chosen exactly as in the reader, so each field's key pairs with
                // the key it is loaded from.
                string NetStrP = string.Empty;
                if (!isBase)
                    NetStrP = "";
                else
                    NetStrP = "Base";
                config.UpdateEntry(NetStrP + ConfigurationKeyEnum.TRM_port.ToString() + session, parameters.Port);
                config.UpdateEntry(NetStrP + ConfigurationKeyEnum.TRM_channel.ToString() + session, parameters.Channel);
                config.UpdateEntry(NetStrP + ConfigurationKeyEnum.TRM_networkid.ToString() + session, parameters.NetworkID);
                config.UpdateEntry(NetStrP + ConfigurationKeyEnum.TRM_pin.ToString() + session, parameters.Pin);
                config.UpdateEntry(NetStrP + ConfigurationKeyEnum.TRM_serialnumber.ToString() + session, parameters.SerialNumber);
                config.UpdateEntry(NetStrP + ConfigurationKeyEnum.TRM_host.ToString() + session, parameters.Host);
                config.UpdateEntry(NetStrP + ConfigurationKeyEnum.TRM_portIP.ToString() + session, parameters.PortIP);
                config.UpdateEntry(NetStrP + ConfigurationKeyEnum.TRM_btName.ToString() + session, parameters.BTName);
                config.UpdateEntry(NetStrP + ConfigurationKeyEnum.TRM_btAdress.ToString() + session, parameters.BTAdress);
                config.UpdateEntry(NetStrP + ConfigurationKeyEnum.TRM_WiFiParameter.ToString() + session, parameters.WiFiParameter);
                // Forces a file write after the device keys, whatever value inhibitsave holds at
                // the time.
                config.ForceSaveConfigFile();

            }
            catch (Exception ex)
            {
                // Failures are logged through IDiagnostics.CommonDiagnostics and not rethrown, so
                // Save carries on with its next helper.
                DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>().CommonDiagnostics(ex, "ModelSerialiser saveSolvarixTrmGNSSDevice");
            }
        }

        public static void saveGNSScommon()
        {
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();
            bool l = config.inhibitsave; if (l == false) config.inhibitsave = true;

            // Writes the four values loadGNSScommon reads, under the same keys, inside the usual
            // raise-and-restore of inhibitsave.
            config.UpdateEntry(ConfigurationKeyEnum.GPS7_nmeafile.ToString(), model.gps7_nmeafile);
            config.UpdateEntry(ConfigurationKeyEnum.GPS7_roverpoleht.ToString(), model.RoverPoleHeight);
            config.UpdateEntry(ConfigurationKeyEnum.GPS7_roverisoffset.ToString(), model.RoverISOffset);
            config.UpdateEntry(ConfigurationKeyEnum.GPSbaseantht.ToString(), model.gpsbaseantht);

            if (l == false)
            {
                config.inhibitsave = false;
            }
        }


        public static void saveSolvarixGNSSQuality()
        {

            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();
            {
                // The same raise-and-restore pattern as in Save, so this method can run alone or
                // inside Save.
                bool l = config.inhibitsave; if (l == false) config.inhibitsave = true;
                // save all entries

                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_maxRMS_Green.ToString(), model.gpsmaxrms_green);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_maxRMS_Amber.ToString(), model.gpsmaxrms_amber);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_fixmode.ToString(), model.gpscursor_fixmode);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_elev.ToString(), model.gpselevmask);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_1sigma.ToString(), model.gps7_use1sigma);

                if (l == false)
                {
                    config.inhibitsave = false;
                }
            }
        }

        public static void saveSolvarixGNSSCollect()
        {
            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();
            {
                bool l = config.inhibitsave; if (l == false) config.inhibitsave = true;
                // save all entries

                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_storeraw.ToString(), model.gpscoll_storeraw);
                // These are the same two rover keys that saveGNSScommon writes, so calling either
                // method alone persists the pole height and offset.
                config.UpdateEntry(ConfigurationKeyEnum.GPS7_roverpoleht.ToString(), model.RoverPoleHeight);
                config.UpdateEntry(ConfigurationKeyEnum.GPS7_roverisoffset.ToString(), model.RoverISOffset);

                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_collmode.ToString(), model.TopoModeSettings.gpscoll_mode);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_aveint.ToString(), model.TopoModeSettings.gpscoll_ave_epochs);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_contint.ToString(), model.TopoModeSettings.gpscoll_cont_interval);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_contdist.ToString(), model.TopoModeSettings.gpscoll_dist_interval);

                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_collmode_control.ToString(), model.ControlModeSettings.gpscoll_mode);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_aveint_control.ToString(), model.ControlModeSettings.gpscoll_ave_epochs);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_contint_control.ToString(), model.ControlModeSettings.gpscoll_cont_interval);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_contdist_control.ToString(), model.ControlModeSettings.gpscoll_dist_interval);

                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_collmode_stakeout.ToString(), model.StakeoutModeSettings.gpscoll_mode);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_aveint_stakeout.ToString(), model.StakeoutModeSettings.gpscoll_ave_epochs);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_contint_stakeout.ToString(), model.StakeoutModeSettings.gpscoll_cont_interval);
                config.UpdateEntry(ConfigurationKeyEnum.GPSP7_contdist_stakeout.ToString(), model.StakeoutModeSettings.gpscoll_dist_interval);

                config.UpdateEntry(ConfigurationKeyEnum.GPS_TiltMode.ToString(), model.gpscoll_tilt_mode);
                config.UpdateEntry(ConfigurationKeyEnum.GPS_TiltTolerance.ToString(), model.gpscoll_tiltTolerance);
                config.UpdateEntry(ConfigurationKeyEnum.GPS_SurePoint.ToString(), model.gpscoll_SurePoint);
                config.UpdateEntry(ConfigurationKeyEnum.GPS_TiltCalibValid.ToString(), model.gpscoll_tiltcalib_valid_interval);
                config.UpdateEntry(ConfigurationKeyEnum.GPS_TiltCalibDate.ToString(), model.gpscoll_tiltcalib_date);

                // Written here, although loadSolvarixGNSSCollect sets gpscoll_tiltresponse to 1
                // rather than reading this key.
                config.UpdateEntry(ConfigurationKeyEnum.GPS_TiltResponse.ToString(), model.gpscoll_tiltresponse);

                if (l == false)
                {
                    config.inhibitsave = false;
                }
            }
        }//save

        public static void saveSolvarixGNSSDGPS()
        {
            bool l = config.inhibitsave; if (l == false) config.inhibitsave = true;

            // Builds the key exactly as loadSolvarixGNSSDGPS does: the GPSP7_DGPSlast name,
            // followed by "_" and GNSSUnitRTPrefix when a unit is present.
            string gnssrtprefix = ConfigurationKeyEnum.GPSP7_DGPSlast.ToString();
            if (solvarix != null && solvarix.GNSSUnit != null)
                gnssrtprefix = gnssrtprefix + "_" + solvarix.GNSSUnitRTPrefix;

            IGNSSDriverModel model = DependencyManager.Get<IGNSSDriverModel>();

            config.UpdateEntry(gnssrtprefix, model.gps_lastconfig);

            if (l == false)
            {
                config.inhibitsave = false;
            }
        }




        public static void saveGNSSprojection()
        {
            IGNSSSettingManager model = DependencyManager.Get<IGNSSSettingManager>();
            ICoordinateSystemManager csmodel = DependencyManager.Get<ICoordinateSystemManager>();
            // The same lock pattern as Save, using its own savelock local.
            bool savelock = config.inhibitsave; 
            if (savelock == false) config.inhibitsave = true;

            // save all entries
            config.UpdateEntry(ConfigurationKeyEnum.gpspresetselected.ToString(), model.gpspresetselected);
            config.UpdateEntry(ConfigurationKeyEnum.TGL_System.ToString(), model.Survey_SystemSelected);
            config.UpdateEntry(ConfigurationKeyEnum.TGL_Zone.ToString(), model.Survey_ZoneSelected);
            config.UpdateEntry(ConfigurationKeyEnum.TGL_Datum.ToString(), model.Survey_DatumSelected);
            config.UpdateEntry(ConfigurationKeyEnum.TGL_Geoid.ToString(), model.Survey_GeoidSelected);

            // The distance unit is written here as well as in Save, both times as the int of the
            // same field.
            config.UpdateEntry(ConfigurationKeyEnum.DistanceUnit.ToString(), (int)Model.Model.Instance.UnitManager.distanceunit);
            config.UpdateEntry(ConfigurationKeyEnum.GPSP7usePMproj.ToString(), csmodel.UseSolvarixProjection);

            if (savelock == false)
                config.inhibitsave = false;
        }

        /// <summary>
        /// No inhibitsave handling here; when called from Save, the flag is already raised.
        /// </summary>
        public static void saveGNSStolerances()
        {
            config.UpdateEntry(ConfigurationKeyEnum.GNSS_calibration_Hlimit.ToString(), Model.Model.Instance.CalibrationModel.GNSS_calibration_Hlimit);
            config.UpdateEntry(ConfigurationKeyEnum.GNSS_calibration_Vlimit.ToString(), Model.Model.Instance.CalibrationModel.GNSS_calibration_Vlimit);
        }
        public static void saveTStolerances()
        {
            config.UpdateEntry(ConfigurationKeyEnum.TS_drErrorLimit.ToString(), Model.Model.Instance.CalibrationModel.TS_drErrorLimit);
            config.UpdateEntry(ConfigurationKeyEnum.TS_VertErrorLimit.ToString(), Model.Model.Instance.CalibrationModel.TS_VertErrorLimit);
        }

        /// <summary>
        /// Writes the seven flags that loadLoggingConfig reads, under the same keys, and does not
        /// touch inhibitsave.
        /// </summary>
        public static void saveLoggingConfig()
        {
            ILoggingConfig loggingconfig = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>().LoggingConfig;
            config.UpdateEntry(ConfigurationKeyEnum.LoggingCommon.ToString(), loggingconfig.CommonLogging);
            config.UpdateEntry(ConfigurationKeyEnum.LoggingGNSS.ToString(), loggingconfig.GNSSLogging);
            config.UpdateEntry(ConfigurationKeyEnum.LoggingTS.ToString(), loggingconfig.TSLogging);
            config.UpdateEntry(ConfigurationKeyEnum.LoggingMap.ToString(), loggingconfig.MapLogging);
            config.UpdateEntry(ConfigurationKeyEnum.LoggingLaunchpad.ToString(), loggingconfig.LaunchpadLogging);
            config.UpdateEntry(ConfigurationKeyEnum.LoggingRTK.ToString(), loggingconfig.RTKLogging);
            config.UpdateEntry(ConfigurationKeyEnum.LoggingMemory.ToString(), loggingconfig.MemoryLogging);
        }

        public static void SaveCameraSettings()
        {
            // Writes only the camera flash key, in the same text form Save uses, and leaves
            // inhibitsave untouched.
            config.UpdateEntry(ConfigurationKeyEnum.CameraFlashMode.ToString(), Model.Model.Instance.CameraModeManager.CameraFlashMode.ToString());
        }

        /// <summary>
        /// Save calls this only when testSettings is true, matching the condition under which Load
        /// reads these keys.
        /// </summary>
        public static void saveSolvarixTestConfig()
        {
            SolvarixTestConfig testConfig = Model.Model.Instance.ApplicationManager.TestConfig;
            config.UpdateEntry(ConfigurationKeyEnum.AllowExitWithoutSave.ToString(), Model.Model.Instance.ApplicationManager.allowExitWithoutSave);
            config.UpdateEntry(ConfigurationKeyEnum.TestManualMapRotation.ToString(), testConfig.DisableManualMapRotation);
            config.UpdateEntry(ConfigurationKeyEnum.TestMapRotationValue.ToString(), testConfig.ThresholdRotationValue);
            config.UpdateEntry(ConfigurationKeyEnum.TestMapZoomingValue.ToString(), testConfig.ThresholdZoomingValue);
            config.UpdateEntry(ConfigurationKeyEnum.TestGNSSUseInternalModem.ToString(), testConfig.useGNSSInternalModem);
            config.UpdateEntry(ConfigurationKeyEnum.TestDeviceAllowViewGIS.ToString(), testConfig.AllowViewGIS);
            config.UpdateEntry(ConfigurationKeyEnum.TestDeviceShowThumbails.ToString(), testConfig.AllowThumbnails);
            config.UpdateEntry(ConfigurationKeyEnum.TestGNSSEM100Support.ToString(), testConfig.useReceiverEM100);
        }

        public static void savePolar()
        {
            // Can be called on its own; the lock pattern leaves an outer inhibitsave holder, such
            // as Save, in control of the flag.
            bool l = config.inhibitsave; if (l == false) config.inhibitsave = true;
            // save all entries

            config.UpdateEntry(ConfigurationKeyEnum.Polarmode.ToString(), (int)Model.Model.Instance.ApplicationManager.polarmode);

            if (l == false)
                config.inhibitsave = false;
        }

        public static void saveBilateration()
        {
            // The same lock pattern as savePolar, for the bilateration mode key.
            bool l = config.inhibitsave; if (l == false) config.inhibitsave = true;
            // save all entries

            config.UpdateEntry(ConfigurationKeyEnum.Bilaterationmode.ToString(), (int)Model.Model.Instance.ApplicationManager.bilaterationmode);

            if (l == false)
                config.inhibitsave = false;
        }

        public static void SaveAndroidMapSettings()
        {
            // Writes the map view state, including NaN centres when the model holds them, with no
            // inhibitsave handling of its own.
            MapSettingModel model = Model.Model.Instance.MapSettingModel;

            config.UpdateEntry(ConfigurationKeyEnum.MapCurrentLayer.ToString(), model.currentMapLayer);
            config.UpdateEntry(ConfigurationKeyEnum.MapLastUsedZoomLevel.ToString(), model.lastUsedZoomLevel);
            config.UpdateEntry(ConfigurationKeyEnum.MapCenterLat.ToString(), model.mapCenterLat);
            config.UpdateEntry(ConfigurationKeyEnum.MapCenterLon.ToString(), model.mapCenterLon);
            config.UpdateEntry(ConfigurationKeyEnum.MapOrientation.ToString(), model.mapOrientation);
            config.UpdateEntry(ConfigurationKeyEnum.MapSnapMode.ToString(), model.snapMode);
            config.UpdateEntry(ConfigurationKeyEnum.MapGNSSAutoscroll.ToString(), model.gnssAutoscroll);
            config.UpdateEntry(ConfigurationKeyEnum.MapSmoothZoom.ToString(), model.smoothZoom);
            config.UpdateEntry(ConfigurationKeyEnum.MapZoomControl.ToString(), model.zoomControl);
            config.UpdateEntry(ConfigurationKeyEnum.MapShowCommentsInMap.ToString(), model.showCommentsInMap);


        }
    }
}
