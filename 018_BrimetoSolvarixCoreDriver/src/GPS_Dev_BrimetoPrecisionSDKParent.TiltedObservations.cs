/*
 * Turns one receiver positioning event into the shared position record `node.grec`, reading each
 * observation type from the container only when it is present and leaving every untouched field at
 * its previous epoch's value. Blocks run in a fixed order that later ones depend on. IMU alignment
 * sets `imuNotAligned` and `showCheckImuNonZ` before the precision and ground blocks read them.
 * Precision stores `_rtstd`/`_intst` before the ground coordinate copies them. DOP is read before
 * the accuracy fallback uses it. Three fields persist across epochs: `_accuracy`, `_lastRefStr`
 * and `_imuErrorSignalled`. The method ends by sending correction, position, fix and
 * satellite-count updates and accumulating a text summary of the epoch.
 */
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

		/// <summary>
		/// Persists across epochs so the fallback near the end of the handler can tell whether the
		/// previous epoch had an accuracy observation; starts at DOP, so an epoch with no accuracy
		/// data at startup uses DOP-derived values at once.
		/// </summary>
		private accuracyEstimate _accuracy = accuracyEstimate.DOP;

		// Name of the last reference system reported, so a change is logged once.
		private string _lastRefStr = "";

		// Set once the receiver has reported an IMU error, so the signal goes out once.
		private bool _imuErrorSignalled;

	    /// <summary>
	    /// Each observation type is optional and guarded by `HasObservation`. Blocks that write the
	    /// same field run later so they take precedence: extended DOP over DOP, ground precision
	    /// over precision over RMS, ground coordinate over coordinate.
	    /// </summary>
	    private void OnNewTiltedPositioningObservations(PositioningObservationEventArgs args)
		{
			Ssi.Interfaces.Gnss.Coordinates coordinates = default(Ssi.Interfaces.Gnss.Coordinates);
			// Tilt averaging needs both Codelite collection mode and `averaging`; it later lets
			// the ground precision and ground coordinate blocks run and keeps the phase-centre
			// height unreduced.
			bool tiltAveraging = collectionMode == CollectionMode.Codelite && averaging;
			bool showCheckImuNonZ = false;
			String observations;
			if (tiltAveraging)
			{
				observations = "Tilt-Pos:";
			}
			else
			{
				observations = "POS:";
			}
			// True only when this epoch carries an alignment observation whose status isn't
			// Aligned; an epoch without one leaves it false even if the last known status was
			// unaligned.
			bool imuNotAligned = false;
			try
			{
				IObservationContainer container = args.GetObservations();
				// Starts from the configured correction mode and is replaced only for an RTX GMSL
				// solution; the result goes both to `SendCorrChangeEvent` and to
				// `node.grec.CorrectionMode`.
				GpsCorrectionMode gpsCorrectionMode = CorrectionParams.mode;
				if (container.HasObservation<ISolutionTypeObservation>(ObservationType.SolutionType))
				{
					ISolutionTypeObservation observation = container.GetObservation<ISolutionTypeObservation>(ObservationType.SolutionType);
					observations += " RTK: " + observation.SolutionType;
					observation.SolutionType.ToString();
					// Any solution type not listed, including ones added to the enum later, marks
					// the quality INVALID, which later blocks the position update.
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
				if (container.HasObservation<IRtkProgressObservation>(ObservationType.RtkProgress))
				{
					container.GetObservations();
					RTKProgressStatus? rtkprogressstatus = new RTKProgressStatus?(container.GetObservation<IRtkProgressObservation>(ObservationType.RtkProgress).RTKProgressStatus);
					diagnostics.GNSSDiagnostics(string.Format("RTK Progress: {0}", rtkprogressstatus));
					// A move to the nearest base starts on a thread-pool task while RTK is
					// initialising or searching, but only with auto-choose on and
					// `_movingToNearestBase` false; this method only reads that flag, so repeated
					// epochs rely on it being set elsewhere to avoid starting more tasks.
					if (rtkprogressstatus == RTKProgressStatus.Initialising || rtkprogressstatus == RTKProgressStatus.SearchInProgress)
					{
						if (_autoChooseNearestBase && !_movingToNearestBase)
						{
							Task.Run(MoveRoverToNearestBase);
						}
					}
				}
				if (container.HasObservation<IGpsTimeObservation>(ObservationType.GpsTime))
				{
					IGpsTimeObservation gpsTimeObservation = container.GetObservation<IGpsTimeObservation>(ObservationType.GpsTime);
					observations = string.Concat(new string[]
					{
						observations,
						" Time: ",
						gpsTimeObservation.GpsTime.ToShortDateString(),
						" ",
						gpsTimeObservation.GpsTime.ToLongTimeString()
					});
					// Seconds since midnight from the time of day only, e.g. 14:30:15 gives
					// 3600*14 + 60*30 + 15 = 52215; the date is kept separately through the ticks
					// in `TimeStamp`.
					node.grec.UTCtime = 3600 * gpsTimeObservation.GpsTime.Hour + 60 * gpsTimeObservation.GpsTime.Minute + gpsTimeObservation.GpsTime.Second;
					node.TimeStamp = gpsTimeObservation.GpsTime.Ticks;
					_intaface.CoordinateSystem.RtxEpoch = node.RtxEpoch;
				}
				if (container.HasObservation<IRtkStatusObservation>(ObservationType.RtkStatus))
				{
					IRtkStatusObservation rtkStatusObservation = container.GetObservation<IRtkStatusObservation>(ObservationType.RtkStatus);
					// IMU errors downgrade quality to GPS on every epoch they appear. The signal
					// goes out only the first time, because `_imuErrorSignalled` is never cleared
					// in this handler, and whichever of the two errors comes first is the only one
					// signalled.
					switch (rtkStatusObservation.RTKErrorStatus)
					{
						case RTKErrorStatus.IMU_Error:
							node.grec.quality = GpsQuality.GPS;
							diagnostics.GNSSDiagnostics("IMU error. RTK error: " + rtkStatusObservation.RTKErrorStatus.ToString());
							if (!_imuErrorSignalled)
							{
								_imuErrorSignalled = true;
								this._intaface.SendGeneralSignal(this, GeneralSignal.IMUError);
							}
							break;
						case RTKErrorStatus.IMU_Bias_Error:
							node.grec.quality = GpsQuality.GPS;
							diagnostics.GNSSDiagnostics("IMU excessive bias error. RTK error: " + rtkStatusObservation.RTKErrorStatus.ToString());
							if (!_imuErrorSignalled)
							{
								_imuErrorSignalled = true;
								this._intaface.SendGeneralSignal(this, GeneralSignal.IMUExcessiveBias);
							}
							break;
					}
				}
				if (container.HasObservation<IIMUAlignmentStatusObservation>(ObservationType.IMUAlignmentStatus))
				{
					bool hasGroundCoordinate = container.HasObservation<IGroundCoordinateObservation>(ObservationType.GroundCoordinate);
					// The ground-point check needs the IMU check enabled,
					// `isAtuctioningEnabled()`, and a ground coordinate in this same epoch;
					// without an alignment observation it stays false.
					showCheckImuNonZ = (_imuCheckEnabled && this.isAtuctioningEnabled() && hasGroundCoordinate);
					IIMUAlignmentStatusObservation alignmentObservation = container.GetObservation<IIMUAlignmentStatusObservation>(ObservationType.IMUAlignmentStatus);
					switch (alignmentObservation.AlignmentStatus)
					{
						case IMUAlignmentStatus.Aligned:
							diagnostics.GNSSDiagnostics("IMUAlignmentStatus: " + alignmentObservation.AlignmentStatus.ToString());
							// Compared with the status saved on the previous epoch, so the Aligned
							// notification is shown only on the transition; the Unknown and
							// unaligned notifications repeat every epoch.
							if (imuAlignmentStatus != alignmentObservation.AlignmentStatus)
							{
								this._intaface.SendNotification(LanguageManager.GetTrText("_messBx185"), ToastType.LengthShort);
							}
							break;
						case IMUAlignmentStatus.Unknown:
							diagnostics.GNSSDiagnostics("IMUAlignmentStatus unknown. IMU state: " + alignmentObservation.AlignmentStatus.ToString());
							node.grec.quality = GpsQuality.GPS;
							this._intaface.SendNotification(LanguageManager.GetTrText("_messBx190"), ToastType.LengthLong);
							break;
						case IMUAlignmentStatus.Unaligned:
						case IMUAlignmentStatus.Aligning:
							diagnostics.GNSSDiagnostics("IMUAlignmentStatus unaligned. IMU state: " + alignmentObservation.AlignmentStatus.ToString());
							this._intaface.SendNotification(LanguageManager.GetTrText("_messBx184"), ToastType.LengthLong);
							node.grec.quality = GpsQuality.GPS;
							break;
						default:
							diagnostics.GNSSDiagnostics("IMUAlignmentStatus not defined");
							break;
					}
					// Saved after the switch so the next epoch's transition check sees this
					// epoch's status.
					imuAlignmentStatus = alignmentObservation.AlignmentStatus;
					imuNotAligned = (imuAlignmentStatus != IMUAlignmentStatus.Aligned);
				}
				string older1x;
				// The alignment text comes from the stored status, which may be from an earlier
				// epoch when this one had no alignment observation; it is empty when
				// `isAtuctioningEnabled()` is false.
				if(this.isAtuctioningEnabled())
                {
					older1x = imuAlignmentStatus.ToString();
				}
				else
                {
					older1x = string.Empty;
                }
				if (container.HasObservation<ICorrectionAgeObservation>(ObservationType.CorrectionAge))
				{
					ICorrectionAgeObservation correctionAgeObservation = container.GetObservation<ICorrectionAgeObservation>(ObservationType.CorrectionAge);
					if (correctionAgeObservation != null)
					{
						bool imuEnabled = isAtuctioningEnabled();
						node.grec.ageok = true;
						rtkage = correctionAgeObservation.Age.TotalSeconds;
						observations = observations + " Age: " + rtkage.ToString("F3");
						// An age below 99.9 can count as connected, but only if the rules below
						// allow it. An age of 99.9 or more always counts as disconnected.
						if (rtkage < 99.9)
						{
							if (forcedDisconnect)
							{
								// While a disconnect is forced, corrections count as disconnected
								// when the IMU is enabled or the age exceeds 10 s. In that case the age
								// is pinned to 99.9.
								if (imuEnabled || rtkage > 10.0)
								{
									connectedcorr = false;
									rtkage = 99.9;
								}
							}
							else
							{
								// An enabled IMU while the `_dpcsCorrectionConnection` survey is
								// running counts as disconnected. Otherwise only RTCM, RTCA, CMR
								// and CMRx set connected; any other mode leaves `connectedcorr` at
								// its previous value.
								if (_dpcsCorrectionConnection != null && _dpcsCorrectionConnection.SurveyState == SurveyState.Running && imuEnabled)
								{
									connectedcorr = false;
								}
								else
								{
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
						// Reports the age as a float after any pinning to 99.9, together with the
						// byte count, correction mode and alignment text.
						SendCorrChangeEvent(connectedcorr, (float)rtkage, receivedBytes, gpsCorrectionMode, older1x);
					}
					else
					{
						// A null observation marks the age invalid and pins it to 99.9, but sends
						// no correction event for this epoch.
						node.grec.ageok = false;
						rtkage = 99.9;
					}
				}
				else
				{
					// Without an age observation the event reports disconnected, age 99.9 and zero
					// bytes, while `rtkage` keeps its old value for the `UpdateRTKageValue` call
					// below.
					SendCorrChangeEvent(false, 99.9f, 0U, gpsCorrectionMode, older1x);
				}
				
				if (container.HasObservation<IDilutionOfPrecisionObservation>(ObservationType.DilutionOfPrecision))
				{
					IDilutionOfPrecisionObservation dopObservation = container.GetObservation<IDilutionOfPrecisionObservation>(ObservationType.DilutionOfPrecision);
					observations = string.Concat(new string[]
					{
						observations,
						" DOP: ",
						dopObservation.HDOP.ToString("F2"),
						" ",
						dopObservation.VDOP.ToString("F2"),
						" ",
						dopObservation.PDOP.ToString("F2")
					});
					// Stored both in the driver fields and in `node.grec`; the `node.grec` values
					// feed the DOP fallback for the rms values further down.
					hdop = (node.grec.hdop = dopObservation.HDOP);
					vdop = (node.grec.vdop = dopObservation.VDOP);
					pdop = (node.grec.pdop = dopObservation.PDOP);
					UpdateDOPValue(node.grec.hdop, gpsdoptype.hdop);
					UpdateDOPValue(node.grec.vdop, gpsdoptype.vdop);
					UpdateDOPValue(node.grec.pdop, gpsdoptype.pdop);
				}
				// Runs after the plain DOP block, so when both are present the extended values are
				// the ones kept.
				if (container.HasObservation<IExtendedDilutionOfPrecisionObservation>(ObservationType.ExtendedDilutionOfPrecision))
				{
					IExtendedDilutionOfPrecisionObservation extendedDilutionOfPrecisionObservation = container.GetObservation<IExtendedDilutionOfPrecisionObservation>(ObservationType.ExtendedDilutionOfPrecision);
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
					hdop = (node.grec.hdop = extendedDilutionOfPrecisionObservation.HDOP);
					vdop = (node.grec.vdop = extendedDilutionOfPrecisionObservation.VDOP);
					pdop = (node.grec.pdop = extendedDilutionOfPrecisionObservation.PDOP);
					UpdateDOPValue(node.grec.hdop, gpsdoptype.hdop);
					UpdateDOPValue(node.grec.vdop, gpsdoptype.vdop);
					UpdateDOPValue(node.grec.pdop, gpsdoptype.pdop);
				}
				bool hasAccuracy = false;
				if (container.HasObservation<IRmsObservation>(ObservationType.Rms))
				{
					// RMS sets only `rms3D` and passes zero vertical and horizontal values to
					// `UpdateCombinedRMSValue`; a Precision observation in the same epoch
					// overwrites `rms3D` again.
					IRmsObservation rms = container.GetObservation<IRmsObservation>(ObservationType.Rms);
					observations = observations + " RMS: " + rms.Rms.ToString();
					double rmsValue = rms.Rms;
					node.grec.rms3D = rmsValue;
					UpdateCombinedRMSValue(0.0, 0.0, rmsValue);
					hasAccuracy = true;
					_accuracy = accuracyEstimate.Rms;
				}
				if (container.HasObservation<IPrecisionObservation>(ObservationType.Precision))
				{
					IPrecisionObservation precisionObservation = container.GetObservation<IPrecisionObservation>(ObservationType.Precision);
					observations = string.Concat(new string[]
					{
						observations,
						" Prec: ",
						precisionObservation.HorizontalPrecision.ToString("F3"),
						" ",
						precisionObservation.VerticalPrecision.ToString("F3")
					});
					double vertical = precisionObservation.VerticalPrecision;
					double horizontal = precisionObservation.HorizontalPrecision;
					// While the IMU isn't aligned, 2.0 is added to both precisions before they are
					// stored, so the reported accuracy is visibly inflated.
					if (imuNotAligned)
					{
						vertical += 2.0;
						horizontal += 2.0;
						diagnostics.GNSSDiagnostics("Added IMU offset: " + vertical.ToString("F3") + " " + horizontal.ToString("F3"));
					}
					node.grec.rms1D = vertical;
					node.grec.rms2D = horizontal;
					// The 3D value is the root-sum-square of both components, e.g. 0.02 and 0.015
					// give 0.025; with the unaligned offset, 2.02 and 2.015 give about 2.853.
					node.grec.rms3D = Math.Sqrt(vertical * vertical + horizontal * horizontal);
					// Kept in fields so the ground-coordinate block can copy them into the tilt
					// phase precisions; an epoch without Precision leaves the older values there.
					_rtstd = horizontal;
					_intst = vertical;
					UpdateCombinedRMSValue(vertical, horizontal, node.grec.rms3D);
					hasAccuracy = true;
					_accuracy = accuracyEstimate.Prec;
				}
				if (container.HasObservation<IGroundPrecisionObservation>(ObservationType.GroundPrecision))
				{
					// Ground precision is used only for tilt averaging or the ground-point check;
					// otherwise it is ignored and the antenna precision stays.
					if (tiltAveraging || showCheckImuNonZ)
					{
						IGroundPrecisionObservation groundPrecisionObservation = container.GetObservation<IGroundPrecisionObservation>(ObservationType.GroundPrecision);
						observations = string.Concat(new string[]
						{
							observations,
							" GPrec: ",
							((IPrecisionObservation)groundPrecisionObservation).HorizontalPrecision.ToString("F3"),
							" ",
							((IPrecisionObservation)groundPrecisionObservation).VerticalPrecision.ToString("F3")
						});
						double groundVertical = ((IPrecisionObservation)groundPrecisionObservation).VerticalPrecision;
						double groundHorizontal = ((IPrecisionObservation)groundPrecisionObservation).HorizontalPrecision;
						if (imuNotAligned)
						{
							groundVertical += 2.0;
							groundHorizontal += 2.0;
							diagnostics.GNSSDiagnostics("Ground prec added IMU offset: " + groundVertical.ToString("F3") + " " + groundHorizontal.ToString("F3"));
						}
						node.grec.rms1D = groundVertical;
						node.grec.rms2D = groundHorizontal;
						node.grec.rms3D = Math.Sqrt(groundVertical * groundVertical + groundHorizontal * groundHorizontal);
						UpdateCombinedRMSValue(groundVertical, groundHorizontal, node.grec.rms3D);
						hasAccuracy = true;
						_accuracy = accuracyEstimate.GroundPrec;
					}
				}
				// After an epoch that had an accuracy observation, the first epoch without one
				// only switches to DOP and keeps the previous rms values. Only from the following
				// epoch are rms values derived from DOP.
				if (!hasAccuracy)
				{
					if (_accuracy == accuracyEstimate.Rms || _accuracy == accuracyEstimate.Prec || _accuracy == accuracyEstimate.GroundPrec)
					{
						_accuracy = accuracyEstimate.DOP;
					}
					else
					{
						// DOP is scaled by 1.96 into rms values, e.g. an HDOP of 1.5 gives an
						// `rms2D` of 2.94; vertical uses VDOP and 3D uses PDOP.
						node.grec.rms1D = node.grec.vdop * 1.96;
						node.grec.rms2D = node.grec.hdop * 1.96;
						node.grec.rms3D = node.grec.pdop * 1.96;
						UpdateCombinedRMSValue(node.grec.rms1D, node.grec.rms2D, node.grec.rms3D);
					}
				}
				if (container.HasObservation<ICoordinateObservation>(ObservationType.Coordinate))
				{
					this.lastPosition = DateTime.Now;
					coordinates = container.GetObservation<ICoordinateObservation>(ObservationType.Coordinate).Coordinates;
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
					// The height is taken as given with no geoid separation, and antenna height
					// and offset come from the driver model.
					node.grec.geoidsep = 0.0;
					node.grec.antht = _gnssDriverModel.TotalRoverAntennaHeight;
					node.grec.antvoff = _gnssDriverModel.AntennaHeightOffsetMetres;
					// In tilt use the antenna phase-centre position is saved before the ground
					// coordinate overwrites `wgs84`. Otherwise the total antenna height is
					// subtracted from the height here.
					if (tiltAveraging || showCheckImuNonZ)
					{
						node.grec.tilt.wgs84Phase.copyfrom(node.grec.wgs84);
					}
					else
					{
						node.grec.wgs84.alt = node.grec.wgs84.alt - node.grec.antht;
					}
					// Only a coordinate whose latitude, longitude and height are all exactly 0.0
					// is marked invalid; any single nonzero component makes it valid.
					node.grec.validcoord = !(coordinates.Latitude.Equals(0.0) && coordinates.Longitude.Equals(0.0) && coordinates.Height.Equals(0.0));
					node.grec.withinlimits = true;
					node.grec.baseid = referenceID;
				}
				observations += "\n";
				
				if (container.HasObservation<IGroundCoordinateObservation>(ObservationType.GroundCoordinate))
				{
					if (tiltAveraging || showCheckImuNonZ)
					{
						// Replaces the antenna position in `wgs84` with the ground point, so
						// `UpdatePosition` below reports the ground point. The phase precisions
						// copy the Precision values held in `_rtstd`/`_intst`.
						this.lastPosition = DateTime.Now;
						Ssi.Interfaces.Gnss.Coordinates groundCoordinates = ((Ssi.Interfaces.Gnss.Positioning.ICoordinateObservation)container.GetObservation<IGroundCoordinateObservation>(ObservationType.GroundCoordinate)).Coordinates;
						observations = observations + "Ground Lat " + SolvarixUnits.RadiansToDegrees(groundCoordinates.Latitude).ToString("F6") + "\n";
						observations = observations + "Ground Lon " + SolvarixUnits.RadiansToDegrees(groundCoordinates.Longitude).ToString("F6") + "\n";
						observations = observations + "Ground Hgt " + groundCoordinates.Height.ToString("F3") + "\n";
						node.grec.wgs84.lon = groundCoordinates.Longitude;
						node.grec.wgs84.lat = groundCoordinates.Latitude;
						node.grec.wgs84.alt = groundCoordinates.Height;
						node.grec.tilt.hPrecisionPhase = (float)_rtstd;
						node.grec.tilt.vPrecisionPhase = (float)_intst;
					}
				}
				if (container.HasObservation<IMagneticDisturbanceObservation>(ObservationType.MagneticDisturbance))
				{
					IMagneticDisturbanceObservation magneticDisturbanceObservation = container.GetObservation<IMagneticDisturbanceObservation>(ObservationType.MagneticDisturbance);
					// Values above 255 are clamped to 255 before the cast, so a large disturbance
					// doesn't wrap around in the byte field.
					node.grec.tilt.MagneticDisturbanceDir = ((magneticDisturbanceObservation.MagneticDirectionDisturbance > 255.0) ? byte.MaxValue : ((byte)magneticDisturbanceObservation.MagneticDirectionDisturbance));
					node.grec.tilt.MagneticDisturbanceStr = ((magneticDisturbanceObservation.MagneticStrengthDisturbance > 255.0) ? byte.MaxValue : ((byte)magneticDisturbanceObservation.MagneticStrengthDisturbance));
					// The flag is set when the larger of direction and strength disturbance
					// exceeds 50, e.g. 30 and 51 set it and 50 and 50 clear it; it is re-evaluated
					// only on epochs with this observation.
					if (Math.Max(node.grec.tilt.MagneticDisturbanceDir, node.grec.tilt.MagneticDisturbanceStr) > 50)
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
				if (container.HasObservation<ITiltObservation>(ObservationType.Tilt))
				{
					ITiltObservation tiltObservation = container.GetObservation<ITiltObservation>(ObservationType.Tilt);
					// Angles go into the driver's `Roll`, `Pitch` and `Yaw` in degrees. The text
					// printed below reads `node.grec.tilt`, which is refreshed from these
					// properties only near the end of the handler.
					Roll = SolvarixUnits.RadiansToDegrees(tiltObservation.Roll);
					Pitch = SolvarixUnits.RadiansToDegrees(tiltObservation.Pitch);
					Yaw = SolvarixUnits.RadiansToDegrees(tiltObservation.Yaw);
					observations = observations + "Pitch " + node.grec.tilt.Pitch.ToString("F6");
					observations = observations + " Roll " + node.grec.tilt.Roll.ToString("F6");
					observations = observations + " Yaw " + node.grec.tilt.Yaw.ToString("F6") + "\n";
				}
				if (container.HasObservation<ITiltPrecisionObservation>(ObservationType.TiltPrecision))
				{
					ITiltPrecisionObservation tiltPrecisionObservation = container.GetObservation<ITiltPrecisionObservation>(ObservationType.TiltPrecision);
					// Precisions are converted to degrees and narrowed to float.
					node.grec.tilt.sRoll = (float)SolvarixUnits.RadiansToDegrees(tiltPrecisionObservation.RollPrecision);
					node.grec.tilt.sPitch = (float)SolvarixUnits.RadiansToDegrees(tiltPrecisionObservation.PitchPrecision);
					node.grec.tilt.sYaw = (float)SolvarixUnits.RadiansToDegrees(tiltPrecisionObservation.YawPrecision);
					observations = observations + "Pitch Std " + node.grec.tilt.sPitch.ToString("F3");
					observations = observations + " Roll Std " + node.grec.tilt.sRoll.ToString("F3");
					observations = observations + " Yaw Std " + node.grec.tilt.sYaw.ToString("F3") + "\n";
				}
				if (container.HasObservation<IEpochObservation>(ObservationType.Epoch))
				{
					observations = observations + " Ep: " + container.GetObservation<IEpochObservation>(ObservationType.Epoch).Epoch.ToString();
				}
				if (container.HasObservation<ISatellitesObservation>(ObservationType.Satellites))
				{
					node.grec.svsused = container.GetObservation<ISatellitesObservation>(ObservationType.Satellites).NumberOfSatellites;
					observations = observations + " SVused: " + node.grec.svsused.ToString();
				}
				// The reference source is only logged, each epoch it is present; it doesn't change
				// `node.grec`.
				if (container.HasObservation<IReferenceSourceObservation>(ObservationType.ReferenceSource))
				{
					IReferenceSourceObservation referenceSourceObservation = container.GetObservation<IReferenceSourceObservation>(ObservationType.ReferenceSource);
					if (referenceSourceObservation != null)
					{
						if (referenceSourceObservation.ReferenceSystem != null)
						{
							diagnostics.GNSSDiagnostics("ReferenceSource", string.Format("Source-ReferenceFrame: {0} Epoch: {1}", referenceSourceObservation.ReferenceSystem.Name, referenceSourceObservation.ReferenceSystem.Epoch));
						}
					}
				}
				if (container.HasObservation<IReferenceSystemObservation>(ObservationType.ReferenceSystem))
				{
					IReferenceSystemObservation referenceSystemObservation = container.GetObservation<IReferenceSystemObservation>(ObservationType.ReferenceSystem);
					if (referenceSystemObservation != null)
					{
						if (referenceSystemObservation.ReferenceSystem != null)
						{
							node.grec.datum = getDatum(referenceSystemObservation.ReferenceSystem);
							// A change is logged only when the system name differs from the last
							// one seen, so a steady reference system is logged once.
							bool refChanged = !_lastRefStr.Equals(referenceSystemObservation.ReferenceSystem.Name);
							_lastRefStr = referenceSystemObservation.ReferenceSystem.Name;
							if (refChanged)
							{
								diagnostics.GNSSDiagnostics("ReferenceSystem", string.Format("Source-ReferenceSystem: {0} Epoch: {1} GlobalEpsgId: {2} Tectonic plate: {3}", new object[]
								{
									referenceSystemObservation.ReferenceSystem.Name,
									referenceSystemObservation.ReferenceSystem.Epoch,
									referenceSystemObservation.ReferenceSystem.GlobalEpsgId,
									referenceSystemObservation.ReferenceSystem.TectonicPlate
								}));
							}
						}
					}
				}
				else
				{
					// Without a reference system observation the datum falls back to
					// `referenceSourceSystem`. Here the change test compares against the derived
					// datum string, not the system name.
					if (referenceSourceSystem != null)
					{
						node.grec.datum = getDatum(referenceSourceSystem);
						bool refChanged = !_lastRefStr.Equals(node.grec.datum);
						_lastRefStr = node.grec.datum;
						if (refChanged)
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
						// With no source at all the datum is cleared. Because `_lastRefStr` starts
						// empty, this case at startup logs nothing until a source has been seen
						// and then lost.
						node.grec.datum = string.Empty;
						bool refChanged = !_lastRefStr.Equals(node.grec.datum);
						_lastRefStr = node.grec.datum;
						if (refChanged)
						{
							diagnostics.GNSSDiagnostics("ReferenceSystem", "Source: not available");
						}
					}
				}
				// Tilt sensor and attitude fields are reset every epoch and refilled only when the
				// bubble is supported and the mode is Codelite, TBC or SurePoint; otherwise the
				// record carries zero tilt.
				UpdateRTKageValue(rtkage);
				node.grec.tiltSensor.UseTilt = false;
				node.grec.tiltSensor.TiltX = 0f;
				node.grec.tiltSensor.TiltY = 0f;
				node.grec.tilt.Roll = 0f;
				node.grec.tilt.Pitch = 0f;
				node.grec.tilt.Yaw = 0f;
				if (supportsBubble)
				{
					if (collectionMode == CollectionMode.Codelite || collectionMode == CollectionMode.TBC || _gnssDriverModel.gpscoll_SurePoint)
					{
						// Tilt is used only when `TiltFlag` is 3 or 5; the angles are copied
						// whatever the flag.
						if (this.TiltFlag == 3 || this.TiltFlag == 5)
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
				// Built from the driver properties rather than the reset `node.grec` fields, so
				// the values passed on don't depend on the bubble condition above.
				float[] array = new float[]
				{
					(float)TiltX,
					(float)TiltY,
					(float)Pitch,
					(float)Roll
				};
				// A position goes out only if `wgs84` isn't empty, quality isn't INVALID and at
				// least one satellite is counted. `svsused` may be from an earlier epoch when this
				// one had no satellites observation.
				if (!node.grec.wgs84.isEmpty())
				{
					if (node.grec.quality != GpsQuality.INVALID && node.grec.svsused > 0)
					{
						// Recomputed because the alignment status may have changed since `older1x`
						// was first set.
						older1x = (isAtuctioningEnabled()) ? imuAlignmentStatus.ToString() : String.Empty;
						UpdatePosition(node.grec.wgs84, "", node.grec.tiltSensor.UseTilt, array, older1x);
						UpdateFixType(node.grec.quality, node.grec.fixtype);
					}
				}
				// Satellite count and correction mode are pushed only while `Running` is true and
				// `RunningProcess` is false.
				if (!RunningProcess)
				{
					if (Running)
					{
						UpdateSatCountOrCorrectionMode(node.grec.CorrectionMode, node.grec.quality, node.grec.svsused);
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception ends the epoch here after logging, so fields set before the
				// failure stay in `node.grec` and later updates such as the position aren't sent.
				diagnostics.GNSSDiagnostics(ex, "**OnNewTiltedPositioningObservations failed");
			}
		}
    }
}
