/*
 * Shows live GNSS receiver data in a dialog. After inflating its layout, it subscribes to the
 * application's GNSS unit as an observer, and each GNSSPositionData pushed to it is formatted as
 * text and written into the layout's text views. OnNext checks two flags on each update. One
 * covers position, projected coordinates and precision; the other covers RTK solution, correction
 * age and IMU status. A single update can refresh either group or both. The subscription lasts
 * from OnCreateView until OnDestroyView, or until the provider reports completion.
 */
using System;
using System.Globalization;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Android.App;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.StringExtension.Type;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class GNSSPositionDialogFragment : InSphereDialogFragment, IObserver<GNSSPositionData>
    {
        readonly IDiagnostics.IDiagnostics diagnostics;
        readonly ICoordinateSystemManager coordinateSystemManager;
        /// <summary>
        /// Holds the inflated dialog_gnss_position layout. OnNext writes into it, so it must be set
        /// before the subscription starts delivering values.
        /// </summary>
        View dialogView;
        /// <summary>
        /// Handle returned by the provider's Subscribe; disposing it stops further OnNext calls.
        /// </summary>
        private IDisposable unsubscriber;
        readonly ISolvarix solvarix;

        public GNSSPositionDialogFragment()
        {
            // The dependencies are resolved once, at construction, and kept for the life of the
            // fragment.
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            solvarix = Model.Instance.ApplicationManager.iSolvarix;
        }

        public override void ReferenceStrings()
        {
        }

        /// <summary>
        /// Shows the position layout, which follows the receiver's positions while it is shown.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.SetTitle(GetString(Resource.String.picker_title_gnss_position));
            // The layout is inflated and stored before subscribing. A provider that pushes a value
            // during Subscribe would otherwise reach OnNext with no view to write into.
            dialogView = inflater.Inflate(Resource.Layout.dialog_gnss_position, container, false);
            // The as-cast yields null if the GNSS unit is not an observable of GNSSPositionData.
            // Subscribe then does nothing, and the dialog keeps the layout's initial text.
            Subscribe(solvarix.GNSSUnit as IObservable<GNSSPositionData>);
            return dialogView;
        }

        public override void OnDestroyView()
        {
            // The subscription is dropped before the base class tears down the view, so no update
            // writes into a destroyed layout.
            Unsubscribe();
            base.OnDestroyView();
        }

        /// <summary>
        /// This and the following helpers look up their text views by id in the given view. They
        /// only work when passed the inflated dialog_gnss_position layout, as OnNext does with
        /// dialogView.
        /// </summary>
        public void GNSSPosition(View view, string latitude, string longitude, string elevation)
        {
            view.FindViewById<TextView>(Resource.Id.LatitudeTextView).SetText(latitude, TextView.BufferType.Normal);
            view.FindViewById<TextView>(Resource.Id.longitudeTextView).SetText(longitude,
                TextView.BufferType.Normal);
            view.FindViewById<TextView>(Resource.Id.elevationTextView).SetText(elevation, TextView.BufferType.Normal);
        }

        public void GNSSProjecton(View view, string easting, string northing, string elevation)
        {
            view.FindViewById<TextView>(Resource.Id.eastingTextView).SetText(easting, TextView.BufferType.Normal);
            view.FindViewById<TextView>(Resource.Id.northingTextView).SetText(northing, TextView.BufferType.Normal);
            view.FindViewById<TextView>(Resource.Id.projectedElevationTextView).SetText(elevation,
                TextView.BufferType.Normal);
        }

        public void GNSSPrecision(View view, string horizontal, string vertical)
        {
            view.FindViewById<TextView>(Resource.Id.radiusHorizontalTextView).SetText(horizontal, TextView.BufferType.Normal);
            view.FindViewById<TextView>(Resource.Id.radiusVerticalTextView).SetText(vertical, TextView.BufferType.Normal);
        }

        public void GNSSRTKstatus(View view, string solution, string age)
        {
            view.FindViewById<TextView>(Resource.Id.solutionTextView).SetText(solution, TextView.BufferType.Normal);
            view.FindViewById<TextView>(Resource.Id.ageTextView).SetText(age, TextView.BufferType.Normal);
        }

        public void GNSSIMUstatus(View view, string imuStatus)
        {
            TextView imu = view.FindViewById<TextView>(Resource.Id.titleIMU);
            TextView IMUstatus = view.FindViewById<TextView>(Resource.Id.timeSinceLastUpdate);
            // A null or empty status hides both the IMU title and the value, collapsing the row.
            // Any other text shows both rows and sets the value.
            if (string.IsNullOrEmpty(imuStatus))
            {
                imu.Visibility = ViewStates.Gone;
                IMUstatus.Visibility = ViewStates.Gone;
            }
            else
            {
                imu.Visibility = ViewStates.Visible;
                IMUstatus.Visibility = ViewStates.Visible;
                IMUstatus.SetText(imuStatus, TextView.BufferType.Normal);
            }
        }

        #region Interface Implementation

        public void Subscribe(IObservable<GNSSPositionData> provider)
        {
            // A null provider leaves unsubscriber unchanged, so no subscription exists and
            // Unsubscribe has nothing to dispose.
            if (provider != null)
                unsubscriber = provider.Subscribe(this);
        }

        public void Unsubscribe()
        {
            // Does nothing if no subscription was ever taken.
            if (unsubscriber != null)
                unsubscriber.Dispose();
        }

        public void OnCompleted()
        {
            // A completed stream ends the subscription in the same way as closing the dialog.
            Unsubscribe();
        }

        public void OnError(Exception ex)
        {
            // Errors from the provider are only logged at Error level. The subscription is not
            // disposed here and the displayed values stay as they were.
            diagnostics.CommonDiagnostics(ex, "", IDiagnostics.Types.DiagnosticsLevel.Error);
        }

        public void OnNext(GNSSPositionData value)
        {
            // A null update is ignored, leaving all displayed values unchanged.
            if (value is null)
                return;
            // Position-related fields are refreshed only when the update marks them as changed.
            // RTK fields are checked separately below.
            if (value.UpdatePosition)
            {
                string latitude;
                // Latitude and longitude are shown as degrees, minutes and seconds; the last
                // argument selects the latitude or longitude form.
                SolvarixStringExtension.DisplayAngle(value.LatLonHgt.lat, out latitude,
                    displayangleunittype.LatDegMinSec);
                string longitude;
                SolvarixStringExtension.DisplayAngle(value.LatLonHgt.lon, out longitude,
                    displayangleunittype.LonDegMinSec);
                // The geographic elevation uses the application's general distance unit, with the
                // unit's short name appended after a space.
                var lastElevation = SolvarixString.DisplayDistance(value.LatLonHgt.alt,
                                                 Model.Instance.UnitManager.distanceunit) + " " +
                                    SolvarixString.getunitsShort(Model.Instance.UnitManager
                                                       .distanceunit);
                GNSSPosition(this.dialogView, latitude, longitude, lastElevation);

                coord crsCoordinate;
                string easting;
                string northing;
                // Easting and northing use the coordinate system's horizontal unit when one is
                // defined. When it is Undefined, they fall back to the application's general
                // distance unit, as the geographic elevation does.
                if (coordinateSystemManager.crsHorizontalUnit != DistUnitType.Undefined)
                {
                    crsCoordinate = value.Coordinate;
                    easting = SolvarixString.DisplayDistance(crsCoordinate.E, coordinateSystemManager.crsHorizontalUnit) +
                              " " + SolvarixString.getunitsShort(coordinateSystemManager.crsHorizontalUnit);
                    crsCoordinate = value.Coordinate;
                    northing = SolvarixString.DisplayDistance(crsCoordinate.N, coordinateSystemManager.crsHorizontalUnit) +
                               " " + SolvarixString.getunitsShort(coordinateSystemManager.crsHorizontalUnit);
                }
                else
                {
                    crsCoordinate = value.Coordinate;
                    easting = SolvarixString.DisplayDistance(crsCoordinate.E,
                                  Model.Instance.UnitManager.distanceunit) + " " +
                              SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit);
                    crsCoordinate = value.Coordinate;
                    northing = SolvarixString.DisplayDistance(crsCoordinate.N,
                                   Model.Instance.UnitManager.distanceunit) + " " +
                               SolvarixString.getunitsShort(Model.Instance.UnitManager
                                                  .distanceunit);
                }

                // The projected elevation always uses the coordinate system's vertical unit, with
                // no fallback for an undefined unit. It replaces the earlier geographic elevation
                // text in the same variable.
                crsCoordinate = value.Coordinate;
                lastElevation = SolvarixString.DisplayDistance(crsCoordinate.L,
                                                coordinateSystemManager.crsVerticallUnit) + " " +
                                SolvarixString.getunitsShort(coordinateSystemManager.crsVerticallUnit);
                GNSSProjecton(this.dialogView, easting, northing, lastElevation);

                // Horizontal and vertical precision are always shown in the application's general
                // distance unit, whatever the coordinate system's units are.
                var horizontalPrecession = SolvarixString.DisplayDistance(value.PrecisionHorizontal,
                                               Model.Instance.UnitManager.distanceunit) + " " +
                                           SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit);
                var verticalPrecession = SolvarixString.DisplayDistance(value.PrecisionVertical,
                                             Model.Instance.UnitManager.distanceunit) + " " +
                                         SolvarixString.getunitsShort(Model.Instance.UnitManager
                                                            .distanceunit);
                GNSSPrecision(this.dialogView, horizontalPrecession, verticalPrecession);
            }

            // RTK and IMU fields are refreshed only when the update marks them as changed,
            // independently of the position flag.
            if (value.UpdataRTK)
            {
                // The IMU row is updated first, and may be hidden, before the solution text is
                // built.
                GNSSIMUstatus(this.dialogView, value.IMUStatus);
                var tempRTKqoFD = string.Empty;
                switch (value.RTKQuality)
                {
                    case GpsQuality.RTKFIX:
                        tempRTKqoFD = CurrentContext.Resources.GetString(Resource.String.label_RTKFIXED);
                        break;
                    case GpsQuality.RTKFLOAT:
                        tempRTKqoFD = CurrentContext.Resources.GetString(Resource.String.label_RTKFLOAT);
                        break;
                    case GpsQuality.DGPS:
                        tempRTKqoFD = CurrentContext.Resources.GetString(Resource.String.label_DGPS);
                        break;
                    case GpsQuality.GPS:
                        tempRTKqoFD = CurrentContext.Resources.GetString(Resource.String.label_GPS);
                        break;
                    // MANUAL and SIMULATION share one label via a C# 9 pattern combinator.
                    case GpsQuality.MANUAL or GpsQuality.SIMULATION:
                        tempRTKqoFD = CurrentContext.Resources.GetString(Resource.String.label_SIM);
                        break;
                    case GpsQuality.TrackingRtkFloat:
                        tempRTKqoFD = CurrentContext.Resources.GetString(Resource.String.label_TRACKINGRTKFLOAT);
                        break;
                    case GpsQuality.TrackingRtkFixed:
                        tempRTKqoFD = CurrentContext.Resources.GetString(Resource.String.label_TRACKINGRTKFIXED);
                        break;
                    case GpsQuality.IMU:
                        tempRTKqoFD = CurrentContext.Resources.GetString(Resource.String.label_IMU);
                        break;
                    case GpsQuality.INS:
                        tempRTKqoFD = CurrentContext.Resources.GetString(Resource.String.label_INS);
                        break;

                    // Any other quality yields an empty label, so the solution text starts with
                    // the space added below.
                    default:
                        tempRTKqoFD = string.Empty;
                        break;
                }

                // The fix type is appended with a "D" suffix. For example, RTKFIX with a FixType
                // of 3 shows the RTK fixed label followed by " 3D". An unmatched quality with
                // FixType 2 shows " 2D".
                tempRTKqoFD = tempRTKqoFD + " " + value.FixType + "D";
                // The correction age uses two decimals and the invariant culture, so 1.5 appears
                // as "1.50" with a dot, whatever the device locale.
                var rtkAge = value.RTKage.ToString("F2", NumberFormatInfo.InvariantInfo);
                GNSSRTKstatus(this.dialogView, tempRTKqoFD, rtkAge);
            }
        }

        #endregion
    }
}
