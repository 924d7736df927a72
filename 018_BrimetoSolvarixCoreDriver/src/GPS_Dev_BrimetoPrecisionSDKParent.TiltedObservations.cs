using System;
using System.Runtime;
using System.Threading.Tasks;
using Android.Util;
using Java.Util;
using Brimeto.EMPOWER.Common.Droid;
using Brimeto.EMPOWER.Manager.Droid;
using Brimeto.Licensing.Utilities;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Ssi.Core.Portable.Linq;
using Brimeto.Ssi.Core.Portable.ValueUtils;
using Brimeto.Ssi.DriverCommon.Core.Messages.Fix;
using Brimeto.Ssi.DriverCommon.Core.Messages.Gnss.Rtk;
using Brimeto.Ssi.DriverCommon.Core.Messages.Gnss.RtkCorrections;
using Brimeto.Ssi.DriverCommon.Interfaces;
using Brimeto.Ssi.DriverCommon.Interfaces.CaptSensors;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss;
using Brimeto.Ssi.DriverCommon.Interfaces.TransportCommon;
using Brimeto.Ssi.DriverManagement.Android;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Attitude;
using Brimeto.Ssi.Interfaces.Gnss.Coordinate;
using Brimeto.Ssi.Interfaces.Gnss.Datum;
using Brimeto.Ssi.Interfaces.Gnss.Diagnostic;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.RtkCorrections;
using Brimeto.Ssi.Interfaces.Gnss.Status;
using Brimeto.Ssi.Interfaces.Gnss.Tilt;

namespace Brimeto.Solvarix.Core.Driver
{
	public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
	{
		/// <summary>
		/// Which observation the rms values of the last epoch came from; DOP when none of the
		/// accuracy observations was present.
		/// </summary>
		private enum accuracyEstimate
		{
			DOP,
			Rms,
			Prec,
			GroundPrec,
		}

		private accuracyEstimate _accuracy = accuracyEstimate.DOP;

		// Name of the last reference system reported, so a change is logged once.
		private string _lastRefStr = "";

		// Set once the receiver has reported an IMU error, so the signal goes out once.
		private bool _imuErrorSignalled;

	    /// <summary>
	    /// Handles one receiver epoch. Each observation type is applied only if present, so fields
	    /// of node.grec that get no observation this epoch keep their previous values. Later blocks
	    /// may overwrite what earlier blocks set, so the order of the blocks matters.
	    /// </summary>
	    private void OnNewTiltedPositioningObservations(PositioningObservationEventArgs args)
		{
			Ssi.Interfaces.Gnss.Coordinates coordinates = default(Ssi.Interfaces.Gnss.Coordinates);
			// Tilt handling applies only while averaging in Codelite mode. The same condition
			// decides whether ground precision and ground coordinates replace the phase-centre
			// values further down.
			bool flag = collectionMode == CollectionMode.Codelite && averaging;
			bool showCheckImuNonZ = false;
			String observations;
			if (flag)
			{
				observations = "Tilt-Pos:";
			}
			else
			{
				observations = "POS:";
			}
			bool imuNotAligned = false;
			try
			{
				IObservationContainer observations2 = args.GetObservations();
				GpsCorrectionMode gpsCorrectionMode = CorrectionParams.mode;
				bool flag3 = observations2.HasObservation<ISolutionTypeObservation>(ObservationType.SolutionType);
				if (flag3)
				{
					ISolutionTypeObservation observation = observations2.GetObservation<ISolutionTypeObservation>(ObservationType.SolutionType);
					observations += " RTK: " + observation.SolutionType;
					observation.SolutionType.ToString();
					switch (observation.SolutionType)
					{
						case SolutionType.StandAlone:
							node.grec.quality = GpsQuality.GPS;
							break;
						case SolutionType.Dgps:
							node.grec.quality = GpsQuality.DGPS;
							break;
						case SolutionType.Ppp:
							node.grec.quality = GpsQuality.PrecisePositioningService;
							break;
						case SolutionType.SingleFreqFixed:
							node.grec.quality = GpsQuality.SingleFreq_Fixed;
							break;
						case SolutionType.RtxFixed:
							node.grec.quality = GpsQuality.RTXfixed;
							break;
						case SolutionType.Float:
							node.grec.quality = GpsQuality.Float;
							break;
						case SolutionType.RtxGmSl:
							// Only the local copy changes here, not CorrectionParams.mode. That
							// copy is what the correction event reports and what is stored in
							// node.grec.CorrectionMode.
							gpsCorrectionMode = GpsCorrectionMode.Rtx_GMSL;
							node.grec.quality = GpsQuality.Hybrid_Float;
							break;
						case SolutionType.Fixed:
							node.grec.quality = GpsQuality.Fixed;
							break;
						case SolutionType.RtxConverged:
							node.grec.quality = GpsQuality.RTXconverged;
							break;
						case SolutionType.RtxConvergedAndFixed:
							node.grec.quality = GpsQuality.Rtx_ConvergedAndFixed;
							break;
						default:
							node.grec.quality = GpsQuality.INVALID;
							break;
					}
				}
				bool flag4 = observations2.HasObservation<IRtkProgressObservation>(ObservationType.RtkProgress);
				if (flag4)
				{
					observations2.GetObservations();
					RTKProgressStatus? rtkprogressstatus = new RTKProgressStatus?(observations2.GetObservation<IRtkProgressObservation>(ObservationType.RtkProgress).RTKProgressStatus);
					diagnostics.GNSSDiagnostics(string.Format("RTK Progress: {0}", rtkprogressstatus));
					bool flag5 = rtkprogressstatus == RTKProgressStatus.Initialising || rtkprogressstatus == RTKProgressStatus.SearchInProgress;
					if (flag5)
					{
						// The task is not awaited. While _movingToNearestBase is set, later
						// Initialising or SearchInProgress epochs launch no second move.
						bool flag6 = _autoChooseNearestBase && !_movingToNearestBase;
						if (flag6)
						{
							Task.Run(MoveRoverToNearestBase);
						}
					}
				}
				bool flag7 = observations2.HasObservation<IGpsTimeObservation>(ObservationType.GpsTime);
				if (flag7)
				{
					IGpsTimeObservation observation2 = observations2.GetObservation<IGpsTimeObservation>(ObservationType.GpsTime);
					observations = string.Concat(new string[]
					{
						observations,
						" Time: ",
						observation2.GpsTime.ToShortDateString(),
						" ",
						observation2.GpsTime.ToLongTimeString()
					});
					// Seconds since midnight, taken from the hour, minute and second of GPS time.
					// For example, 13:05:07 gives 3600*13 + 60*5 + 7 = 47107.
					node.grec.UTCtime = 3600 * observation2.GpsTime.Hour + 60 * observation2.GpsTime.Minute + observation2.GpsTime.Second;
					node.TimeStamp = observation2.GpsTime.Ticks;
					_intaface.CoordinateSystem.RtxEpoch = node.RtxEpoch;
				}
				bool flag8 = observations2.HasObservation<IRtkStatusObservation>(ObservationType.RtkStatus);
				if (flag8)
				{
					IRtkStatusObservation observation3 = observations2.GetObservation<IRtkStatusObservation>(ObservationType.RtkStatus);
					switch (observation3.RTKErrorStatus)
					{
						// An IMU error overrides the quality set from the solution type above. It
						// is sent as a general signal only once, because _imuErrorSignalled is
						// never cleared here.
						case RTKErrorStatus.IMU_Error:
							node.grec.quality = GpsQuality.GPS;
							diagnostics.GNSSDiagnostics("IMU error. RTK error: " + observation3.RTKErrorStatus.ToString());
							if (!_imuErrorSignalled)
							{
								_imuErrorSignalled = true;
								this._intaface.SendGeneralSignal(this, GeneralSignal.IMUError);
							}
							break;
						case RTKErrorStatus.IMU_Bias_Error:
							node.grec.quality = GpsQuality.GPS;
							diagnostics.GNSSDiagnostics("IMU excessive bias error. RTK error: " + observation3.RTKErrorStatus.ToString());
							if (!_imuErrorSignalled)
							{
								_imuErrorSignalled = true;
								this._intaface.SendGeneralSignal(this, GeneralSignal.IMUExcessiveBias);
							}
							break;
					}
				}
				bool flag9 = observations2.HasObservation<IIMUAlignmentStatusObservation>(ObservationType.IMUAlignmentStatus);
				if (flag9)
				{
					bool flag10 = observations2.HasObservation<IGroundCoordinateObservation>(ObservationType.GroundCoordinate);
					// This is only recomputed when an alignment status arrives. Otherwise it stays
					// false for this epoch, so ground values are then used only in the averaging
					// tilt mode.
					showCheckImuNonZ = (_imuCheckEnabled && this.isAtuctioningEnabled() && flag10);
					IIMUAlignmentStatusObservation observation4 = observations2.GetObservation<IIMUAlignmentStatusObservation>(ObservationType.IMUAlignmentStatus);
					switch (observation4.AlignmentStatus)
					{
						case IMUAlignmentStatus.Aligned:
							diagnostics.GNSSDiagnostics("IMUAlignmentStatus: " + observation4.AlignmentStatus.ToString());
							// imualignment still holds the previous epoch's status at this point.
							// The toast therefore fires only on the change into Aligned.
							if (imuAlignmentStatus != observation4.AlignmentStatus)
							{
								this._intaface.SendNotification(LanguageManager.GetTrText("_messBx185"), ToastType.LengthShort);
							}
							break;
						case IMUAlignmentStatus.Unknown:
							diagnostics.GNSSDiagnostics("IMUAlignmentStatus unknown. IMU state: " + observation4.AlignmentStatus.ToString());
							// Unknown, Unaligned and Aligning all drop quality to Stand_Alone.
							// Unlike the Aligned toast, these notifications repeat on every epoch.
							node.grec.quality = GpsQuality.GPS;
							this._intaface.SendNotification(LanguageManager.GetTrText("_messBx190"), ToastType.LengthLong);
							break;
						case IMUAlignmentStatus.Unaligned:
						case IMUAlignmentStatus.Aligning:
							diagnostics.GNSSDiagnostics("IMUAlignmentStatus unaligned. IMU state: " + observation4.AlignmentStatus.ToString());
							this._intaface.SendNotification(LanguageManager.GetTrText("_messBx184"), ToastType.LengthLong);
							node.grec.quality = GpsQuality.GPS;
							break;
						default:
							diagnostics.GNSSDiagnostics("IMUAlignmentStatus not defined");
							break;
					}
					imuAlignmentStatus = observation4.AlignmentStatus;
					// This feeds the 2.0 offset added to precision and ground precision below.
					imuNotAligned = (imuAlignmentStatus != IMUAlignmentStatus.Aligned);
				}
				string older1x;
				if(this.isAtuctioningEnabled())
                {
					older1x = imuAlignmentStatus.ToString();
				}
				else
                {
					older1x = string.Empty;
                }
				bool flag11 = observations2.HasObservation<ICorrectionAgeObservation>(ObservationType.CorrectionAge);
				if (flag11)
				{
					ICorrectionAgeObservation observation5 = observations2.GetObservation<ICorrectionAgeObservation>(ObservationType.CorrectionAge);
					bool flag12 = observation5 != null;
					if (flag12)
					{
						bool flag13 = isAtuctioningEnabled();
						node.grec.ageok = true;
						rtkage = observation5.Age.TotalSeconds;
						observations = observations + " Age: " + rtkage.ToString("F3");
						// 99.9 is used as the "no usable corrections" age. Any age at or above it
						// always means disconnected.
						bool flag14 = rtkage < 99.9;
						if (flag14)
						{
							bool flag15 = forcedDisconnect;
							if (flag15)
							{
								// While a disconnect is forced, corrections count as disconnected
								// when flag13 is set or the age exceeds 10 s. In that case the age
								// is pinned to 99.9.
								bool flag16 = flag13 || rtkage > 10.0;
								if (flag16)
								{
									connectedcorr = false;
									rtkage = 99.9;
								}
							}
							else
							{
								bool flag17 = _dpcsCorrectionConnection != null && _dpcsCorrectionConnection.SurveyState == SurveyState.Running && flag13;
								if (flag17)
								{
									connectedcorr = false;
								}
								else
								{
									// Only these four modes set connectedcorr to true. Any other
									// mode leaves it at the previous epoch's value.
									switch (CorrectionParams.mode)
									{
										case GpsCorrectionMode.RTCM:
										case GpsCorrectionMode.RTCA:
										case GpsCorrectionMode.CMR:
										case GpsCorrectionMode.CMRx:
											connectedcorr = true;
											break;
									}
								}
							}
						}
						else
						{
							connectedcorr = false;
						}
						SendCorrChangeEvent(connectedcorr, (float)rtkage, receivedBytes, gpsCorrectionMode, older1x);
					}
					else
					{
						node.grec.ageok = false;
						rtkage = 99.9;
					}
				}
				else
				{
					// Without an age observation the event reports disconnected with age 99.9 and
					// zero bytes. The rtkage field is not reset, though, so UpdateRTKageValue
					// below still gets the last known age.
					SendCorrChangeEvent(false, 99.9f, 0U, gpsCorrectionMode, older1x);
				}
				
				bool flag18 = observations2.HasObservation<IDilutionOfPrecisionObservation>(ObservationType.DilutionOfPrecision);
				if (flag18)
				{
					IDilutionOfPrecisionObservation observation6 = observations2.GetObservation<IDilutionOfPrecisionObservation>(ObservationType.DilutionOfPrecision);
					observations = string.Concat(new string[]
					{
						observations,
						" DOP: ",
						observation6.HDOP.ToString("F2"),
						" ",
						observation6.VDOP.ToString("F2"),
						" ",
						observation6.PDOP.ToString("F2")
					});
					hdop = (node.grec.hdop = observation6.HDOP);
					vdop = (node.grec.vdop = observation6.VDOP);
					pdop = (node.grec.pdop = observation6.PDOP);
					UpdateDOPValue(node.grec.hdop, gpsdoptype.hdop);
					UpdateDOPValue(node.grec.vdop, gpsdoptype.vdop);
					UpdateDOPValue(node.grec.pdop, gpsdoptype.pdop);
				}
				bool flag19 = observations2.HasObservation<IExtendedDilutionOfPrecisionObservation>(ObservationType.ExtendedDilutionOfPrecision);
				if (flag19)
				{
					IExtendedDilutionOfPrecisionObservation extendedDilutionOfPrecisionObservation = observations2.GetObservation<IExtendedDilutionOfPrecisionObservation>(ObservationType.ExtendedDilutionOfPrecision);
					observations = string.Concat(new string[]
					{
						observations,
						" DOP: ",
						extendedDilutionOfPrecisionObservation.HDOP.ToString("F2"),
						" ",
						extendedDilutionOfPrecisionObservation.VDOP.ToString("F2"),
						" ",
						extendedDilutionOfPrecisionObservation.PDOP.ToString("F2")
					});
					// If both DOP observations are present, the extended values replace the
					// standard ones.
					hdop = (node.grec.hdop = extendedDilutionOfPrecisionObservation.HDOP);
					vdop = (node.grec.vdop = extendedDilutionOfPrecisionObservation.VDOP);
					pdop = (node.grec.pdop = extendedDilutionOfPrecisionObservation.PDOP);
					UpdateDOPValue(node.grec.hdop, gpsdoptype.hdop);
					UpdateDOPValue(node.grec.vdop, gpsdoptype.vdop);
					UpdateDOPValue(node.grec.pdop, gpsdoptype.pdop);
				}
				bool flag20 = false;
				bool flag21 = observations2.HasObservation<IRmsObservation>(ObservationType.Rms);
				if (flag21)
				{
					IRmsObservation rms = observations2.GetObservation<IRmsObservation>(ObservationType.Rms);
					observations = observations + " RMS: " + rms.Rms.ToString();
					double rms2 = rms.Rms;
					node.grec.rms3D = rms2;
					// Rms, Prec and GroundPrec are applied in that order. The last one present
					// wins, and _accuracy records which one it was.
					UpdateCombinedRMSValue(0.0, 0.0, rms2);
					flag20 = true;
					_accuracy = accuracyEstimate.Rms;
				}
				bool flag22 = observations2.HasObservation<IPrecisionObservation>(ObservationType.Precision);
				if (flag22)
				{
					IPrecisionObservation observation7 = observations2.GetObservation<IPrecisionObservation>(ObservationType.Precision);
					observations = string.Concat(new string[]
					{
						observations,
						" Prec: ",
						observation7.HorizontalPrecision.ToString("F3"),
						" ",
						observation7.VerticalPrecision.ToString("F3")
					});
					double num = observation7.VerticalPrecision;
					double num2 = observation7.HorizontalPrecision;
					bool flag23 = imuNotAligned;
					if (flag23)
					{
						// An unaligned IMU adds 2.0 to both precisions, so the position reads as
						// poor. For example, vertical 0.020 and horizontal 0.015 become 2.020 and
						// 2.015.
						num += 2.0;
						num2 += 2.0;
						diagnostics.GNSSDiagnostics("Added IMU offset: " + num.ToString("F3") + " " + num2.ToString("F3"));
					}
					node.grec.rms1D = num;
					node.grec.rms2D = num2;
					// rms3D is the root of the summed squares of the vertical and horizontal
					// values. For example, 0.03 and 0.04 give 0.05.
					node.grec.rms3D = Math.Sqrt(num * num + num2 * num2);
					// These are kept so the ground coordinate block can copy them into the tilt
					// precision. For that reason this block must run before it.
					_rtstd = num2;
					_intst = num;
					UpdateCombinedRMSValue(num, num2, node.grec.rms3D);
					flag20 = true;
					_accuracy = accuracyEstimate.Prec;
				}
				bool flag24 = observations2.HasObservation<IGroundPrecisionObservation>(ObservationType.GroundPrecision);
				if (flag24)
				{
					bool flag25 = flag || showCheckImuNonZ;
					if (flag25)
					{
						IGroundPrecisionObservation groundPrecisionObservation = observations2.GetObservation<IGroundPrecisionObservation>(ObservationType.GroundPrecision);
						observations = string.Concat(new string[]
						{
							observations,
							" GPrec: ",
							((IPrecisionObservation)groundPrecisionObservation).HorizontalPrecision.ToString("F3"),
							" ",
							((IPrecisionObservation)groundPrecisionObservation).VerticalPrecision.ToString("F3")
						});
						double num3 = ((IPrecisionObservation)groundPrecisionObservation).VerticalPrecision;
						double num4 = ((IPrecisionObservation)groundPrecisionObservation).HorizontalPrecision;
						bool flag26 = imuNotAligned;
						if (flag26)
						{
							num3 += 2.0;
							num4 += 2.0;
							diagnostics.GNSSDiagnostics("Ground prec added IMU offset: " + num3.ToString("F3") + " " + num4.ToString("F3"));
						}
						node.grec.rms1D = num3;
						node.grec.rms2D = num4;
						node.grec.rms3D = Math.Sqrt(num3 * num3 + num4 * num4);
						UpdateCombinedRMSValue(num3, num4, node.grec.rms3D);
						flag20 = true;
						_accuracy = accuracyEstimate.GroundPrec;
					}
				}
				// With no accuracy observation this epoch, the first such epoch after a measured
				// estimate only switches _accuracy to DOP and keeps the previous rms values. From
				// the next epoch on, rms is derived from DOP times 1.96. For example, hdop 1.2
				// gives rms2D 2.352.
				bool flag27 = !flag20;
				if (flag27)
				{
					bool flag28 = _accuracy == accuracyEstimate.Rms || _accuracy == accuracyEstimate.Prec || _accuracy == accuracyEstimate.GroundPrec;
					if (flag28)
					{
						_accuracy = accuracyEstimate.DOP;
					}
					else
					{
						node.grec.rms1D = node.grec.vdop * 1.96;
						node.grec.rms2D = node.grec.hdop * 1.96;
						node.grec.rms3D = node.grec.pdop * 1.96;
						UpdateCombinedRMSValue(node.grec.rms1D, node.grec.rms2D, node.grec.rms3D);
					}
				}
				bool flag29 = observations2.HasObservation<ICoordinateObservation>(ObservationType.Coordinate);
				if (flag29)
				{
					this.lastPosition = DateTime.Now;
					coordinates = observations2.GetObservation<ICoordinateObservation>(ObservationType.Coordinate).Coordinates;
					observations = string.Concat(new string[]
					{
						observations,
						" Coord: ",
						SolvarixUnits.RadiansToDegrees(coordinates.Latitude).ToString("F6"),
						" ",
						SolvarixUnits.RadiansToDegrees(coordinates.Longitude).ToString("F6"),
						" ",
						coordinates.Height.ToString("F3")
					});
					node.grec.wgs84.lon = coordinates.Longitude;
					node.grec.wgs84.lat = coordinates.Latitude;
					node.grec.wgs84.alt = coordinates.Height;
					node.grec.geoidsep = 0.0;
					node.grec.antht = _gnssDriverModel.TotalRoverAntennaHeight;
					node.grec.antvoff = _gnssDriverModel.AntennaHeightOffsetMetres;
					// In tilt mode the phase-centre position is kept unchanged as the tilt phase
					// copy. Otherwise the antenna height is subtracted so that alt becomes a
					// ground height.
					bool flag30 = flag || showCheckImuNonZ;
					if (flag30)
					{
						node.grec.tilt.wgs84Phase.copyfrom(node.grec.wgs84);
					}
					else
					{
						node.grec.wgs84.alt = node.grec.wgs84.alt - node.grec.antht;
					}
					// The coordinate counts as invalid only when latitude, longitude and height
					// are all exactly zero.
					node.grec.validcoord = !(coordinates.Latitude.Equals(0.0) && coordinates.Longitude.Equals(0.0) && coordinates.Height.Equals(0.0));
					node.grec.withinlimits = true;
					node.grec.baseid = referenceID;
				}
				observations += "\n";
				bool flag31 = observations2.HasObservation<IGroundCoordinateObservation>(ObservationType.GroundCoordinate);
				
				// In tilt mode the ground coordinate replaces the phase-centre position written
				// above. This is why the Coordinate block must come first.
				if (flag31)
				{
					bool flag32 = flag || showCheckImuNonZ;
					if (flag32)
					{
						this.lastPosition = DateTime.Now;
						Ssi.Interfaces.Gnss.Coordinates coordinates2 = ((Ssi.Interfaces.Gnss.Positioning.ICoordinateObservation)observations2.GetObservation<IGroundCoordinateObservation>(ObservationType.GroundCoordinate)).Coordinates;
						observations = observations + "Ground Lat " + SolvarixUnits.RadiansToDegrees(coordinates2.Latitude).ToString("F6") + "\n";
						observations = observations + "Ground Lon " + SolvarixUnits.RadiansToDegrees(coordinates2.Longitude).ToString("F6") + "\n";
						observations = observations + "Ground Hgt " + coordinates2.Height.ToString("F3") + "\n";
						node.grec.wgs84.lon = coordinates2.Longitude;
						node.grec.wgs84.lat = coordinates2.Latitude;
						node.grec.wgs84.alt = coordinates2.Height;
						node.grec.tilt.hPrecisionPhase = (float)_rtstd;
						node.grec.tilt.vPrecisionPhase = (float)_intst;
					}
				}
				bool flag33 = observations2.HasObservation<IMagneticDisturbanceObservation>(ObservationType.MagneticDisturbance);
				if (flag33)
				{
					IMagneticDisturbanceObservation magneticDisturbanceObservation = observations2.GetObservation<IMagneticDisturbanceObservation>(ObservationType.MagneticDisturbance);
					// Values are clamped to 255 before the byte cast. Without this, a larger value
					// would not saturate at 255.
					node.grec.tilt.MagneticDisturbanceDir = ((magneticDisturbanceObservation.MagneticDirectionDisturbance > 255.0) ? byte.MaxValue : ((byte)magneticDisturbanceObservation.MagneticDirectionDisturbance));
					node.grec.tilt.MagneticDisturbanceStr = ((magneticDisturbanceObservation.MagneticStrengthDisturbance > 255.0) ? byte.MaxValue : ((byte)magneticDisturbanceObservation.MagneticStrengthDisturbance));
					// Disturbance is flagged when the larger of direction and strength exceeds 50.
					// For example, 40 and 51 set the flag.
					bool flag34 = Math.Max(node.grec.tilt.MagneticDisturbanceDir, node.grec.tilt.MagneticDisturbanceStr) > 50;
					if (flag34)
					{
						this.MagneticDisturbanceExceeded = true;
					}
					else
					{
						this.MagneticDisturbanceExceeded = false;
					}
					observations = observations + "Magnetic Dir Dist " + node.grec.tilt.MagneticDisturbanceDir.ToString();
					observations = observations + " Magnetic Str Dist " + node.grec.tilt.MagneticDisturbanceStr.ToString() + "\n";
				}
				bool flag35 = observations2.HasObservation<ITiltObservation>(ObservationType.Tilt);
				if (flag35)
				{
					ITiltObservation observation8 = observations2.GetObservation<ITiltObservation>(ObservationType.Tilt);
					// Only these fields are updated here. They reach node.grec.tilt later, and
					// only when the bubble is supported and the collection mode allows it.
					Roll = SolvarixUnits.RadiansToDegrees(observation8.Roll);
					Pitch = SolvarixUnits.RadiansToDegrees(observation8.Pitch);
					Yaw = SolvarixUnits.RadiansToDegrees(observation8.Yaw);
					observations = observations + "Pitch " + node.grec.tilt.Pitch.ToString("F6");
					observations = observations + " Roll " + node.grec.tilt.Roll.ToString("F6");
					observations = observations + " Yaw " + node.grec.tilt.Yaw.ToString("F6") + "\n";
				}
				bool flag36 = observations2.HasObservation<ITiltPrecisionObservation>(ObservationType.TiltPrecision);
				if (flag36)
				{
					ITiltPrecisionObservation observation9 = observations2.GetObservation<ITiltPrecisionObservation>(ObservationType.TiltPrecision);
					node.grec.tilt.sRoll = (float)SolvarixUnits.RadiansToDegrees(observation9.RollPrecision);
					node.grec.tilt.sPitch = (float)SolvarixUnits.RadiansToDegrees(observation9.PitchPrecision);
					node.grec.tilt.sYaw = (float)SolvarixUnits.RadiansToDegrees(observation9.YawPrecision);
					observations = observations + "Pitch Std " + node.grec.tilt.sPitch.ToString("F3");
					observations = observations + " Roll Std " + node.grec.tilt.sRoll.ToString("F3");
					observations = observations + " Yaw Std " + node.grec.tilt.sYaw.ToString("F3") + "\n";
				}
				bool flag37 = observations2.HasObservation<IEpochObservation>(ObservationType.Epoch);
				if (flag37)
				{
					observations = observations + " Ep: " + observations2.GetObservation<IEpochObservation>(ObservationType.Epoch).Epoch.ToString();
				}
				bool flag38 = observations2.HasObservation<ISatellitesObservation>(ObservationType.Satellites);
				if (flag38)
				{
					node.grec.svsused = observations2.GetObservation<ISatellitesObservation>(ObservationType.Satellites).NumberOfSatellites;
					observations = observations + " SVused: " + node.grec.svsused.ToString();
				}
				bool flag39 = observations2.HasObservation<IReferenceSourceObservation>(ObservationType.ReferenceSource);
				if (flag39)
				{
					IReferenceSourceObservation observation10 = observations2.GetObservation<IReferenceSourceObservation>(ObservationType.ReferenceSource);
					bool flag40 = observation10 != null;
					if (flag40)
					{
						bool flag41 = observation10.ReferenceSystem != null;
						if (flag41)
						{
							diagnostics.GNSSDiagnostics("ReferenceSource", string.Format("Source-ReferenceFrame: {0} Epoch: {1}", observation10.ReferenceSystem.Name, observation10.ReferenceSystem.Epoch));
						}
					}
				}
				bool flag42 = observations2.HasObservation<IReferenceSystemObservation>(ObservationType.ReferenceSystem);
				if (flag42)
				{
					IReferenceSystemObservation observation11 = observations2.GetObservation<IReferenceSystemObservation>(ObservationType.ReferenceSystem);
					bool flag43 = observation11 != null;
					if (flag43)
					{
						bool flag44 = observation11.ReferenceSystem != null;
						if (flag44)
						{
							node.grec.datum = getDatum(observation11.ReferenceSystem);
							// A diagnostic is written only when the reference system name changes.
							// This keeps the log from repeating every epoch.
							bool flag45 = !_lastRefStr.Equals(observation11.ReferenceSystem.Name);
							_lastRefStr = observation11.ReferenceSystem.Name;
							bool flag46 = flag45;
							if (flag46)
							{
								diagnostics.GNSSDiagnostics("ReferenceSystem", string.Format("Source-ReferenceSystem: {0} Epoch: {1} GlobalEpsgId: {2} Tectonic plate: {3}", new object[]
								{
									observation11.ReferenceSystem.Name,
									observation11.ReferenceSystem.Epoch,
									observation11.ReferenceSystem.GlobalEpsgId,
									observation11.ReferenceSystem.TectonicPlate
								}));
							}
						}
					}
				}
				else
				{
					// If the receiver sends no reference system, the datum falls back to the
					// caster's reference system. If that is absent too, it is left empty.
					bool flag47 = referenceSourceSystem != null;
					if (flag47)
					{
						node.grec.datum = getDatum(referenceSourceSystem);
						bool flag48 = !_lastRefStr.Equals(node.grec.datum);
						_lastRefStr = node.grec.datum;
						bool flag49 = flag48;
						if (flag49)
						{
							diagnostics.GNSSDiagnostics("ReferenceSystem", string.Format("Source-From-Caster: {0} Epoch: {1} GlobalEpsgId: {2} Tectonic plate: {3}", new object[]
							{
								referenceSourceSystem.Name,
								referenceSourceSystem.Epoch,
								referenceSourceSystem.GlobalEpsgId,
								referenceSourceSystem.TectonicPlate
							}));
						}
					}
					else
					{
						node.grec.datum = string.Empty;
						bool flag50 = !_lastRefStr.Equals(node.grec.datum);
						_lastRefStr = node.grec.datum;
						bool flag51 = flag50;
						if (flag51)
						{
							diagnostics.GNSSDiagnostics("ReferenceSystem", "Source: not available");
						}
					}
				}
				UpdateRTKageValue(rtkage);
				// Tilt values are cleared every epoch, so a mode or device without bubble support
				// never carries stale tilt into the record.
				node.grec.tiltSensor.UseTilt = false;
				node.grec.tiltSensor.TiltX = 0f;
				node.grec.tiltSensor.TiltY = 0f;
				node.grec.tilt.Roll = 0f;
				node.grec.tilt.Pitch = 0f;
				node.grec.tilt.Yaw = 0f;
				bool flag52 = supportsBubble;
				if (flag52)
				{
					bool flag53 = collectionMode == CollectionMode.Codelite || collectionMode == CollectionMode.TBC || _gnssDriverModel.gpscoll_SurePoint;
					if (flag53)
					{
						// Tilt is applied to the position only when TiltFlag is 3 or 5. The raw
						// values are still stored in either case.
						bool flag54 = this.TiltFlag == 3 || this.TiltFlag == 5;
						if (flag54)
						{
							node.grec.tiltSensor.UseTilt = true;
						}
						else
						{
							node.grec.tiltSensor.UseTilt = false;
						}
						node.grec.tiltSensor.TiltX = (float)TiltX;
						node.grec.tiltSensor.TiltY = (float)TiltY;
						node.grec.tilt.Pitch = (float)Pitch;
						node.grec.tilt.Roll = (float)Roll;
						node.grec.tilt.Yaw = (float)Yaw;
					}
				}
				node.grec.CorrectionMode = gpsCorrectionMode;
				float[] array = new float[]
				{
					(float)TiltX,
					(float)TiltY,
					(float)Pitch,
					(float)Roll
				};
				// A position is reported only when coordinates exist, quality is not Invalid and
				// at least one satellite is used. svsused can still hold the previous epoch's
				// count.
				bool flag55 = !node.grec.wgs84.isEmpty();
				if (flag55)
				{
					bool flag56 = node.grec.quality != GpsQuality.INVALID && node.grec.svsused > 0;
					if (flag56)
					{
						older1x = (isAtuctioningEnabled()) ? imuAlignmentStatus.ToString() : String.Empty;
						UpdatePosition(node.grec.wgs84, "", node.grec.tiltSensor.UseTilt, array, older1x);
						UpdateFixType(node.grec.quality, node.grec.fixtype);
					}
				}
				// Satellite count and correction mode are pushed only while running and outside a
				// running process.
				bool flag57 = !RunningProcess;
				if (flag57)
				{
					bool flag58 = Running;
					if (flag58)
					{
						UpdateSatCountOrCorrectionMode(node.grec.CorrectionMode, node.grec.quality, node.grec.svsused);
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are logged and swallowed. Whatever was written to node before the
				// failure stays in place, and nothing more is sent for this epoch.
				diagnostics.GNSSDiagnostics(ex, "**OnNewTiltedPositioningObservations failed");
			}
		}
    }
}
