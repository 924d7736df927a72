/*
 * A dialog that shows satellite positions, the PDOP and per-system satellite counts, fed by GNSS
 * satellite data from the application's GNSS unit. On attach, Act subscribes this dialog as an
 * observer of the unit, marks the unit's skyplot as active and builds the paints. OnCreateView
 * inflates the layout that later redraws look up. Each OnNext hands the data to the Skyplot model,
 * then redraws from that model. OnDetach ends the subscription and clears the active flag, while
 * destroy, back press and cancel each send a skyplot show request.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Core.Tools;

using AndroidGraphics = Android.Graphics;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Core.Model.Provider;
using System.Runtime.CompilerServices;
using Java.Interop;
using System.Security.AccessControl;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Application.Droid.Views;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class SkyplotDialog : InSphereDialogFragment, IObserver<GNSSSatelliteData>
    {

        /// <summary>
        /// Reset to false on every OnResume; OnDestroy reads it to decide whether a second show
        /// request is sent.
        /// </summary>
        private bool manualDismiss = false;
        public bool ManualDismiss
        {
            get { return manualDismiss; }
            set { manualDismiss = value; }
        }

        private readonly IDiagnostics.IDiagnostics diagnostics;
        private View contentView;
        private readonly Skyplot skyplot;

        private readonly Core.Model.Interfaces.ISolvarix solvarix;

        /// <summary>
        /// Handle returned by the provider's Subscribe; it stays null when Act found no GNSS unit,
        /// and is disposed in Unsubscribe.
        /// </summary>
        System.IDisposable unsubscriber;

        /// <summary>
        /// Created in Act, so these stay null until the fragment is attached; DrawSatellites picks
        /// one per satellite system.
        /// </summary>
        private AndroidGraphics.Paint backgroundPaint;
        private AndroidGraphics.Paint axisPaint;
        private AndroidGraphics.Paint gpsCavPaint;
        private AndroidGraphics.Paint gpsPaint;
        private AndroidGraphics.Paint glonassCavPaint;
        private AndroidGraphics.Paint beidouInvalidPaint;
        private AndroidGraphics.Paint galileoCavPaint;

        public SkyplotDialog()
            : base()
        {
            // get a reference to the diagnostics service
            diagnostics = (IDiagnostics.IDiagnostics)DependencyManager.Get<IDiagnostics.IDiagnostics>();

            // create our view variable
            contentView = null;

            // create our essential tools
            skyplot = new Skyplot();

            // Read once here; GNSSUnit is looked up again and null-checked at each use, so it may
            // be absent.
            solvarix = Model.Instance.ApplicationManager.iSolvarix;
        }

        /// <summary>
        /// The version check keeps Act from running twice on newer platforms, where the Context
        /// overload below is also called during attach.
        /// </summary>
        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);

            if ((int)Android.OS.Build.VERSION.SdkInt <= (int)Android.OS.BuildVersionCodes.LollipopMr1)
            {
                Act(activity);
            }
        }

        public override void OnAttach(Android.Content.Context activity)
        {
            base.OnAttach(activity);
            Act(activity);
        }

        /// <summary>
        /// Subscribes before the paints exist, but an early OnNext does no drawing because
        /// UpdateSkyplot returns while contentView is still null.
        /// </summary>
        private void Act(Android.Content.Context activity)
        {
            if (solvarix.GNSSUnit != null)
            {
                // The cast throws InvalidCastException if the unit does not implement
                // IObservable<GNSSSatelliteData>.
                Subscribe((IObservable<GNSSSatelliteData>)solvarix.GNSSUnit);
                solvarix.GNSSUnit.SkyPlotActive = true;
            }

            // create our paints
            backgroundPaint = new AndroidGraphics.Paint()
            {
                Dither = true,
                FilterBitmap = true,
                AntiAlias = true,
                Color = ColorHelper.GetColor(activity, Resource.Color.skyplot_bg_color)
            };
            backgroundPaint.SetStyle(AndroidGraphics.Paint.Style.Fill);

            axisPaint = new AndroidGraphics.Paint()
            {
                Dither = true,
                FilterBitmap = true,
                AntiAlias = true,
                Color = ColorHelper.GetColor(activity, Resource.Color.skyplot_axis_color)
            };

            gpsCavPaint = new AndroidGraphics.Paint()
            {
                Dither = true,
                FilterBitmap = true,
                AntiAlias = true,
                Color = ColorHelper.GetColor(activity, Resource.Color.gpscav)
            };

            gpsPaint = new AndroidGraphics.Paint()
            {
                Dither = true,
                FilterBitmap = true,
                AntiAlias = true,
                Color = ColorHelper.GetColor(activity, Resource.Color.skyplot_gps_color)
            };


            glonassCavPaint = new AndroidGraphics.Paint()
            {
                Dither = true,
                FilterBitmap = true,
                AntiAlias = true,
                Color = ColorHelper.GetColor(activity, Resource.Color.glonasscav)
            };

            beidouInvalidPaint = new AndroidGraphics.Paint()
            {
                Dither = true,
                FilterBitmap = true,
                AntiAlias = true,
                Color = ColorHelper.GetColor(activity, Resource.Color.beidouinvalid)
            };

            galileoCavPaint = new AndroidGraphics.Paint()
            {
                Dither = true,
                FilterBitmap = true,
                AntiAlias = true,
                Color = ColorHelper.GetColor(activity, Resource.Color.galileocav)
            };

            gpsPaint.SetStyle(AndroidGraphics.Paint.Style.Fill);
            axisPaint.SetStyle(AndroidGraphics.Paint.Style.Fill);
            beidouInvalidPaint.SetStyle(AndroidGraphics.Paint.Style.Fill);
            gpsCavPaint.SetStyle(AndroidGraphics.Paint.Style.Fill);
            glonassCavPaint.SetStyle(AndroidGraphics.Paint.Style.Fill);
            galileoCavPaint.SetStyle(AndroidGraphics.Paint.Style.Fill);
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // ok, let's set our dialog's title to something logical and inflate our view
            this.Dialog.SetTitle(GetString(Resource.String.skyplot_dialog_title));
            // The returned view is kept so UpdateSkyplot can find the skyplot and text views
            // inside it; attachToRoot is false because the fragment adds the view to the dialog
            // itself.
            contentView = inflater.Inflate(Resource.Layout.skyplot_dialog, container, false);

            return contentView;
        }



        public override Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState)
        {
            Android.App.Dialog da = base.OnCreateDialog(savedInstanceState);
            // The listener gets a reference back to this dialog through OurBoss.
            OurOnKeyListener om = new OurOnKeyListener();
            om.OurBoss = this;
            da.SetOnKeyListener(om);
            return da;
        }

        public override void OnResume()
        {
            base.OnResume();
            ManualDismiss = false;
        }

        public override void ReferenceStrings()
        {
        }

        /// <summary>
        /// The flag is copied before the first send. The false request is always sent, and unless
        /// ManualDismiss was set since the last resume it is followed at once by a true request.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            bool mManualDismiss = ManualDismiss;
            solvarix.SendShowSkyplot(false);

            if (mManualDismiss == false)
                solvarix.SendShowSkyplot(true);
        }

        /// <summary>
        /// Undoes Act: the subscription is disposed and SkyPlotActive is cleared when a unit is
        /// present.
        /// </summary>
        public override void OnDetach()
        {
            base.OnDetach();

            Unsubscribe();
            if (solvarix.GNSSUnit != null)
            {
                solvarix.GNSSUnit.SkyPlotActive = false;
            }
        }

        /// <summary>
        /// Back press and cancel below both send a false show request without the follow-up that
        /// OnDestroy may add.
        /// </summary>
        public override void OurOnBackPressed()
        {
            base.OurOnBackPressed();
            solvarix.SendShowSkyplot(false);
        }


        public override void OnCancel(Android.Content.IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            solvarix.SendShowSkyplot(false);
        }


        /// <summary>
        /// Called from OnNext after the model is updated; it does nothing until OnCreateView has
        /// run.
        /// </summary>
        public void UpdateSkyplot()
        {
            if (contentView == null)
                return;

            DrawSatellites();
            UpdatePdop();
            UpdateUsedNumbers();
        }

        // draw every satellite list of the model onto the dialog's skyplot view
        private void DrawSatellites()
        {
            // The marker area is the view's current size, so before layout the width and height
            // are 0 and every satellite lands on the center.
            SkyplotView sv = contentView.FindViewById<SkyplotView>(Resource.Id.Skyplot_View);
            var rect = new Android.Graphics.Rect(0, 0, sv.Width, sv.Height);
            // Marker size: 6 dp converted to pixels and rounded.
            int d = (int)Math.Round((double)Brimeto.Solvarix.Application.GUI.Droid.Helper.ScalingAndroid.DpToPx(6));

            // Earlier markers are cleared so each update shows only the latest lists; the three
            // SBAS lists share one paint, and Invalidate requests a single redraw after all lists
            // are added.
            sv.ClearSatellites();
            DrawSatellites(rect, d, skyplot.Satellites(sattype.gps), gpsPaint, sv);
            DrawSatellites(rect, d, skyplot.Satellites(sattype.galileo), galileoCavPaint, sv);
            DrawSatellites(rect, d, skyplot.Satellites(sattype.beidou), beidouInvalidPaint, sv);
            DrawSatellites(rect, d, skyplot.Satellites(sattype.SBAS_WAAS), gpsCavPaint, sv);
            DrawSatellites(rect, d, skyplot.Satellites(sattype.SBAS_EGNOS), gpsCavPaint, sv);
            DrawSatellites(rect, d, skyplot.Satellites(sattype.SBAS_SDCM), gpsCavPaint, sv);
            DrawSatellites(rect, d, skyplot.Satellites(sattype.NO_EGNOS_NO_WAAS), glonassCavPaint, sv);
            sv.Invalidate();
        }

        // show the PDOP of the last satellite data, or "-" while there is none
        private void UpdatePdop()
        {
            TextView pdop = contentView.FindViewById<TextView>(Resource.Id.Skyplot_PDOP_value);
            float? value = skyplot.Pdop();
            // "F1" keeps one decimal, so 1.234 shows as "1.2"; a null value shows "-".
            pdop.SetText(value.HasValue ? value.Value.ToString("F1") : "-", TextView.BufferType.Normal);
        }

        // draw the satellites of one list onto a skyplot view
        private void DrawSatellites(Android.Graphics.Rect rect, int d, List<satrec> c, AndroidGraphics.Paint p, SkyplotView sv)
        {
            // Places each satellite on a polar plot centered in rect: north is up and east is
            // right, and the distance from center grows as the elevation falls.
            int x, y, k, j;
            double el, azi, tempx, tempy, sinAzi, cosAzi;

            // figure out the center positions - in our case it is just in the center always
            x = rect.CenterX();
            y = rect.CenterY();

            // find out what width we have to work with
            k = (rect.Right - x) / 6; 

            //find out what height we have to work with 
            j = (rect.Bottom - y) / 6;

            // use the smaller of width and height
            int w = (k < j ? k : j);

            // if we don't have valid satellite data there is nothing to draw
            if (c != null)
            {
                // iterate through the satellite list
                foreach (satrec s in c)
                {
                    // local variable
                    int j2;

                    // retrieve the azimuth
                    azi = s.azimuth;

                    // store the elevation - the parser returns satellite elevations are degrees above
                    // the horizon, so we need to subtract this from ninety and normalize it to the pixel
                    // height and width of the skyplot
                    el = 90 - s.elevation;
                    // One unit per 15 degrees below zenith. Example: a 600x400 view gives center
                    // (300,200), k=50, j=33, w=33; elevation 45 gives radius 33*45/15=99,
                    // elevation 90 gives 0 (center), elevation 0 gives 198.
                    el = w * el / 15;


                    // calculate the sine and cosine of the azimuth in radians
                    sinAzi = (double)Math.Sin(SolvarixUnits.DecimalDegreesToRadians(azi));
                    // With azimuth 90 and radius 99, x becomes 300+99=399 and y stays near 200, a
                    // point right of center; azimuth 0 moves the point straight up because screen
                    // y grows downward.
                    cosAzi = (double)Math.Cos(SolvarixUnits.DecimalDegreesToRadians(azi));

                    // find out where on the x axis this satellite lies based upon it's
                    // elevation and azimuth
                    tempx = x + el * sinAzi;

                    // find out where on the y axis this satellite lies based upon it's
                    // elevation and azimuth
                    tempy = y - el * cosAzi;

                    // the satellite number
                    j2 = s.satno;

                    // The double coordinates are truncated toward zero by the int cast; the
                    // satellite number and its used flag go to the view with each marker.
                    sv.AddSatellite((int)tempx, (int)tempy, d, p, j2, s.used);
                }
            }
        }

        // update the total count next to the text "Available" for each system
        private void UpdateUsedNumbers()
        {
            // Counts seven satellite types, which are not the same set as the lists DrawSatellites
            // draws; GLONASS, for example, is counted as sattype.glonass but drawn from the
            // NO_EGNOS_NO_WAAS list.
            TextView ta;
            var i = skyplot.SatelliteCount(sattype.gps);
            ta = contentView.FindViewById<TextView>(Resource.Id.data_gps_available);
            ta.SetText(i.ToString(), TextView.BufferType.Normal);

            TextView gl;
            var la = skyplot.SatelliteCount(sattype.glonass);
            gl = contentView.FindViewById<TextView>(Resource.Id.data_glonass_available);
            gl.SetText(la.ToString(), TextView.BufferType.Normal);

            TextView ga;
            var da = skyplot.SatelliteCount(sattype.galileo);
            ga = contentView.FindViewById<TextView>(Resource.Id.data_galileo_available);
            ga.SetText(da.ToString(), TextView.BufferType.Normal);

            TextView bea;
            var bo = skyplot.SatelliteCount(sattype.beidou);
            bea = contentView.FindViewById<TextView>(Resource.Id.data_beidou_available);
            bea.SetText(bo.ToString(), TextView.BufferType.Normal);

            TextView ndic;
            var ic = skyplot.SatelliteCount(sattype.ndicorrection);
            ndic = contentView.FindViewById<TextView>(Resource.Id.data_ndicorrections_available);
            ndic.SetText(ic.ToString(), TextView.BufferType.Normal);

            TextView wsm;
            var wm = skyplot.SatelliteCount(sattype.wsm);
            wsm = contentView.FindViewById<TextView>(Resource.Id.data_wsm_available);
            wsm.SetText(wm.ToString(), TextView.BufferType.Normal);

            TextView qz;
            var zz = skyplot.SatelliteCount(sattype.qzss);
            qz = contentView.FindViewById<TextView>(Resource.Id.data_qzss_available);
            qz.SetText(zz.ToString(), TextView.BufferType.Normal);
        }

        /// <summary>
        /// A null provider is ignored and leaves any earlier handle in place.
        /// </summary>
        public void Subscribe(IObservable<GNSSSatelliteData> provider)
        {
            if (provider != null)
                this.unsubscriber = provider.Subscribe(this);
        }

        public void Unsubscribe()
        {
            // The null-conditional call makes this a no-op when no subscription was made.
            unsubscriber?.Dispose();
        }

        /// <summary>
        /// When the provider completes, the subscription ends and the last drawing stays on screen.
        /// </summary>
        public void OnCompleted()
        {
            this.Unsubscribe();
        }

        public void OnError(Exception error)
        {
            // Errors go only to the model; no redraw follows.
            skyplot.OnError(error);
        }

        public void OnNext(GNSSSatelliteData value)
        {
            // The model is updated first so that UpdateSkyplot reads the new data.
            skyplot.OnNext(value);
            this.UpdateSkyplot();
        }
    }
}
