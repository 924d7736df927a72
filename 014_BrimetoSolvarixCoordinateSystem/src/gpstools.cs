/*
 * Converts GNSS positions between WGS84 geographic, earth-centred, projected grid and calibrated
 * local coordinates, and solves the calibration that maps grid ("world" or plane) coordinates onto
 * surveyed local ("adjust") coordinates. The static transformer and time-transformer fields are
 * shared by all callers and must be assigned before the external-library conversions can succeed.
 * calibrationresolve picks a fit by calibration type. The fits first recompute each observation's
 * plane coordinates from its WGS84 position through ConvertFromLLAToENL, then write shift,
 * rotation, scale and height terms into gcal.pars. updateresids then reapplies WorldToLocal2d and
 * WorldToLocal1d to every observation to store residuals.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Brimeto.GeodeticXWrapper;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.CoordinateSystem
{
    public partial class gpstools
    {
        /// <summary>
        /// External transformer used by ConvertFromLLAToENL; while it is null that method returns
        /// false.
        /// </summary>
        private static IGeodeticXTransformer transform;
        /// <summary>
        /// Time-dependent transformer used only when an RtxEpoch above zero is given; if it is
        /// null, the conversion falls back to a plain conversion without the epoch shift.
        /// </summary>
        private static IGeodeticXRFTransformer timeGL;
        private static IGeodeticXRFTransformer timeLG;
        private static double rtxSourceEpoch = 0.0;
        private static double rtxTargetEpoch = 0.0;

        /// <summary>
        /// Starts with no external transformer, so external-library conversions fail until a caller
        /// assigns Transformer.
        /// </summary>
        static gpstools()
        {
            Transformer = null;
        }

        public static IGeodeticXTransformer Transformer
        {
            get { return transform; }
            set { transform = value; }
        }

        public static IGeodeticXRFTransformer timeGLTransformer
        {
            get { return timeGL; }

            set { timeGL = value; }
        }

        public static IGeodeticXRFTransformer timeLGTransformer
        {
            get { return timeLG; }
            set { timeLG = value; }
        }

        public static double sourceEpoch
        {
            get { return rtxSourceEpoch; }
            set { rtxSourceEpoch = value; }
        }

        public static double targetEpoch
        {
            get { return rtxTargetEpoch; }
            set { rtxTargetEpoch = value; }
        }

        /// <summary>
        /// Ellipsoidal height = orthometric height in newc.z + geoid undulation at the WGS84
        /// lat/lon, e.g. 100.0 + 30.0 gives alt 130.0. Returns false and leaves gps unchanged when
        /// there is no preset or geoid, or when the undulation lookup fails.
        /// </summary>
        public static bool MSLtoHAE(IProjection ourpreset, ref gpsnode gps)

        {
            Double gh = 0; //Undulation

            if ((ourpreset == null) || (ourpreset.Geoid == null)) return false;
            if (!ourpreset.Geoid.GetGeoidHt(gps.grec.wgs84.lat, gps.grec.wgs84.lon, ref gh, true)) return false;
            gps.grec.wgs84.alt = gps.grec.newc.z + gh;
            return true;
        }


        /// <summary>
        /// Inverse of MSLtoHAE: newc.z = alt - undulation, e.g. 130.0 - 30.0 = 100.0. The
        /// undulation is again looked up at the WGS84 lat/lon, so a round trip uses the same value.
        /// </summary>
        public static bool HAEtoMSL(IProjection ourpreset, ref gpsnode gps)
        {
            Double gh = 0; //Undulation

            if ((ourpreset == null) || (ourpreset.Geoid == null)) return false;
            if (!ourpreset.Geoid.GetGeoidHt(gps.grec.wgs84.lat, gps.grec.wgs84.lon, ref gh, true)) return false;
            gps.grec.newc.z = gps.grec.wgs84.alt - gh;
            return true;
        }

        /// <summary>
        /// newobs is first set to the WGS84 position, so geocentric and WGS84 projections return
        /// true with newobs holding WGS84 unchanged. For other projections the datum is either
        /// built from the GNSS setting manager's current calibration (geocentric and Helmert
        /// calibrations) or read from the datum file, and then ConverttoLocalDatum applies it to
        /// gps.
        /// </summary>
        public static bool ConvertFromWGS84EllipseToLocalEllipse(ref gpsnode gps, CalibrationType ctype)
        {
            var gpssetman = DependencyManager.Get<IGNSSSettingManager>();
            ICoordinateSystemManager coord = DependencyManager.Get<ICoordinateSystemManager>();
            gps.grec.newobs = gps.grec.wgs84;
            ProjectionType prt = gps.grec.projection;
            if (prt == ProjectionType.geocentric)
            {
                return true;
            }

            if (prt == ProjectionType.wgs84)
            {
                return true;
            }

            datumrec dtm = new datumrec();
            if (ctype == CalibrationType.CalibGeocentric || ctype == CalibrationType.CalibHelmert4Parameter)
            {
                // GetCalibratedDatum returns null when the calibration has invalid parameters or
                // there is no current projection, and that null is what is passed on.
                dtm = GetCalibratedDatum(gpssetman.current_gpscalibrec);
            }
            else
            {
                // The datum-file path works only with the Solvarix library and throws otherwise.
                // The calibrated path above has no such check.
                if (!coord.UseSolvarixProjection)
                {
                    throw new Exception("Only for Solvarix Transformation Library (ConvertFromWGS84EllipseToLocalEllipse)");
                }

                // The manager's current datum goes in by ref and is written back, so whatever
                // GetDatumFromFile leaves in it becomes the manager's current datum.
                datumrec reference = coord.current_datum;
                Tools.DatumrecTools.GetDatumFromFile(dtm, ref reference, coord.datumfile, gps.grec.datum);
                coord.current_datum = reference;
            }

            Tools.datum7pt.ConverttoLocalDatum(ref gps, dtm);
            return true;
        }



        /// <summary>
        /// Unlike the overload above, the Solvarix check comes before the projection checks, so
        /// this overload throws even for geocentric or WGS84 projections when the Solvarix library
        /// is off.
        /// </summary>
        public static bool ConvertFromWGS84EllipseToLocalEllipse(ref gpsnode gps, gpscalibrec grec)
        {
            bool usepenmapprojection = DependencyManager.Get<ICoordinateSystemManager>().UseSolvarixProjection;

            if (!usepenmapprojection)
            {
                throw new Exception("Only for Solvarix Transformation Library (ConvertFromWGS84EllipseToLocalEllipse)");
            }

            gps.grec.newobs = gps.grec.wgs84;
            ProjectionType projection = gps.grec.projection;
            if (projection == ProjectionType.geocentric)
            {
                return true;
            }

            if (projection == ProjectionType.wgs84)
            {
                return true;
            }

            datumrec tDtm = new datumrec();
            tDtm = GetCalibratedDatum(grec);
            Tools.datum7pt.ConverttoLocalDatum(ref gps, tDtm);
            return true;
        }



        /// <summary>
        /// enl is reset to zero first. Without a transformer or preset it therefore returns false
        /// with zeros, while the Solvarix case below returns Invalid.
        /// </summary>
        public static bool ConvertFromLLAToENL(ref coord enl, CalibrationType ctype, earthcoord earth, bool iswgs84, IProjection ourpreset, double RtxEpoch)
        {
            ICoordinateSystemManager cssm = DependencyManager.Get<ICoordinateSystemManager>();
            enl = new coord(0.0, 0.0, 0.0);
            bool usepenmapprojection = cssm.UseSolvarixProjection;
            // This path uses the external transformer only. Under the Solvarix library it gives
            // Invalid and false.
            if (usepenmapprojection)
            {
                enl = coord.Invalid;
                return false;
            }

            if ((Transformer == null) || (ourpreset == null))
            {
                return false;
            }

            geoErrorCode err = geoErrorCode.geoErrNone;
            double npp = 0.0;
            double epp = 0.0;
            double hpp = 0.0;
            double ecefX = 0.0;
            double ecefY = 0.0;
            double ecefZ = 0.0;
            double shiftedX = 0.0;
            double shiftedY = 0.0;
            double shiftedZ = 0.0;
            geoCoordinateTypes target = geoCoordinateTypes.geoUTMNC;
            // iswgs84 decides whether earth is read as WGS84 or as local-datum geographic
            // coordinates. The output is always the grid type held in target.
            geoCoordinateTypes gct = iswgs84 ? geoCoordinateTypes.geoLLH : geoCoordinateTypes.geoLocalLLH;

            // With an epoch the conversion has three steps (geographic to earth-centred, the time
            // transformer's shift, earth-centred to grid), and each step runs only if the one
            // before returned no error.
            if (RtxEpoch > 0.0)
            {
                double epoch = RtxEpoch;
                double currentEpoch = 0.0;
                if (timeGLTransformer == null)
                {
                    err = geoErrorCode.geoErrNoTimeTransformer;
                }
                else
                {
                    err = Transformer.Transform(gct, earth.lat, earth.lon, earth.alt, geoCoordinateTypes.geoECEF, out ecefX, out ecefY, out ecefZ);
                    if (err == geoErrorCode.geoErrNone)
                    {
                        // epoch is an out argument, so the RtxEpoch value copied into it above is
                        // overwritten here, not passed in.
                        err = timeGLTransformer.Transform(out epoch, ecefX, ecefY, ecefZ, out currentEpoch, out shiftedX, out shiftedY, out shiftedZ);
                        if (err == geoErrorCode.geoErrNone)
                        {
                            err = Transformer.Transform(geoCoordinateTypes.geoECEF, shiftedX, shiftedY, shiftedZ, target, out npp, out epp, out hpp);
                        }
                    }
                }
            }
            else
            {
                err = Transformer.Transform(gct, earth.lat, earth.lon, earth.alt, target, out npp, out epp, out hpp);
            }

            if (err == geoErrorCode.geoErrNone)
            {
                // enl holds easting in x, northing in y and height in z, so epp goes to x and npp
                // to y.
                enl.x = epp;
                enl.y = npp;
                enl.z = hpp;
            }
            else
            {
                enl.copyfrom(coord.Invalid);
            }

            if (err != geoErrorCode.geoErrNone)
            {
                // A missing time transformer is logged as information, and the call is retried
                // with epoch 0.0. That takes the single-step branch, so the retry cannot recurse
                // again.
                if (err == geoErrorCode.geoErrNoTimeTransformer)
                {
                    DependencyManager.Get<IDiagnostics.IDiagnostics>().CommonDiagnostics("RTX time dependent transformation not possible", DiagnosticsLevel.Info);
                    return ConvertFromLLAToENL(ref enl, ctype, earth, iswgs84, ourpreset, 0.0);
                }

                // Other transform errors return false, with enl set to Invalid.
                return false;
            }

            // Calibrated callers get the preset's map offset applied to enl, using a fresh default
            // gpscalculationrec. CalibNone callers get the raw grid result.
            if (ctype != CalibrationType.CalibNone)
            {
                gpscalculationrec gcal = new gpscalculationrec();
                ourpreset.AddMapOffsetTGL(ref enl, gcal, true);
            }

            return true;
        }

        /// <summary>
        /// WGS84 to grid, then the calibration g (horizontal and vertical) when it has valid
        /// parameters.
        /// </summary>
        public static bool ConvertFromLLAToENL(ref coord enl, earthcoord wgs84, gpscalibrec g, IProjection ourpreset)
        {
            // CalibNone keeps the preset's map offset off, because calibration g is applied below
            // in its place.
            if (!ConvertFromLLAToENL(ref enl, CalibrationType.CalibNone, wgs84, true, ourpreset, 0.0))
            {
                return false;
            }

            if (g == null || g.gcal == null || !g.gcal.validparams)
            {
                return true;
            }

            // The horizontal and height parts are both written into the separate local value. enl
            // is copied over only at the end, so the height step still sees the uncalibrated grid
            // x and y.
            coord local = default(coord);
            WorldToLocal2d(ref local, enl, g.gcal);
            WorldToLocal1d(ref local, enl, g.gcal);
            enl.copyfrom(local);
            return true;
        }

        /// <summary>
        /// Thin wrappers over datum7pt: WGS84 lat/lon/alt to earth-centred X/Y/Z and back. They
        /// return datum7pt's success flag.
        /// </summary>
        public static bool ConvertFromWGS84ToGeocentric(earthcoord wgs84, ref coord geocentric)
        {
            return Tools.datum7pt.GetXYZFromLatLonAlt(ref geocentric.x, ref geocentric.y, ref geocentric.z, wgs84.lat, wgs84.lon, wgs84.alt);
        }


        public static bool ConvertFromGeocentricToWGS84(ref earthcoord wgs84, coord geocentric)
        {
            return Tools.datum7pt.GetLatLonAltFromXYZ(geocentric.x, geocentric.y, geocentric.z, ref wgs84.lat, ref wgs84.lon, ref wgs84.alt);
        }
        /// <summary>
        /// Returns a copy of the current projection's datum record. Only geocentric calibrations
        /// overwrite its transform parameters with gcal.pars, so a Helmert calibration gets the
        /// unmodified copy. Returns null when no calibration is needed or the copy fails.
        /// </summary>
        public static datumrec GetCalibratedDatum(gpscalibrec gcal)
        {
            if (!DoesDatumNeedCalibrating(gcal))
            {
                return null;
            }


            ICoordinateSystemManager coordsm = DependencyManager.Get<ICoordinateSystemManager>();
            {
                datumrec localDat = new datumrec();



                if (!DatumrecTools.copyfrom(localDat, coordsm.current_projection.dRec))
                {
                    return null;
                }


                if (gcal.gcal.ctype == CalibrationType.CalibGeocentric)
                {
                    localDat.OverWriteTransformParameters(gcal.gcal.pars);
                }

                return localDat;
            }




        }
        /// <summary>
        /// True only for a geocentric or Helmert4Parameter calibration with valid parameters while
        /// a current projection exists. Null gcal or any other type gives false.
        /// </summary>
        public static bool DoesDatumNeedCalibrating(gpscalibrec gcal)
        {
            if (gcal != null)
            {
                DependencyManager.Get<IGNSSSettingManager>();
                if ((gcal.gcal.ctype != CalibrationType.CalibGeocentric) && (gcal.gcal.ctype != CalibrationType.CalibHelmert4Parameter))
                {
                    return false;
                }

                if ((gcal.gcal.validparams == false) || (DependencyManager.Get<ICoordinateSystemManager>().current_projection == null)) { return false; }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Maps local coordinates back to world coordinates. world x/y start as a copy of local,
        /// and world.z is written only by the height steps, so it keeps its incoming value when
        /// calcht is false.
        /// </summary>
        public static bool Local3dToWorld(coord local, ref coord world, gpscalculationrec gcal)
        {
            double cos = 0;
            double sin = 0;
            world.x = local.x;
            world.y = local.y;

            if (gcal.validparams)
            {
                if ((gcal.ctype == CalibrationType.CalibPlane) || (gcal.ctype == CalibrationType.CalibPlaneHt) || (gcal.ctype == CalibrationType.CalibAffine) || (gcal.ctype == CalibrationType.CalibLCL))
                {
                    // Solves the plane equations local.x = p0 + a*wx - b*wy and local.y = p1 +
                    // a*wy + b*wx, with a = pars[4] and b = pars[5]. det = a²+b² is zero only for
                    // a degenerate fit, which returns false with world equal to local.
                    double det = (SolvarixMath.sqr(gcal.pars[4]) + SolvarixMath.sqr(gcal.pars[5]));
                    if (det < 1e-20) { return false; }
                    // Example: p0=10, p1=20, a=1, b=0 and local (110, 220) give det 1, world.x
                    // 100, and through the b≈0 branch world.y (220-20)/1 = 200.
                    world.x = ((local.x - gcal.pars[0]) * gcal.pars[4] + (local.y - gcal.pars[1]) * gcal.pars[5]) / det;
                    if (Math.Abs(gcal.pars[5]) < 1e-10) { world.y = (local.y - gcal.pars[1]) / gcal.pars[4]; }
                    else
                    {
                        world.y = (gcal.pars[0] + gcal.pars[4] * world.x - local.x) / gcal.pars[5];//changed from (local.x - (gcal.pars[0]+gcal.pars[4]*world.x)) to deal with inverted y scale
                    }
                    if (!gcal.calcht) { return true; }
                    // Height removes the offset pars[6] and the tilt terms pars[7] and pars[8],
                    // here multiplied by the world coordinates themselves rather than by centroid
                    // differences.
                    world.z = local.z - (gcal.pars[6]) - gcal.pars[7] * world.x - gcal.pars[8] * world.y;
                    return true;
                }
            }

            if (gcal.validparams)
            {
                if ((gcal.ctype == CalibrationType.CalibAffine2) || (gcal.ctype == CalibrationType.CalibAffineHt2))
                {
                    // Undoes the second affine form: local is taken relative to the local
                    // centroid, rotated by minus pars[2] degrees, divided by the scale pars[3],
                    // then shifted by pars[0..1].
                    cos = Math.Cos(-1.0 * SolvarixUnits.DegreesToRadians(gcal.pars[2]));
                    sin = Math.Sin(-1.0 * SolvarixUnits.DegreesToRadians(gcal.pars[2]));
                    local.E -= gcal.centroid.E;
                    local.N -= gcal.centroid.N;
                    world.E = 1.0 / gcal.pars[3] * (local.E * cos - local.N * sin);
                    world.N = 1.0 / gcal.pars[3] * (local.E * sin + local.N * cos);
                    world.E += gcal.pars[0];
                    world.N += gcal.pars[1];
                    if (!gcal.calcht) { return true; }
                    // The height tilt is measured from the centroid, as in WorldToLocal1d, but
                    // with the world coordinates just computed.
                    world.z = local.z - (gcal.pars[6] + gcal.pars[7] * (gcal.centroid.x - world.x) + gcal.pars[8] * (gcal.centroid.y - world.y));
                    return true;
                }
            }

            // Helmert4Parameter is applied below even when validparams is false. Every other case
            // ends here with world x/y copied from local.
            if (gcal.ctype != CalibrationType.CalibHelmert4Parameter)
            {
                return true;
            }

            // As in the Affine2 branch, pars[2] holds degrees and is converted to radians here.
            cos = Math.Cos(-1.0 * SolvarixUnits.DegreesToRadians(gcal.pars[2]));
            sin = Math.Sin(-1.0 * SolvarixUnits.DegreesToRadians(gcal.pars[2]));
            // The shift pars[0..1] and the centroid are both removed before rotating, and only the
            // centroid is added back afterwards.
            local.E -= gcal.pars[0] + gcal.centroid.E;
            local.N -= gcal.pars[1] + gcal.centroid.N;
            world.E = 1.0 / gcal.pars[3] * (local.E * cos - local.N * sin);
            world.N = 1.0 / gcal.pars[3] * (local.E * sin + local.N * cos);
            world.E += gcal.centroid.E;
            world.N += gcal.centroid.N;
            return true;
        }
        /// <summary>
        /// local starts as a copy of world, so invalid parameters or an unhandled type give the
        /// identity mapping.
        /// </summary>
        public static bool WorldToLocal2d(ref coord local, coord world, gpscalculationrec gcal)
        {
            local.x = world.x;
            local.y = world.y;
            if (!gcal.validparams)
            {
                return true;
            }

            if ((gcal.ctype == CalibrationType.CalibPlane) || (gcal.ctype == CalibrationType.CalibPlaneHt) || (gcal.ctype == CalibrationType.CalibAffine))
            {
                // Similarity about the origin: a = pars[4] and b = pars[5] carry scale times cos
                // and sin. Example: pars[0]=10, pars[1]=20, a=1, b=0 map world (100, 200) to local
                // (110, 220).
                local.x = gcal.pars[0] + gcal.pars[4] * world.x - gcal.pars[5] * world.y;
                local.y = gcal.pars[1] + gcal.pars[4] * world.y + gcal.pars[5] * world.x;
                return true;
            }

            if ((gcal.ctype == CalibrationType.CalibAffine2) || (gcal.ctype == CalibrationType.CalibAffineHt2) || (gcal.ctype == CalibrationType.CalibLCL))
            {
                // Centroid-anchored form: world is taken relative to pars[0..1] (the plane
                // centroid that Helmert4Parameter stores), then rotated and scaled by pars[4..5]
                // and placed at the local centroid.
                world.x -= gcal.pars[0];
                world.y -= gcal.pars[1];
                local.x = gcal.centroid.x + gcal.pars[4] * world.x - gcal.pars[5] * world.y;
                local.y = gcal.centroid.y + gcal.pars[4] * world.y + gcal.pars[5] * world.x;
                return true;
            }

            if (gcal.ctype == CalibrationType.CalibHelmert4Parameter)
            {
                // pars[2] is converted from degrees to radians here. Helmert4Parameter stores it
                // in degrees and keeps the rotation in pars[4]/pars[5], not in pars[2].
                double cos_1 = Math.Cos(SolvarixUnits.DegreesToRadians(gcal.pars[2]));
                double sin_1 = Math.Sin(SolvarixUnits.DegreesToRadians(gcal.pars[2]));
                // Local = pars[3] * R(pars[2]) * (world - centroid) + pars[0..1] + centroid.
                world.E -= gcal.centroid.E;
                world.N -= gcal.centroid.N;
                local.E = gcal.pars[3] * (world.E * cos_1 - world.N * sin_1);
                local.N = gcal.pars[3] * (world.E * sin_1 + world.N * cos_1);
                local.E += gcal.pars[0] + gcal.centroid.E;
                local.N += gcal.pars[1] + gcal.centroid.N;
            }

            return true;
        }
        /// <summary>
        /// Only calcht is checked, not validparams. With calcht false, the local height equals the
        /// world height.
        /// </summary>
        public static bool WorldToLocal1d(ref coord local, coord world, gpscalculationrec gcal)
        {
            local.z = world.z;
            if (!gcal.calcht)
            {
                return true;
            }

            if (gcal.ctype == CalibrationType.CalibPlane || gcal.ctype == CalibrationType.CalibPlaneHt || gcal.ctype == CalibrationType.CalibAffine ||
                gcal.ctype == CalibrationType.CalibAffine2 || gcal.ctype == CalibrationType.CalibAffineHt2 || gcal.ctype == CalibrationType.CalibLCL)
            {
                // Offset plus a tilted plane: local.z = pars[6] + pars[7]*(cx - wx) + pars[8]*(cy
                // - wy) + world.z. Example: pars[6]=2.0 with zero slopes turns 100.0 into 102.0.
                local.z = gcal.pars[6] + gcal.pars[7] * (gcal.centroid.x - world.x) + gcal.pars[8] * (gcal.centroid.y - world.y) + world.z;
                return true;
            }

            if (gcal.ctype == CalibrationType.CalibHelmert4Parameter)
            {
                // The Helmert tilt is measured from baselocal instead of from the centroid.
                local.z = gcal.pars[6] + gcal.pars[7] * (gcal.baselocal.E - world.E) + gcal.pars[8] * (gcal.baselocal.N - world.N) + world.z;
            }

            return true;
        }


        /// <summary>
        /// Returns the index of the first observation after lastindex that is valid for the plane
        /// fit, or -1 if there is none. Passing -1 starts the search at index 0, and passing the
        /// previous result walks through the valid points in order.
        /// </summary>
        public static int getnextvalidadjustplaneitem(gpscalibrec gcal, int lastindex)
        {
            for (int i = lastindex + 1; i < gcal.obs.Count; ++i)
            {
                if (calibobsrec.ValidIDadjustplane(gcal.obs[i]))
                {
                    return i;
                }
            }

            return -1;
        }
        /// <summary>
        /// Same forward scan as above, but for observations valid for the height fit.
        /// </summary>
        public static int getnextvalidadjusthtitem(gpscalibrec gcal, int lastindex)
        {
            for (int i = lastindex + 1; i < gcal.obs.Count; ++i)
            {
                if (calibobsrec.ValidIDadjustheight(gcal.obs[i]))
                {
                    return i;
                }
            }

            return -1;
        }
        /// <summary>
        /// Shift-only fit from the first valid plane point: rotation 0, scale 1, pars[4]=1,
        /// pars[5]=0. WorldToLocal2d's plane form then adds pars[0..1]. Example: plane (100, 200)
        /// and local (110, 195) give shift (10, -5).
        /// </summary>
        public static bool Adjustment2D1pt(ref gpscalibrec gcal)
        {
            int index = getnextvalidadjustplaneitem(gcal, -1);
            if (index < 0)
            {
                return (false);
            }

            calibobsrec obs = gcal.obs[index];
            if (obs == null)
            {
                return (false);
            }

            gcal.gcal.pars[2] = 0;
            gcal.gcal.pars[3] = 1.0;
            gcal.gcal.pars[4] = 1.0;
            gcal.gcal.pars[5] = 0.0;
            gcal.gcal.pars[0] = obs.adjustcoord.x - obs.planecoord.x;
            gcal.gcal.pars[1] = obs.adjustcoord.y - obs.planecoord.y;
            gcal.gcal.centroid.x = obs.adjustcoord.x;
            gcal.gcal.centroid.y = obs.adjustcoord.y;
            return true;
        }
        /// <summary>
        /// Exact fit from the first two valid plane points. The angle comes from the cross (det)
        /// and dot products of the plane and local difference vectors. The shift is chosen so that
        /// obs1 maps exactly onto its local coordinates.
        /// </summary>
        public static bool Adjustment2D2pt(ref gpscalibrec gcal, bool fixScale, double scale)
        {
            int index = getnextvalidadjustplaneitem(gcal, -1);
            if (index < 0)
            {
                return (false);
            }

            calibobsrec obs1 = gcal.obs[index];
            if (obs1 == null)
            {
                return (false);
            }

            int index2 = getnextvalidadjustplaneitem(gcal, index);
            if (index2 < 0)
            {
                return (false);
            }

            calibobsrec obs2 = gcal.obs[index2];
            if (obs2 == null)
            {
                return (false);
            }

            double dE1E2 = obs1.planecoord.x - obs2.planecoord.x;
            double dN1N2 = obs1.planecoord.y - obs2.planecoord.y;
            double dE1E2Adj = obs1.adjustcoord.x - obs2.adjustcoord.x;
            double dN1N2Adj = obs1.adjustcoord.y - obs2.adjustcoord.y;
            double a = dE1E2 * dE1E2 + dN1N2 * dN1N2;
            // a is the squared plane distance between the two points, so coinciding points give
            // false before any division by a.
            if (a.Equals(0))
            {
                return (false);
            }

            double det = dE1E2 * dN1N2Adj - dN1N2 * dE1E2Adj;
            double dot = dE1E2 * dE1E2Adj + dN1N2 * dN1N2Adj;
            gcal.gcal.pars[2] = SolvarixCogo.FindAngle(0.0, 0.0, dot, det);
            // sin and cos are taken while pars[2] is still in radians. The stored value is then
            // turned into degrees.
            double sin = Math.Sin(gcal.gcal.pars[2]);
            double cos = Math.Cos(gcal.gcal.pars[2]);
            gcal.gcal.pars[2] = SolvarixUnits.RadiansToDegrees(gcal.gcal.pars[2]);
            if (fixScale)
            {
                gcal.gcal.pars[3] = scale;
            }
            else if (Math.Abs(sin) > Math.Abs(cos))
            {
                gcal.gcal.pars[3] = (dN1N2Adj * dE1E2 - dE1E2Adj * dN1N2) / (sin * a);
            }
            else
            {
                gcal.gcal.pars[3] = (dE1E2Adj * dE1E2 + dN1N2Adj * dN1N2) / (cos * a);
            }

            gcal.gcal.pars[0] = obs1.adjustcoord.x - gcal.gcal.pars[3] * (cos * obs1.planecoord.x - sin * obs1.planecoord.y);
            gcal.gcal.pars[1] = obs1.adjustcoord.y - gcal.gcal.pars[3] * (cos * obs1.planecoord.y + sin * obs1.planecoord.x);
            // pars[4..5] hold scale*cos and scale*sin, the form that WorldToLocal2d's plane branch
            // reads.
            gcal.gcal.pars[4] = gcal.gcal.pars[3] * cos;
            gcal.gcal.pars[5] = gcal.gcal.pars[3] * sin;
            return true;
        }


        /// <summary>
        /// Least-squares four-parameter fit about the centroids. Only observations with idtype
        /// &gt;= 2 are used, a different filter from ValidIDadjustplane. validparams is set to true
        /// at the start, whatever the outcome.
        /// </summary>
        public static bool Helmert4Parameter(ref gpscalibrec gcal, bool fixScale, double scale)
        {
            gcal.gcal.validparams = true;
            int numpoints = 0;
            int redundancy = 0;
            double weightbufferCount = 0;
            double weightbuffer2 = 0;
            double weightbuffer3 = 0;
            double weightbuffer4 = 0;
            double refE = 0;
            double refN = 0;
            double refPlE = 0;
            double refPlN = 0;
            foreach (calibobsrec tryob in gcal.obs)
            {
                if (tryob.idtype >= 2)
                {
                    // The first used point becomes the reference. Sums are built from differences
                    // to it, which keeps the magnitudes small before averaging, and it is added
                    // back when the centroids are formed.
                    if (!(numpoints > 0))
                    {
                        refE = tryob.adjustcoord.E;
                        refN = tryob.adjustcoord.N;
                        refPlE = tryob.planecoord.E;
                        refPlN = tryob.planecoord.N;
                    }

                    numpoints++;
                    weightbufferCount += (tryob.adjustcoord.E - refE);
                    weightbuffer2 += (tryob.adjustcoord.N - refN);
                    weightbuffer3 += (tryob.planecoord.E - refPlE);
                    weightbuffer4 += (tryob.planecoord.N - refPlN);
                }
            }

            if (numpoints < 1)
            {
                return false;
            }

            //Calculate centroids
            weightbufferCount = (weightbufferCount / numpoints) + refE;
            weightbuffer2 = (weightbuffer2 / numpoints) + refN;
            weightbuffer3 = (weightbuffer3 / numpoints) + refPlE;
            weightbuffer4 = (weightbuffer4 / numpoints) + refPlN;
            gcal.gcal.centroid.E = weightbufferCount;
            gcal.gcal.centroid.N = weightbuffer2;

            double ptotal = 0;
            double qtotal = 0;
            double rtotal = 0;
            double stotal = 0;
            double ttotal = 0;
            foreach (calibobsrec icalpoint in gcal.obs)
            {
                // Every observation gets centred coordinates written back, including ones excluded
                // from the fit. Only the used ones feed the sums.
                icalpoint.planecoordcal.E = icalpoint.planecoord.E - weightbuffer3;
                icalpoint.planecoordcal.N = icalpoint.planecoord.N - weightbuffer4;
                icalpoint.adjustcoordcal.E = icalpoint.adjustcoord.E - weightbufferCount;
                icalpoint.adjustcoordcal.N = icalpoint.adjustcoord.N - weightbuffer2;
                if (icalpoint.idtype >= 2)
                {
                    ptotal += icalpoint.adjustcoordcal.E * icalpoint.planecoordcal.N;
                    qtotal += icalpoint.adjustcoordcal.N * icalpoint.planecoordcal.E;
                    rtotal += icalpoint.adjustcoordcal.E * icalpoint.planecoordcal.E;
                    stotal += icalpoint.adjustcoordcal.N * icalpoint.planecoordcal.N;
                    ttotal += icalpoint.planecoordcal.y * icalpoint.planecoordcal.y + icalpoint.planecoordcal.x * icalpoint.planecoordcal.x;
                }
            }

            double costerm = 1.0;
            double sinterm = 1.0;
            // A single point gives no rotation or scale, so with pars[0..1] as that plane point
            // and the centroid as its local point, the fit becomes a plain shift.
            if (numpoints == 1)
            {
                costerm = 1.0;
                sinterm = 0.0;
                gcal.gcal.pars[3] = 1.0;
                gcal.gcal.pars[2] = 0.0;
                redundancy = 1;
            }
            else
            {
                // With t the sum of squared centred plane coordinates, (r+s)/t estimates scale*cos
                // and (p-q)/t the negated scale*sin. That is why pars[5] below stores -sinterm.
                sinterm = (ptotal - qtotal) / ttotal;
                costerm = (rtotal + stotal) / ttotal;
                if (fixScale)
                {
                    // A fixed scale of 0 is replaced by 1. Both terms are divided by the fixed
                    // scale, and the redundancy is numpoints - 1 instead of numpoints.
                    if (scale.Equals(0))
                    {
                        scale = 1.0;
                    }

                    gcal.gcal.pars[3] = scale;
                    sinterm /= gcal.gcal.pars[3];
                    costerm /= gcal.gcal.pars[3];
                    redundancy = numpoints - 1;
                }
                else
                {
                    gcal.gcal.pars[3] = Math.Sqrt(costerm * costerm + sinterm * sinterm);
                    redundancy = numpoints;
                }

                // The angle is normalised into the 0..360 degree range. WorldToLocal2d's centroid
                // forms read pars[4..5], not this angle.
                gcal.gcal.pars[2] = Math.Atan2(sinterm, costerm);
                gcal.gcal.pars[2] = SolvarixUnits.RadiansToDegrees(gcal.gcal.pars[2]);
                while (gcal.gcal.pars[2] < 0.0)
                {
                    gcal.gcal.pars[2] += 360.0;
                }

                while (gcal.gcal.pars[2] > 360.0)
                {
                    gcal.gcal.pars[2] -= 360.0;
                }
            }

            // pars[0..1] are the plane centroid, the anchor that the centroid-based WorldToLocal2d
            // branches subtract.
            gcal.gcal.pars[0] = weightbuffer3;
            gcal.gcal.pars[1] = weightbuffer4;
            gcal.gcal.pars[4] = costerm;
            gcal.gcal.pars[5] = -sinterm;

            double sumsqE = 0;
            double sumsqN = 0;
            foreach (calibobsrec resobs in gcal.obs)
            {
                if (resobs.idtype >= 2)
                {
                    // adjustcoordcal is overwritten with the fitted local position. The residual
                    // here is observed minus fitted, whereas updateresids uses fitted minus
                    // observed.
                    WorldToLocal2d(ref resobs.adjustcoordcal, resobs.planecoord, gcal.gcal);
                    resobs.residual.E = resobs.adjustcoord.E - resobs.adjustcoordcal.E;
                    resobs.residual.N = resobs.adjustcoord.N - resobs.adjustcoordcal.N;
                    sumsqE += resobs.residual.E * resobs.residual.E;
                    sumsqN += resobs.residual.N * resobs.residual.N;
                }
            }

            // Example: three points with a free scale give redundancy 3 and divisor 2*3 - 3 = 3.
            // One point gives divisor 2 - 1 = 1.
            gcal.gcal.s0 = Math.Sqrt((sumsqE + sumsqN) / (2 * numpoints - redundancy));
            double sd = gcal.gcal.s0 * Math.Sqrt(2.0);
            gcal.gcal.sdpars[1] = sd;
            gcal.gcal.sdpars[0] = sd;
            gcal.gcal.sdpars[2] = 0;
            gcal.gcal.sdpars[3] = 0;
            return (true);
        }

        /// <summary>
        /// Height offset from the first valid height point: slopes and their deviations are zeroed,
        /// pars[6] = local height - plane height, and calcht is switched on.
        /// </summary>
        public static bool Adjustment1D1pt(ref gpscalibrec gcal)
        {
            int index = getnextvalidadjusthtitem(gcal, -1);
            if (index < 0)
            {
                return false;
            }

            calibobsrec obs = gcal.obs[index];
            if (obs == null)
            {
                return false;
            }

            gcal.gcal.pars[6] = 0;
            gcal.gcal.pars[7] = 0.0;
            gcal.gcal.pars[8] = 0;
            gcal.gcal.sdpars[6] = 0.0;
            gcal.gcal.sdpars[7] = 0.0;
            gcal.gcal.sdpars[8] = 0.0;
            gcal.gcal.centroid.z = obs.adjustcoord.z;
            gcal.gcal.pars[6] = obs.adjustcoord.z - obs.planecoord.z;
            gcal.gcal.calcht = true;
            return true;
        }

        /// <summary>
        /// The height offset is the mean of (local height - plane height) over the valid height
        /// points. Zero such points gives false with the parameters untouched.
        /// </summary>
        public static bool Adjustment1DnPt(ref gpscalibrec gcal)
        {
            int count = 0;
            double meanoffset = 0.0;
            double sumsq = 0.0;
            for (int i = 0; i < gcal.obs.Count; i++)
            {
                calibobsrec obs = gcal.obs[i];
                if (calibobsrec.ValidIDadjustheight(obs))
                {
                    count++;
                    meanoffset += obs.adjustcoord.z - obs.planecoord.z;
                }
            }

            if (count > 0)
            {
                meanoffset /= count;
            }
            else
            {
                return false;
            }

            for (int i = 0; i < gcal.obs.Count; i++)
            {
                calibobsrec obs = gcal.obs[i];
                if (calibobsrec.ValidIDadjustheight(obs))
                {
                    double diff = meanoffset - (obs.adjustcoord.z - obs.planecoord.z);
                    sumsq += diff * diff;
                }
            }

            gcal.gcal.calcht = true;
            gcal.gcal.pars[6] = meanoffset;
            gcal.gcal.pars[7] = 0.0;
            gcal.gcal.pars[8] = 0.0;
            if (count == 1)
            {
                gcal.gcal.sdpars[6] = 0.0;
            }
            else
            {
                // Sample standard deviation with n-1. Example: offsets 1.0, 1.2 and 1.4 give mean
                // 1.2, sum of squares 0.08, and sdpars[6] = sqrt(0.04) = 0.2.
                gcal.gcal.sdpars[6] = Math.Sqrt(sumsq / (count - 1));
            }

            gcal.gcal.sdpars[7] = 0.0;
            gcal.gcal.sdpars[8] = 0.0;
            // centroid.z receives the mean offset, not a height.
            gcal.gcal.centroid.z = meanoffset;
            return true;
        }

        /// <summary>
        /// Height calibration. Except for LCL, each valid plane observation first gets its plane
        /// height replaced by the grid height computed from WGS84, and any conversion failure
        /// aborts with false. One valid height point then uses the single-point fit, and more use
        /// the mean.
        /// </summary>
        public static bool Adjustment1D(ref gpscalibrec gcal, bool LCL, IProjection ourpreset)
        {
            if (gcal == null)
            {
                return false;
            }

            int count = gpscalibrec.HowManyAdjusthtPoints(gcal);
            if (count == 0)
            {
                return false;
            }

            coord enl = default(coord);
            foreach (calibobsrec obs in gcal.obs)
            {
                if (!LCL)
                {
                    // The plane-validity test picks which heights are refreshed, while the count
                    // above and the fits use the height-validity test.
                    if (calibobsrec.ValidIDadjustplane(obs))
                    {
                        if (!ConvertFromLLAToENL(ref enl, CalibrationType.CalibNone, obs.wgs84ell, true, ourpreset, obs.RtxEpoch))
                        {
                            return false;
                        }

                        obs.planecoord.z = enl.z;
                    }
                }
            }

            if (count == 1)
            {
                return Adjustment1D1pt(ref gcal);
            }

            return Adjustment1DnPt(ref gcal);
        }

        /// <summary>
        /// Horizontal local-to-world parameters: the plane coordinates are first recomputed from
        /// WGS84 (not for LCL), then one point gives a shift, two points shift, rotation and
        /// scale, and more points the least squares Helmert fit. calcht adds the height fit.
        /// </summary>
        public static bool Adjustment2D(ref gpscalibrec gcal, bool calcht, bool wted, bool fixScale, double scale, bool LCL, IProjection ourpreset)
        {
            // Forwards to the private overload with aboutCentroid false.
            return Adjustment2D(ref gcal, calcht, fixScale, scale, LCL, ourpreset, false);
        }

        /// <summary>
        /// aboutCentroid fits with Helmert4Parameter whatever the count, which gives the
        /// centroid-anchored parameters (pars[0..1] the plane centroid, centroid the local one) that
        /// the LCL and second affine types apply; the one- and two-point fits give a plain shift.
        /// </summary>
        private static bool Adjustment2D(ref gpscalibrec gcal, bool calcht, bool fixScale, double scale, bool LCL, IProjection ourpreset, bool aboutCentroid)
        {
            if (gcal == null)
            {
                return false;
            }

            // Zero valid plane points returns false before validparams is touched.
            int count = gpscalibrec.HowManyAdjustplanePoints(gcal);
            if (count == 0)
            {
                return false;
            }

            coord enl = default(coord);
            // LCL calibrations keep the stored plane coordinates. All others overwrite x/y with
            // fresh grid coordinates from each point's WGS84 position and epoch.
            if (!LCL)
            {
                foreach (calibobsrec obs in gcal.obs)
                {
                    if (calibobsrec.ValidIDadjustplane(obs))
                    {
                        if (!ConvertFromLLAToENL(ref enl, CalibrationType.CalibNone, obs.wgs84ell, true, ourpreset, obs.RtxEpoch))
                        {
                            return false;
                        }

                        obs.planecoord.x = enl.x;
                        obs.planecoord.y = enl.y;
                    }
                }
            }

            bool valid;
            if (aboutCentroid)
            {
                valid = Helmert4Parameter(ref gcal, fixScale, scale);
            }
            else if (count == 1)
            {
                valid = Adjustment2D1pt(ref gcal);
            }
            else if (count == 2)
            {
                valid = Adjustment2D2pt(ref gcal, fixScale, scale);
            }
            else
            {
                valid = Helmert4Parameter(ref gcal, fixScale, scale);
            }

            // The height fit runs only after a successful horizontal fit, and validparams takes
            // the combined result, so a failed height fit also invalidates the horizontal one.
            if (valid && calcht)
            {
                valid = Adjustment1D(ref gcal, LCL, ourpreset);
            }

            gcal.gcal.validparams = valid;
            return valid;
        }

        /// <summary>
        /// The horizontal fit of the LCL and second affine calibrations; the plane coordinates
        /// are recomputed from WGS84 unless LCL.
        /// </summary>
        public static bool AdjustmentLocal2D(ref gpscalibrec gcal, bool calcht, bool wted, bool fixScale, double scale, bool LCL, IProjection ourpreset)
        {
            return Adjustment2D(ref gcal, calcht, fixScale, scale, LCL, ourpreset, true);
        }

        /// <summary>
        /// Geocentric calibration: one point gives the shift of that point; more points give the
        /// mean shift between the local and WGS84 earth-centred coordinates (no rotation, scale 1).
        /// </summary>
        public static bool affinetransform(ref gpscalibrec g, bool calcht, IProjection ourpreset, ICoordinateSystem coordinateSystem)
        {
            if (g == null)
            {
                return false;
            }

            // The divisor count comes from the same HowManyAffinePoints/ValidIDaffinepoint pair
            // used with true, so the means below are taken over exactly the points counted. Zero
            // or one point goes to the single-point routine.
            int count = gpscalibrec.HowManyAffinePoints(g, true);
            if (count <= 1)
            {
                return affinetransform1pt(ref g);
            }

            g.gcal.initpars(true);
            double dx = 0.0;
            double dy = 0.0;
            double dz = 0.0;
            foreach (calibobsrec obs in g.obs)
            {
                if (calibobsrec.ValidIDaffinepoint(obs, true))
                {
                    dx += obs.localgeo.x - obs.wgs84geo.x;
                    dy += obs.localgeo.y - obs.wgs84geo.y;
                    dz += obs.localgeo.z - obs.wgs84geo.z;
                }
            }

            // Example: two points whose local-minus-WGS84 X differences are 1.0 and 3.0 give
            // pars[0] = 2.0. pars[3..5] are zero, and pars[6] and pars[7] are set to 1.0.
            g.gcal.pars[0] = dx / count;
            g.gcal.pars[1] = dy / count;
            g.gcal.pars[2] = dz / count;
            g.gcal.pars[3] = 0.0;
            g.gcal.pars[4] = 0.0;
            g.gcal.pars[5] = 0.0;
            g.gcal.pars[6] = 1.0;
            g.gcal.pars[7] = 1.0;
            g.gcal.validparams = true;
            return true;
        }

        /// <summary>
        /// validparams is cleared and the parameters re-initialised first, so a failed call leaves
        /// an invalid calibration. Only the first valid point is used.
        /// </summary>
        public static bool affinetransform1pt(ref gpscalibrec g)
        {
            g.gcal.validparams = false;
            g.gcal.initpars(true);
            if (gpscalibrec.HowManyAffinePoints(g, true) < 1)
            {
                return false;
            }

            foreach (calibobsrec obs in g.obs)
            {
                if (calibobsrec.ValidIDaffinepoint(obs, true))
                {
                    g.gcal.validparams = true;
                    g.gcal.pars[0] = 0.0;
                    double dx = obs.localgeo.x - obs.wgs84geo.x;
                    double dy = obs.localgeo.y - obs.wgs84geo.y;
                    double dz = obs.localgeo.z - obs.wgs84geo.z;
                    g.gcal.pars[0] = dx;
                    g.gcal.pars[1] = dy;
                    g.gcal.pars[2] = dz;
                    g.gcal.pars[3] = 0.0;
                    g.gcal.pars[4] = 0.0;
                    g.gcal.pars[5] = 0.0;
                    g.gcal.pars[6] = 1.0;
                    g.gcal.pars[7] = 1.0;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Dispatches on calibration type. Plane and Affine use the coordinate system's own
        /// Adjustment2D. LCL and the two second-affine types use the centroid fit. Geocentric uses
        /// the earth-centred shift. Helmert4Parameter always comes out invalid here.
        /// </summary>
        public static bool calibrationresolve(ref gpscalibrec g, bool calcht, bool fixScale, double scale, IProjection ourpreset)
        {
            ICoordinateSystemManager coordsm = DependencyManager.Get<ICoordinateSystemManager>();
            bool valid = false;
            bool planeresids = true;
            bool heightresids = true;
            if (g == null)
            {
                return false;
            }

            switch (g.gcal.ctype)
            {
                case CalibrationType.CalibLCL:
                    // LCL passes true for LCL, so the stored plane coordinates are used as they
                    // are.
                    valid = AdjustmentLocal2D(ref g, calcht, false, fixScale, scale, true, ourpreset);
                    break;
                case CalibrationType.CalibPlane:
                case CalibrationType.CalibPlaneHt:
                    valid = coordsm.coordinateSystem.Adjustment2D(ref g, calcht, false, fixScale, scale, false);
                    break;
                case CalibrationType.CalibAffine:
                    valid = coordsm.coordinateSystem.Adjustment2D(ref g, calcht, true, fixScale, scale, false);
                    break;
                case CalibrationType.CalibAffine2:
                    // Affine2 fits with a free scale, and AffineHt2 with the caller's fixed scale.
                    // Both turn off the plane residual update, so the residuals that
                    // Helmert4Parameter stored are kept.
                    valid = AdjustmentLocal2D(ref g, calcht, false, false, scale, false, ourpreset);
                    planeresids = false;
                    break;
                case CalibrationType.CalibGeocentric:
                    valid = affinetransform(ref g, calcht, ourpreset, coordsm.coordinateSystem);
                    break;
                case CalibrationType.CalibAffineHt2:
                    valid = AdjustmentLocal2D(ref g, calcht, false, true, scale, false, ourpreset);
                    planeresids = false;
                    break;
                case CalibrationType.CalibHelmert4Parameter:
                    valid = false;
                    break;
            }

            if (!valid)
            {
                return valid;
            }

            // Runs only after a valid fit. It rewrites fitted coordinates and residuals for every
            // observation.
            updateresids(ref g, planeresids, heightresids);
            if (g.gcal.ctype == CalibrationType.CalibLCL)
            {
                IFolderProvider.IFolderProvider folders = DependencyManager.Get<IFolderProvider.IFolderProvider>();
                string suffix = "";
                // The suffix is empty, so every LCL resolve overwrites the same report file in
                // MySolvarixDir.
                using (StreamWriter writer = new StreamWriter(folders.MySolvarixDir + Path.DirectorySeparatorChar.ToString() + "LCL Report - " + suffix + ".csv"))
                {
                    int nr = 1;
                    writer.WriteLine(";Nr,FromE,FromN,FromU,ToE,ToN,ToU,ResE,ResN,ResU");
                    foreach (calibobsrec obs in g.obs)
                    {
                        // Invariant culture keeps the decimal point as '.' so it does not clash
                        // with the comma separator. Every observation is written, used or not, and
                        // each line is echoed to Trace.
                        string line = string.Format(NumberFormatInfo.InvariantInfo, "{0:D},{1:F3},{2:F3},{3:F3},{4:F3},{5:F3},{6:F3},{7:F3},{8:F3},{9:F3}",
                            nr, obs.planecoord.E, obs.planecoord.N, obs.planecoord.L, obs.adjustcoord.E, obs.adjustcoord.N, obs.adjustcoord.L,
                            obs.residual.E, obs.residual.N, obs.residual.L);
                        writer.WriteLine(line);
                        Trace.WriteLine(line);
                        nr++;
                    }

                    writer.Close();
                }
            }

            return valid;
        }

        /// <summary>
        /// For every observation, recomputes the fitted local position from its plane coordinates
        /// with the current parameters, and stores residual = fitted - observed. Height residuals
        /// go through the scratch localcoord because WorldToLocal1d sets only z.
        /// </summary>
        public static void updateresids(ref gpscalibrec gcal, bool plane, bool height)
        {
            coord localcoord = default(coord);
            foreach (calibobsrec calobs2 in gcal.obs)
            {
                if (plane)
                {
                    WorldToLocal2d(ref calobs2.adjustcoordcal, calobs2.planecoord, gcal.gcal);
                    calobs2.residual.x = calobs2.adjustcoordcal.x - calobs2.adjustcoord.x;
                    calobs2.residual.y = calobs2.adjustcoordcal.y - calobs2.adjustcoord.y;
                }

                if (height)
                {
                    WorldToLocal1d(ref localcoord, calobs2.planecoord, gcal.gcal);
                    calobs2.adjustcoordcal.z = localcoord.z;
                    calobs2.residual.z = calobs2.adjustcoordcal.z - calobs2.adjustcoord.z;
                }
            }

        }
    }
}
