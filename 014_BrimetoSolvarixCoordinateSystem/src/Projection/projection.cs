/*
 * Converts GPS nodes between geographic latitude and longitude in radians (gps.grec.newobs) and
 * plane grid coordinates (gps.grec.newc) for several projections. These are transverse Mercator
 * with UTM and ITM presets, a Swiss oblique Mercator, one- and two-parallel Lambert conformal
 * conics, oblique stereographic and Albers equal-area. Each forward and inverse pair reads the
 * same protected parameter fields and the ellipsoid in _dRec, so those must be filled before
 * projecting. Datum shifts, false easting and northing, grid-shift or geoid height corrections and
 * per-session calibration run as separate steps around the projection math. The class can also
 * describe itself as an ESRI well-known-text projection string.
 */
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.CoordinateSystem.OrdnanceSurvey;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using SolvarixUnits = Brimeto.Solvarix.Core.Tools.SolvarixUnits;
namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
    /// \class projection
    /// \brief projection implements the solvarix proj_definition interface
    public partial class projection : IProjection
    {
        /// <summary>
        /// Starts as LOCAL; when EsriName is empty, ToEsriString writes this enum's name as the
        /// projection name.
        /// </summary>
        protected ProjectionType _id = ProjectionType.LOCAL;
        /// <summary>
        /// When set, geoidseparation asks this model for the geoid height; when null the separation
        /// is 0.
        /// </summary>
        protected IGeoid _geoid;
        /// <summary>
        /// _ostran and _osi are reached through the ostran and osi properties; DoOSNIOSI checks osi
        /// first, so a geoid model in osi wins over the grid shift in ostran.
        /// </summary>
        protected IOSTran _ostran;
        protected IOsniosi _osi;
        protected string _preset = "";
        protected string _datum = "";
        protected string _ellipsoidName = "";
        /// <summary>
        /// Each value field below is paired with a *Used flag; within this file the flags are read
        /// only by ToEsriString, which writes a PARAMETER entry just for the values whose flag is
        /// true.
        /// </summary>
        protected double _falseEasting = 0.0;
        protected bool FalseEastingUsed = false;
        protected double _falseNorthing = 0.0;
        protected bool FalseNorthingUsed = false;
        protected double _meridianLongitude = 0.0;
        protected bool MeridianLongitudeUsed = false;
        protected double _originLatitude = 0.0;
        protected bool OriginLatitudeUsed = false;
        protected double _originLength = 0.0;
        protected bool OriginLengthUsed = false;
        /// <summary>
        /// Scale factor k0 used by the transverse Mercator, Swiss and Lambert methods; the UTM
        /// setup writes 0.9996 here and the ITM setup writes 0.99982.
        /// </summary>
        protected double _distortFactor = 0.0;
        protected bool distortfactorUsed = false;
        /// <summary>
        /// Longitude of the origin for StereoGraphic and InverseStereographic, which use it in
        /// place of _meridianLongitude.
        /// </summary>
        protected double _L0;
        protected double _B0;
        protected double _GR; // radial distance of standard parallel
        /// <summary>
        /// Written out as the Azimuth parameter (converted to degrees) when alphaUsed is true.
        /// </summary>
        protected double _alpha;
        protected bool alphaUsed = false;
        protected double _K;
        /// <summary>
        /// Single standard parallel of LambertConformal and LambertConformal2; its sine is the cone
        /// constant, so a value of 0 makes the cotangent used there infinite.
        /// </summary>
        protected double _baseParallel = 0.0;
        protected bool baseparallelUsed = false;
        /// <summary>
        /// The north and south parallels are the two standard parallels of the double-conformal
        /// Lambert and Albers methods; ToEsriString writes the north one as Standard_Parallel_1 and
        /// the south one as Standard_Parallel_2.
        /// </summary>
        protected double _northParallel = 0.0;
        protected bool northparallelUsed = false;
        protected double _southParallel = 0.0;
        protected bool southparallelUsed = false;
        /// <summary>
        /// Origin latitude of the stereographic methods, kept apart from _originLatitude, which the
        /// other projections use.
        /// </summary>
        protected double _phi0 = 0.0;
        /// <summary>
        /// Scale factor of the stereographic methods, applied as 2·k·R·tan(d/2).
        /// </summary>
        protected double _sFactor = 0.0;
        protected bool sfactorUsed = false;
        /// <summary>
        /// Ellipsoid (a, b, f, e, e_squared) read by every projection, plus the shift values used
        /// for datum conversion; GetITM, GetUniversalMercator and their inverses overwrite it with
        /// WGS84.
        /// </summary>
        protected datumrec _dRec = new datumrec();
        /// <summary>
        /// -1 marks an unset zone or segment; GetUTMDataByZone refuses to run while either is
        /// negative.
        /// </summary>
        protected int _zone = -1;
        protected int _segment = -1;

        protected earthcoord _baseGeog;				// s_config_datum
        protected coord _basePlane;
        protected CSIB_DataStruct _csib;
        protected OM_PRJ_DataStruct _omproj;			// s_config_projection
        protected string EsriName = "";
        /// <summary>
        /// Stored code; the EPSG getter reports "4326" whenever this is an empty string.
        /// </summary>
        protected string epsg = "4326";
        protected geogrec geog;
        protected planrec plan;
        /// <summary>
        /// data1 is read by InverseLambertConic; data2 is rebuilt by SetupDoubleConformal at the
        /// start of each double-conformal forward or inverse call.
        /// </summary>
        protected commondata1 data1;
        protected commondata2 data2;
        protected bool isBelgium = false;
        /// <summary>
        /// True only while transformWithNoCalibration or inversetransformWithNoCalibration is
        /// running; while set, GetCalibratingDatum returns null and the datum conversions fall back
        /// to _dRec.
        /// </summary>
        protected bool ignorecalibration = false;
        private readonly ICoordinateSystemManager _coordinateSystemManager;
        private readonly IUnitManager _unitManager;

        /// <summary>
        /// Resolves both managers once; they supply the distance unit, the ENegate and NNegate
        /// flags, the datum file and the current datum for every later call.
        /// </summary>
        public projection()
        {
            _coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            _unitManager = DependencyManager.Get<IUnitManager>();
        }

        public IGeoid Geoid
        {
            get { return this._geoid; }
            set { this._geoid = value; }
        }

        public string Datum
        {
            get { return this._datum; }
            set { this._datum = value; }
        }
        public string preset
        {
            get { return this._preset; }
            set { this._preset = value; }
        }
        public ProjectionType ID
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Replaces the ellipsoid record that all projection math reads; assign it before
        /// projecting.
        /// </summary>
        public datumrec dRec
        {
            get { return this._dRec; }
            set { this._dRec = value; }
        }

        public string ellipsoidName
        {
            get { return this._ellipsoidName; }
            set { this._ellipsoidName = value; }
        }

        public double falseEasting
        {
            get { return this._falseEasting; }
            set { this._falseEasting = value; }
        }

        public double falseNorthing
        {
            get { return this._falseNorthing; }
            set { this._falseNorthing = value; }
        }
        public double meridianLongitude
        {
            get { return this._meridianLongitude; }
            set { this._meridianLongitude = value; }
        }
        public double originLatitude
        {
            get { return this._originLatitude; }
            set { this._originLatitude = value; }
        }
        public double distortFactor
        {
            get { return this._distortFactor; }
            set { this._distortFactor = value; }
        }

        public double originLength
        {
            get { return this._originLength; }
            set { this._originLength = value; }
        }

        public double L0
        {
            get { return this._L0; }
            set { this._L0 = value; }
        }

        public double B0
        {
            get { return this._B0; }
            set { this._B0 = value; }
        }

        public double GR
        {
            get { return this._GR; }
            set { this._GR = value; }
        }

        public double alpha
        {
            get { return this._alpha; }
            set { this._alpha = value; }
        }

        public double K
        {
            get { return this._K; }
            set { this._K = value; }
        }

        public double phi0
        {
            get { return this._phi0; }
            set { this._phi0 = value; }
        }

        public double sFactor
        {
            get { return this._sFactor; }
            set { this._sFactor = value; }
        }

        public double baseParallel
        {
            get { return this._baseParallel; }
            set { this._baseParallel = value; }
        }

        public double northParallel
        {
            get { return this._northParallel; }
            set { this._northParallel = value; }
        }

        public double southParallel
        {
            get { return this._southParallel; }
            set { this._southParallel = value; }
        }

        /// <summary>
        /// Setting zone or segment alone does not recompute the UTM parameters; fixzone stores both
        /// and then recomputes them.
        /// </summary>
        public int zone
        {
            get { return this._zone; }
            set { this._zone = value; }
        }

        public int segment
        {
            get { return this._segment; }
            set { this._segment = value; }
        }

        public earthcoord baseGeog
        {
            get { return this._baseGeog; }
            set { this._baseGeog = value; }
        }

        public coord basePlane
        {
            get { return this._basePlane; }
            set { this._basePlane = value; }
        }

        public CSIB_DataStruct csib
        {
            get { return this._csib; }
            set { this._csib = value; }
        }

        public OM_PRJ_DataStruct omProj
        {
            get { return this._omproj; }
            set { this._omproj = value; }
        }

        public IOSTran ostran
        {
            get { return this._ostran; }
            set { this._ostran = value; }
        }

        public IOsniosi osi
        {
            get { return this._osi; }
            set { this._osi = value; }
        }

        /// <summary>
        /// Returns the geoid height at ec, or 0 when no geoid is set or the lookup reports failure.
        /// A failed lookup is reset to 0 so that a partially written value cannot leak out.
        /// </summary>
        public virtual double geoidseparation(earthcoord ec)
        {
            double v = 0;
            if (Geoid != null)
            {
                if (!Geoid.GetGeoidHt(ec.lat, ec.lon, ref v, true))
                {
                    v = 0;
                }
            }
            return v;
        }


        /// <summary>
        /// The base class applies no local scale; it always reports 1.
        /// </summary>
        public virtual double GetlocalScale(gpsnode gref)
        {
            return 1;
        }

        /// \brief conversion from observed to new coords
        /// \param gref
        /// \param iswgs84
        /// \return true if ok
        public virtual bool transform(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            // The base version converts nothing and reports failure.
            return false;
        }

        /// \brief conversion from observed to new coords
        /// \param gref
        /// \param iswgs84
        /// \return true if ok
        public bool transformWithNoCalibration(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            // The flag wraps the virtual call so that any calibration lookup made inside transform
            // sees it; it is cleared again once transform returns.
            ignorecalibration = true;
            var res = transform(ref gref, iswgs84, rtcmOnlineTrafo);
            ignorecalibration = false;
            return res;
        }

        /// \brief conversion from new to observed coords
        /// \param gref
        /// \return true if ok
        public virtual bool inversetransform(ref gpsnode gref, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            return false;
        }

        /// \brief conversion from new to observed coords
        /// \param gref
        /// \return true if ok
        public bool inversetransformWithNoCalibration(ref gpsnode gref, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            // Same wrapping as transformWithNoCalibration, but around inversetransform.
            ignorecalibration = true;
            var res = inversetransform(ref gref, rtcmOnlineTrafo);
            ignorecalibration = false;
            return res;
        }

        /// <summary>
        /// Stores the zone and segment, then derives the false origin, scale and central meridian
        /// from them. GetUTMDataByZone's result is ignored, so a negative zone or segment leaves
        /// the earlier parameters in place.
        /// </summary>
        public virtual void fixzone(int zone, int segment)
        {
            _zone = zone;
            _segment = segment;
            GetUTMDataByZone();
        }

        /// \brief setup datums
        /// \param datum
        public bool setupdatum(string datum)
        {
            // dummy starts as the manager's current datum and receives what GetDatumFromFile reads
            // for the named datum, together with _dRec. The datum name and the manager's current
            // datum change only when the read succeeds; on failure false is returned and both keep
            // their old values.
            datumrec dummy = _coordinateSystemManager.current_datum;
            if (DatumrecTools.GetDatumFromFile(_dRec, ref dummy, _coordinateSystemManager.datumfile, datum))
            {
                _datum = datum;
                _coordinateSystemManager.current_datum = dummy;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gate for DoOSNIOSI: true when either correction object is present, whichever one it is.
        /// </summary>
        private bool DoOSTran()
        {
            if (ostran != null)
            {
                return true;
            }
            if (osi != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The geoid model takes precedence. It only replaces the height: newobs.alt and newc.z
        /// become the WGS84 ellipsoidal height minus the model height. Otherwise the grid-shift
        /// offsets are applied, inverted when inverse is set.
        /// </summary>
        private bool DoOSNIOSI(ref gpsnode gps, bool inverse)
        {
            // The geoid path returns false when the lookup fails, leaving both heights untouched;
            // when osi is set, ostran is never consulted even if it exists.
            if (osi != null)
            {
                double geoidHeight = 0;
                if (osi.getOSGM02ht(ref geoidHeight, gps.grec.wgs84))
                {
                    gps.grec.newobs.alt = gps.grec.wgs84.alt - geoidHeight;
                    gps.grec.newc.z = gps.grec.newobs.alt;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            if (ostran != null)
            {
                // In the inverse direction the grid offsets are removed instead of added, so
                // SubtractMapOffset undoes what AddMapOffset applied.
                if (inverse == true)
                {
                    return ostran.doalloffsetsinverted(ref gps.grec.newc);
                }

                return ostran.doalloffsets(ref gps.grec.newc);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Order matters: the false origin is added first, then the grid shift or geoid height (or
        /// HAEtoMSL when neither correction object exists), and calibration last. That way the
        /// calibration sees final grid coordinates.
        /// </summary>
        public virtual void AddMapOffset(ref gpsnode pgps, bool applyCalibration)
        {
            pgps.grec.newc.x += _falseEasting;
            pgps.grec.newc.y += _falseNorthing;

            if (DoOSTran())
            {
                DoOSNIOSI(ref pgps, false);
            }
            else
            {
                gpstools.HAEtoMSL(this, ref pgps);
            }
            if (applyCalibration)
            {
                ApplyCalibrationOutBound(ref pgps);
            }
        }

        /// <summary>
        /// Only the calibration from gcal is applied here; no false origin or height correction is
        /// added.
        /// </summary>
        public virtual void AddMapOffsetTGL(ref coord enl, gpscalculationrec gcal, bool applyCalibration)
        {
            if (applyCalibration)
                ApplyCalibrationOutBoundTGL(ref enl, gcal);
        }

        /// <summary>
        /// Undoes AddMapOffset in reverse order: calibration is removed first, then the inverse
        /// grid shift, then the false origin, so each step sees the coordinates its forward
        /// counterpart produced.
        /// </summary>
        public virtual void SubtractMapOffset(ref gpsnode pgps, bool applyCalibration)
        {
            if (applyCalibration)
            {
                ApplyCalibrationInBound(ref pgps);
            }

            if (DoOSTran())
            {
                DoOSNIOSI(ref pgps, true);
            }

            pgps.grec.newc.x -= _falseEasting;
            pgps.grec.newc.y -= _falseNorthing;
        }

        /// <summary>
        /// Removes only the calibration given in gcal; the false origin is left as it is.
        /// </summary>
        public virtual void SubtractMapOffsetTGL(ref coord enl, gpscalculationrec gcal, bool applyCalibration)
        {
            if (applyCalibration)
                ApplyCalibrationInBoundTGL(ref enl, gcal);
        }

        /// <summary>
        /// The datum record comes from one of three sources, tried in this order. An enabled RTCM
        /// online transformation writes newobs directly and skips the seven-parameter step.
        /// Otherwise a usable session calibration supplies a calibrated datum. Failing that, the
        /// projection's own _dRec parameters are used.
        /// </summary>
        public virtual bool ConvertToLocalDatum(ref gpsnode pgps, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            gpscalibrec cal = null;
            // xform from WGS84 to current datum

            // use 7 parameter transformation, if any
            datumrec dRec = new datumrec();
            if (rtcmOnlineTrafo != null && rtcmOnlineTrafo.UseRTCMOnlineTrafo)
            {
                earthcoord earthcoord;
                if (!rtcmOnlineTrafo.WGS84ToUser(pgps.grec.wgs84, out earthcoord))
                {
                    return false;
                }

                pgps.grec.newobs.copyfrom(earthcoord);
                return true;
            }
            else
            {
                // apply calibration
                if (!ignorecalibration && gpstools.DoesDatumNeedCalibrating(cal = GetCalibratingDatum(ref pgps)))
                {
                    dRec = gpstools.GetCalibratedDatum(cal);
                }
                else
                {
                    DatumrecTools.copyto(_dRec, ref dRec);
                }
            }

            // Converts wgs84 into newobs using whichever datum record was chosen above.
            return datum7pt.ConverttoLocalDatum(ref pgps, dRec);
        }

        /// <summary>
        /// Mirror of ConvertToLocalDatum: the RTCM path writes wgs84 from newobs, and otherwise the
        /// same calibrated-or-default datum record is chosen before the seven-parameter conversion
        /// back to WGS84.
        /// </summary>
        public virtual bool ConvertFromLocalDatum(ref gpsnode pgps, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            gpscalibrec cal = null;
            // xform from current datum to WGS84

            // use 7 parameter transformation, if any
            datumrec dRec = new datumrec();
            if (rtcmOnlineTrafo != null && rtcmOnlineTrafo.UseRTCMOnlineTrafo)
            {
                earthcoord earthcoord;
                if (!rtcmOnlineTrafo.UserToWGS84(pgps.grec.newobs, out earthcoord))
                {
                    return false;
                }

                pgps.grec.wgs84.copyfrom(earthcoord);
                return true;
            }
            else
            {
                // apply calibration
                if (!ignorecalibration && gpstools.DoesDatumNeedCalibrating(cal = GetCalibratingDatum(ref pgps)))
                {
                    dRec = gpstools.GetCalibratedDatum(cal);
                }
                else
                {
                    DatumrecTools.copyto(_dRec, ref dRec);
                }
            }

            return datum7pt.ConvertFromLocalDatum(ref pgps, dRec);
        }


        /// <summary>
        /// Returns the stored calibration for the node's session, or null when calibration is
        /// suppressed, the session index is negative, no calibration is stored, its parameters are
        /// not valid, or its type is CAL_NONE, CAL_HEIMER, CAL_BENTLEYOLD or CAL_UNKNOWN.
        /// </summary>
        private gpscalibrec GetCalibratingDatum(ref gpsnode pgps)
        {
            if (ignorecalibration == true)
            {
                return null;
            }

            int idx = pgps.grec.sessionindex;
            if (idx < 0)
            {
                return null;
            }

            gpscalibrec foundCal = DependencyManager.Get<ISolvarix>().Store.GetGPSCalibration(pgps.grec.sessionindex);
            if (foundCal == null)
            {
                return null;
            }

            if (foundCal.gcal.validparams == false)
            {
                return null;
            }

            switch (foundCal.gcal.ctype)
            {
                case CalibrationType.CAL_NONE:
                case CalibrationType.CAL_HEIMER:
                case CalibrationType.CAL_BENTLEYOLD:
                case CalibrationType.CAL_UNKNOWN:
                    // not supported
                    return null;
            }

            return foundCal;
        }


        /// <summary>
        /// Maps calibrated local grid coordinates back to world grid coordinates with
        /// Local3dToWorld and replaces newc with the result; returns false and leaves newc alone
        /// when no usable calibration exists.
        /// </summary>
        private bool ApplyCalibrationInBound(ref gpsnode pgps)
        {
            gpscalibrec cal = GetCalibratingDatum(ref pgps);
            if (cal == null)
                return false;

            coord ccc = new coord();
            gpstools.Local3dToWorld(pgps.grec.newc, ref ccc, cal.gcal);
            pgps.grec.newc = ccc;
            return true;
        }

        /// <summary>
        /// Same inverse calibration for a bare coordinate with an explicit calibration; a null gcal
        /// leaves enl unchanged and returns false.
        /// </summary>
        private bool ApplyCalibrationInBoundTGL(ref coord enl, gpscalculationrec gcal)
        {
            coord cc = new coord();

            if (gcal == null)
            {
                return false;
            }

            gpstools.Local3dToWorld(enl, ref cc, gcal);
            enl.copyfrom(cc);
            return true;
        }


        /// <summary>
        /// Forward counterpart of ApplyCalibrationInBound; returns false and leaves newc alone when
        /// no usable calibration exists.
        /// </summary>
        private bool ApplyCalibrationOutBound(ref gpsnode pgps)
        {
            gpscalibrec cal = GetCalibratingDatum(ref pgps);
            if (cal == null)
                return false;


            // apply eventual calibration of the datum used when the node was created
            coord ccc = new coord();
            // Both the 2D and the 1D step read the uncalibrated newc and write into the same ccc,
            // so the horizontal and height parts come from one input before newc is overwritten.
            gpstools.WorldToLocal2d(ref ccc, pgps.grec.newc, cal.gcal);
            gpstools.WorldToLocal1d(ref ccc, pgps.grec.newc, cal.gcal);
            pgps.grec.newc.copyfrom(ccc);
            return true;
        }

        /// <summary>
        /// Forward calibration for a bare coordinate with an explicit calibration; a null gcal
        /// leaves enl unchanged.
        /// </summary>
        private bool ApplyCalibrationOutBoundTGL(ref coord enl, gpscalculationrec gcal)
        {
            if (gcal == null)
            {
                return false;
            }

            // apply eventual calibration of the datum used when the node was created
            coord ccc = new coord();
            gpstools.WorldToLocal2d(ref ccc, enl, gcal);
            gpstools.WorldToLocal1d(ref ccc, enl, gcal);
            enl.copyfrom(ccc);
            return true;
        }

        /* meridional arc from the origin latitude */
        private double MeridionalArc(double lat0, double lat, double scale, double c1, double c2, double c3, double c4)
        {
            // Series in the third flattening on the semi-minor axis b, scaled by scale. With lat
            // equal to lat0, diff is 0, so every sine term and the linear term vanish and the arc
            // is 0.
            double diff = lat - lat0;
            double sum = lat + lat0;
            return scale * _dRec.b * (c1 * diff - c2 * Math.Sin(diff) * Math.Cos(sum) + c3 * Math.Sin(2.0 * diff) * Math.Cos(2.0 * sum) - c4 * Math.Sin(3.0 * diff) * Math.Cos(3.0 * sum));
        }

        /// <summary>
        /// Forward transverse Mercator. The northing is the meridional arc from the origin latitude
        /// plus even powers of the longitude difference, and the easting is odd powers of it. The
        /// result has no false origin; AddMapOffset adds that. A point on the central meridian has
        /// l = 0, so x = 0 and y = the arc.
        /// </summary>
        public bool TransverseMercator(ref gpsnode pgps, bool ToSurveyUnits)
        {
            // n divides by 2 − f, so a flattening of exactly 2 is rejected before any output is
            // written.
            if ((2.0 - this._dRec.f).Equals(0.0))
            {
                return false;
            }

            // c1..c4 are the meridional arc coefficients in the third flattening n; the inverse
            // builds the same four values so that FootpointLatitude matches this arc.
            double n = this._dRec.f / (2.0 - this._dRec.f);
            double nSq = n * n;
            double nCubed = n * nSq;
            double c1 = 1.0 + n + 5.0 * nSq / 4.0 + 5.0 * nCubed / 4.0;
            double c2 = 3.0 * n + 3.0 * nSq + 21.0 * nCubed / 8.0;
            double c3 = 15.0 * (nSq + nCubed) / 8.0;
            double c4 = 35.0 * nCubed / 24.0;

            double k0 = this._distortFactor;
            double phi = pgps.grec.newobs.lat;
            double tanlat = Math.Tan(phi);
            double tanlatsq = tanlat * tanlat;
            double tanFourth = tanlatsq * tanlatsq;
            double coslat = Math.Cos(phi);
            double cosSq = coslat * coslat;
            double cosCubed = cosSq * coslat;
            double cosFifth = cosSq * cosSq * coslat;
            double sinlat = Math.Sin(phi);

            // nu already carries k0, so rho, the series terms and the arc come out in scaled grid
            // units; etaSq = nu/rho − 1 is the second-eccentricity term the series needs.
            double nu = k0 * _dRec.a / Math.Sqrt(1.0 - SolvarixMath.sqr(_dRec.e * sinlat));
            double rho = nu * (1.0 - SolvarixMath.sqr(_dRec.e)) / (1.0 - SolvarixMath.sqr(_dRec.e * sinlat));
            double etaSq = nu / rho - 1.0;

            double l = pgps.grec.newobs.lon - this._meridianLongitude;
            double lSq = l * l;
            double lCubed = l * lSq;
            double lFourth = lSq * lSq;
            double lFifth = l * lFourth;
            double lSixth = lCubed * lCubed;

            double arc = MeridionalArc(_originLatitude, phi, k0, c1, c2, c3, c4);
            double n2 = nu * sinlat * coslat / 2.0;
            double n4 = nu * sinlat * cosCubed * (5.0 - tanlatsq + 9.0 * etaSq) / 24.0;
            double n6 = nu * sinlat * cosFifth * (61.0 - 58.0 * tanlatsq + tanFourth) / 720.0;
            double y = arc + n2 * lSq + n4 * lFourth + n6 * lSixth;

            double e1 = nu * coslat;
            double e3 = nu * cosCubed * (nu / rho - tanlatsq) / 6.0;
            double e5 = nu * cosFifth * (5.0 - 18.0 * tanlatsq + tanFourth + 14.0 * etaSq - 58.0 * tanlatsq * etaSq) / 120.0;
            double x = e1 * l + e3 * lCubed + e5 * lFifth;

            pgps.grec.newc.x = x;
            pgps.grec.newc.y = y;
            pgps.grec.newc.z = pgps.grec.newobs.alt;
            // Converts to the manager's distance unit and applies the axis negation flags;
            // UniversalMercator and GetITM pass false so that offsets are added in metres first.
            if (ToSurveyUnits == true)
            {
                SolvarixUnits.ConvertToSurveyUnits(ref pgps.grec.newc, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            }
            pgps.grec.validcoord = true;     /// set coordinate valid flag
            return true;
        }

        /// <summary>
        /// Point scale factor of the transverse Mercator as a series in (Δλ·cosφ)². On the central
        /// meridian lSq is 0, so the result is exactly k0, for example 0.9996 under UTM parameters.
        /// </summary>
        public double TransverseMercatorScale(gpsnode pgps)
        {
            var k0 = this._distortFactor;
            var phi = pgps.grec.newobs.lat;
            var tanlatsq = SolvarixMath.sqr(Math.Tan(phi));
            var tanFourth = SolvarixMath.sqr(tanlatsq);
            double coslat = Math.Cos(phi);
            var e_squared_prime = SolvarixMath.sqr(this._dRec.e) / (1.0 - SolvarixMath.sqr(this._dRec.e));
            double lSq = SolvarixMath.sqr((pgps.grec.newobs.lon - this._meridianLongitude) * coslat);
            double lFourth = SolvarixMath.sqr(lSq);
            double lSixth = lSq * lFourth;
            double twoT = e_squared_prime * SolvarixMath.sqr(coslat);
            double twoTsq = SolvarixMath.sqr(twoT);

            return k0 * (
                1 +
                (1.0 + twoT) * lSq / 2.0 +
                (5.0 - 4.0 * tanlatsq + 42.0 * twoT + 13.0 * twoTsq - 28.0 * e_squared_prime) * lFourth / 24.0 +
                (61.0 - 148.0 * tanlatsq + 16.0 * tanFourth) * lSixth / 720.0);
        }

        /* latitude of the foot point of a northing */
        private double FootpointLatitude(double scale, double northing, double c1, double c2, double c3, double c4)
        {
            // Iteration for the latitude whose meridional arc equals the northing. It starts from
            // northing/radius above the origin latitude and corrects by residual/radius until the
            // residual is under 0.0001 grid units or 10 passes have run. A northing of 0 returns
            // the origin latitude at once.
            double diff = 0.0;
            double radius = _dRec.a * scale;
            double lat = _originLatitude + northing / radius;
            int iter = 0;
            do
            {
                double arc = MeridionalArc(_originLatitude, lat, scale, c1, c2, c3, c4);
                diff = Math.Abs(northing - arc);
                if (diff > 0.0001)
                {
                    lat += (northing - arc) / radius;
                }
                iter++;
            } while (iter < 10 && diff >= 0.0001);
            return lat;
        }

        /// <summary>
        /// Inverse transverse Mercator. The input must already have the false origin removed
        /// (SubtractMapOffset). The footpoint latitude is corrected by even powers of x for
        /// latitude and odd powers for longitude, and the height is passed through from z.
        /// </summary>
        public bool InverseTransverseMercator(ref gpsnode pgps, bool FromSurveyUnits)
        {
            coord c = pgps.grec.newc;
            if (FromSurveyUnits == true)
            {
                SolvarixUnits.ConvertFromSurveyUnits(ref c, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            }

            double x = c.x;
            double y = c.y;
            double xSq = SolvarixMath.sqr(x);
            double xCubed = x * xSq;
            double xFourth = SolvarixMath.sqr(xSq);
            double xFifth = x * xFourth;
            double xSixth = SolvarixMath.sqr(xCubed);
            double xSeventh = x * xSixth;

            // Same f = 2 guard as the forward method, since n divides by 2 − f.
            if ((2.0 - _dRec.f).Equals(0.0))
            {
                return false;
            }

            double n = _dRec.f / (2.0 - _dRec.f);
            double nSq = SolvarixMath.sqr(n);
            double nCubed = n * nSq;
            double c1 = 1.0 + n + 5.0 * nSq / 4.0 + 5.0 * nCubed / 4.0;
            double c2 = 3.0 * n + 3.0 * nSq + 21.0 * nCubed / 8.0;
            double c3 = 15.0 * (nSq + nCubed) / 8.0;
            double c4 = 35.0 * nCubed / 24.0;
            double k0 = _distortFactor;

            // k0 and the same c1..c4 as the forward series, so the footpoint arc is computed on
            // the same scaled ellipsoid as TransverseMercator.
            double footLat = FootpointLatitude(k0, y, c1, c2, c3, c4);
            double tanlat = Math.Tan(footLat);
            double tanSq = SolvarixMath.sqr(tanlat);
            double tanCubed = tanlat * tanSq;
            double tanFourth = tanSq * tanSq;
            double tanSixth = SolvarixMath.sqr(tanCubed);
            double coslat = Math.Cos(footLat);
            double sinlat = Math.Sin(footLat);
            double nu = k0 * _dRec.a / SolvarixMath.sqrt(1.0 - SolvarixMath.sqr(_dRec.e * sinlat));
            double rho = nu * (1.0 - SolvarixMath.sqr(_dRec.e)) / (1.0 - SolvarixMath.sqr(_dRec.e * sinlat));
            double etaSq = nu / rho - 1.0;
            double nuSq = SolvarixMath.sqr(nu);
            double nuCubed = nu * nuSq;
            double nuFifth = nuCubed * nuSq;
            double nuSeventh = nuFifth * nuSq;

            double d2 = tanlat / (2.0 * rho * nu);
            double d4 = tanlat / (24.0 * rho * nuCubed) * (5.0 + 3.0 * tanSq + etaSq - 9.0 * tanSq * etaSq);
            double d6 = tanlat / (720.0 * rho * nuFifth) * (61.0 + 90.0 * tanSq + 45.0 * tanFourth);
            // Latitude: footpoint latitude less the x², x⁴ and x⁶ corrections; at x = 0 it is the
            // footpoint latitude itself.
            double lat = footLat - xSq * d2 + xFourth * d4 - xSixth * d6;

            double e1 = 1.0 / (coslat * nu);
            double e3 = 1.0 / (coslat * 6.0 * nuCubed) * (nu / rho + 2.0 * tanSq);
            double e5 = 1.0 / (coslat * 120.0 * nuFifth) * (5.0 + 28.0 * tanSq + 24.0 * tanFourth);
            double e7 = 1.0 / (coslat * 5040.0 * nuSeventh) * (61.0 + 662.0 * tanSq + 1320.0 * tanFourth + 720.0 * tanSixth);
            // Longitude: central meridian plus odd powers of x up to x⁷, each divided by powers of
            // nu and cos of the footpoint latitude.
            double lon = _meridianLongitude + x * e1 - xCubed * e3 + xFifth * e5 - xSeventh * e7;

            pgps.grec.newobs.lon = lon;
            pgps.grec.newobs.lat = lat;
            pgps.grec.newobs.alt = c.z;
            return true;
        }

        /* radius of curvature in the prime vertical */
        private double PrimeVerticalRadius(double a, double eSq, double lat)
        {
            // N = a/√(1 − e²sin²φ); returns 0 instead of dividing when the radicand is not
            // positive.
            double w = 1.0 - eSq * SolvarixMath.sqr(Math.Sin(lat));
            if (w <= 0.0) return 0.0;
            w = SolvarixMath.sqrt(w);
            return a / w;
        }

        /* radius of curvature in the meridian */
        private double MeridianRadius(double a, double eSq, double lat)
        {
            // M = a(1 − e²)/(1 − e²sin²φ)^1.5, with no guard on the radicand.
            return a * (1.0 - eSq) / Math.Pow(1.0 - eSq * SolvarixMath.sqr(Math.Sin(lat)), 1.5);
        }

        /// <summary>
        /// Radius of the Gauss sphere, √(M·N), used by the Swiss and stereographic methods; returns
        /// 0 for a non-positive product.
        /// </summary>
        private double GeometricMean(double r1, double r2)
        {
            if (r1 * r2 <= 0.0) return 0.0;
            return SolvarixMath.sqrt(r1 * r2);
        }

        /// <summary>
        /// Gauss sphere exponent c = √(1 + e'²cos⁴φ0) with e'² = e²/(1 − e²). For a sphere (e² =
        /// 0), c = 1. It returns 0 for e² ≥ 1, which the Swiss methods treat as failure.
        /// </summary>
        private double GaussSphereConstant(double eSq, double lat)
        {
            double w = 1.0 - eSq;
            if (w <= 0.0) return 0.0;
            double cos4 = Math.Cos(lat);
            cos4 = SolvarixMath.sqr(cos4) * SolvarixMath.sqr(cos4);
            w = 1.0 + eSq * cos4 / w;
            if (w <= 0.0) return 0.0;
            w = SolvarixMath.sqrt(w);
            return w;
        }

        /// <summary>
        /// Constant that makes the ellipsoid's origin latitude land exactly on sphereLat on the
        /// Gauss sphere; it is the sphere isometric latitude minus c times the ellipsoidal one.
        /// </summary>
        private double GaussSphereOffset(double sphereLat, double lat, double c, double ecc)
        {
            double s = Math.Sin(lat);
            double quarterPi = Math.PI / 4.0;
            return Math.Log(Math.Tan(quarterPi + sphereLat / 2.0)) - c * Math.Log(Math.Tan(quarterPi + lat / 2.0)) + c * ecc / 2.0 * Math.Log((1.0 + ecc * s) / (1.0 - ecc * s));
        }

        /// <summary>
        /// Sphere latitude of the origin, asin(sin φ0 / c); 0 when c is 0 to avoid the division.
        /// </summary>
        private double GaussSphereLatitude(double c, double lat)
        {
            if (c.Equals(0.0)) return 0.0;
            return Math.Asin(Math.Sin(lat) / c);
        }

        /// <summary>
        /// c·(λ − λ0): longitude on the Gauss sphere relative to the origin meridian.
        /// </summary>
        private double ScaledDifference(double factor, double v1, double v2)
        {
            return factor * (v1 - v2);
        }

        /// <summary>
        /// Latitude after rotating the sphere about the east axis by poleLat, so that the origin
        /// moves onto the equator.
        /// </summary>
        private double ObliqueLatitude(double poleLat, double lat, double lon)
        {
            return Math.Asin(Math.Cos(poleLat) * Math.Sin(lat) - Math.Sin(poleLat) * Math.Cos(lat) * Math.Cos(lon));
        }

        /// <summary>
        /// Longitude in the rotated frame; returns 0 at the rotated poles, where cos of the
        /// latitude is 0.
        /// </summary>
        private double ObliqueLongitude(double obliqueLat, double lat, double lon)
        {
            double cosLat = Math.Cos(obliqueLat);
            if (cosLat.Equals(0.0)) return 0.0;
            return Math.Asin(Math.Cos(lat) * Math.Sin(lon) / cosLat);
        }

        /// <summary>
        /// factor·ln tan(π/4 + φ/2), the Mercator northing for radius factor; 0 at the equator,
        /// since tan(π/4) = 1.
        /// </summary>
        private double ScaledMercatorLatitude(double factor, double lat)
        {
            return factor * Math.Log(Math.Tan(Math.PI / 4.0 + lat / 2.0));
        }

        private double Multiply(double v1, double v2)
        {
            return v1 * v2;
        }

        /// <summary>
        /// Argument order is divisor first: Divide(r, x) returns x/r.
        /// </summary>
        private double Divide(double divisor, double value)
        {
            return value / divisor;
        }

        /// <summary>
        /// Inverse of ScaledMercatorLatitude: with psi = factor·ln tan(π/4 + φ/2), it returns φ.
        /// </summary>
        private double InverseScaledMercatorLatitude(double factor, double psi)
        {
            var ex = Math.Exp(psi / factor);
            return 2.0 * (Math.Atan(ex) - Math.PI / 4.0);
        }

        /// <summary>
        /// Inverse of ObliqueLatitude: rotates back by poleLat to the unrotated sphere latitude.
        /// </summary>
        private double NormalLatitude(double lat, double lon, double poleLat)
        {
            return Math.Asin(Math.Cos(poleLat) * Math.Sin(lat) + Math.Sin(poleLat) * Math.Cos(lat) * Math.Cos(lon));
        }

        private double NormalLongitude(double lat, double lon, double normalLat)
        {
            return Math.Asin(Math.Cos(lat) * Math.Sin(lon) / Math.Cos(normalLat));
        }

        /// <summary>
        /// Undoes ScaledDifference: λ0 + λ/c.
        /// </summary>
        private double OffsetLongitude(double c, double lon, double origin)
        {
            return origin + lon / c;
        }

        /// <summary>
        /// Fixed-point inversion of the Gauss sphere mapping. q is the ellipsoidal isometric
        /// latitude that maps to sphereLat. Each pass adds the eccentricity correction at the
        /// current latitude, stopping when the change falls below 1e-10 or after 10 passes.
        /// </summary>
        private double InverseGaussSphereLatitude(double c, double start, double sphereLat, double ecc, double offset)
        {
            double q = (Math.Log(Math.Tan(Math.PI / 4.0 + sphereLat / 2.0)) - offset) / c;
            int iter = 0;
            double lat = start;
            double next;
            double diff;
            do
            {
                double s = Math.Sin(lat);
                double corr = ecc / 2.0 * Math.Log((1.0 + ecc * s) / (1.0 - ecc * s));
                double w = Math.Exp(q + corr);
                w = Math.Atan(w);
                next = 2.0 * (w - Math.PI / 4.0);
                diff = Math.Abs(next - lat);
                iter++;
                lat = next;
            } while (iter < 10 && diff >= 1e-10);
            return next;
        }

        /// <summary>
        /// Swiss oblique Mercator: the ellipsoid is mapped conformally onto the Gauss sphere at
        /// the origin latitude, turned so the origin lies on the equator, and projected with a
        /// normal Mercator of radius √(M·N)·k0. x is easting, y northing, both from the origin.
        /// </summary>
        public bool ObliqueMercatorSwiss(ref gpsnode pgps)
        {
            double lat0 = _originLatitude;
            double radius = GeometricMean(MeridianRadius(_dRec.a, _dRec.e_squared, lat0), PrimeVerticalRadius(_dRec.a, _dRec.e_squared, lat0)) * _distortFactor;
            double c = GaussSphereConstant(_dRec.e_squared, lat0);
            if (c.Equals(0.0)) return false;
            double sphereLat0 = GaussSphereLatitude(c, lat0);
            double offset = GaussSphereOffset(sphereLat0, lat0, c, _dRec.e);
            double lat = pgps.grec.newobs.lat;
            // c times the ellipsoidal isometric latitude plus the offset; at lat = lat0 this
            // equals the sphere isometric latitude of sphereLat0, so the origin maps to
            // sphereLat0.
            double psi = ScaledMercatorLatitude(c, lat) - EllipsoidalIsometricCorrection(lat, _dRec.e) * c + offset;
            double sphereLat = InverseScaledMercatorLatitude(1.0, psi);
            double sphereLon = ScaledDifference(c, pgps.grec.newobs.lon, _meridianLongitude);
            // At the origin, sphereLon is 0 and sphereLat is sphereLat0, so the rotated latitude
            // is asin(cos·sin − sin·cos) = 0; the origin therefore comes out at x = 0, y = 0.
            double obliqueLat = ObliqueLatitude(sphereLat0, sphereLat, sphereLon);
            double obliqueLon = ObliqueLongitude(obliqueLat, sphereLat, sphereLon);
            pgps.grec.newc.x = Multiply(radius, obliqueLon);
            pgps.grec.newc.y = ScaledMercatorLatitude(radius, obliqueLat);
            pgps.grec.newc.z = pgps.grec.newobs.alt;
            // Unlike the transverse Mercator, this method always converts to survey units; there
            // is no flag to skip it.
            SolvarixUnits.ConvertToSurveyUnits(ref pgps.grec.newc, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            pgps.grec.validcoord = true;
            return true;
        }

        /// <summary>
        /// Reverses ObliqueMercatorSwiss step by step: grid to rotated sphere, rotate back, then
        /// Gauss sphere to ellipsoid. A zero Gauss constant or radius returns false before any
        /// output is written.
        /// </summary>
        public bool InverseObliqueMercatorSwiss(ref gpsnode pgps)
        {
            coord cc = pgps.grec.newc;
            SolvarixUnits.ConvertFromSurveyUnits(ref cc, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            double lat0 = _originLatitude;
            double radius = GeometricMean(MeridianRadius(_dRec.a, _dRec.e_squared, lat0), PrimeVerticalRadius(_dRec.a, _dRec.e_squared, lat0)) * _distortFactor;
            double c = GaussSphereConstant(_dRec.e_squared, lat0);
            if (c.Equals(0.0) || radius.Equals(0.0)) return false;
            double sphereLat0 = GaussSphereLatitude(c, lat0);
            double offset = GaussSphereOffset(sphereLat0, lat0, c, _dRec.e);
            double obliqueLon = Divide(radius, cc.x);
            double obliqueLat = InverseScaledMercatorLatitude(radius, cc.y);
            double sphereLat = NormalLatitude(obliqueLat, obliqueLon, sphereLat0);
            double sphereLon = NormalLongitude(obliqueLat, obliqueLon, sphereLat);
            pgps.grec.newobs.lon = OffsetLongitude(c, sphereLon, _meridianLongitude);
            // The sphere latitude doubles as the starting value of the fixed-point iteration.
            pgps.grec.newobs.lat = InverseGaussSphereLatitude(c, sphereLat, sphereLat, _dRec.e, offset);
            pgps.grec.newobs.alt = cc.z;
            return true;
        }

        /// <summary>
        /// Same N as PrimeVerticalRadius but takes e rather than e² and has no guard on the
        /// radicand.
        /// </summary>
        private double RadiusOfCurvature(double a, double ecc, double lat)
        {
            return a / SolvarixMath.sqrt(1.0 - SolvarixMath.sqr(ecc * Math.Sin(lat)));
        }

        /// <summary>
        /// Conformal t = tan(π/4 − φ/2)·((1 + e·sinφ)/(1 − e·sinφ))^(e/2). At the equator s = 0, so
        /// t = 1.
        /// </summary>
        private double ConformalTValue(double ecc, double lat)
        {
            double s = Math.Sin(lat);
            double f = (1.0 + ecc * s) / (1.0 - ecc * s);
            f = Math.Pow(f, ecc / 2.0);
            return Math.Tan(Math.PI / 4.0 - lat / 2.0) * f;
        }

        /// <summary>
        /// One-parallel Lambert: the cone constant is sin φb and the radius at the base parallel is
        /// k0·N·cot φb. Each point's radius is that value times (t/t0)^sinφb, and y is measured
        /// from the base parallel. A point on the base parallel and central meridian has ratio 1
        /// and θ = 0, giving (0, 0).
        /// </summary>
        public bool LambertConformal2(ref gpsnode pgps, bool isBelgium)
        {
            double lon = pgps.grec.newobs.lon;
            double lat = pgps.grec.newobs.lat;
            double baseLat = _baseParallel;
            double k0 = _distortFactor;
            double lon0 = _meridianLongitude;
            double radius = RadiusOfCurvature(_dRec.a, _dRec.e, baseLat);
            double sinBase = Math.Sin(baseLat);
            double cotBase = Math.Cos(baseLat) / sinBase;
            double theta = sinBase * (lon - lon0);
            // When isBelgium is true, a fixed angle of 0.00813847 degrees is subtracted from the
            // cone angle; the inverse adds it back.
            if (isBelgium)
            {
                theta -= SolvarixUnits.DegreesToRadians(0.00813847);
            }
            double t = ConformalTValue(_dRec.e, lat);
            double t0 = ConformalTValue(_dRec.e, baseLat);
            double ratio = Math.Pow(t / t0, sinBase);
            double x = ratio * Math.Sin(theta);
            double y = 1.0 - ratio * Math.Cos(theta);
            x = k0 * radius * cotBase * x;
            y = k0 * radius * cotBase * y;

            pgps.grec.newc.x = x;
            pgps.grec.newc.y = y;
            pgps.grec.newc.z = pgps.grec.newobs.alt;
            SolvarixUnits.ConvertToSurveyUnits(ref pgps.grec.newc, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            pgps.grec.validcoord = true;
            return true;
        }

        /// <summary>
        /// Inverse of LambertConformal2. y becomes the distance from the cone apex, the cone angle
        /// comes from atan(x/y), and t comes from the radius ratio. Latitude is then found by
        /// fixed-point iteration, ending after 10 passes or when the change is at most 1e-8.
        /// </summary>
        public bool InverseLambertConformal2(ref gpsnode pgps, bool isBelgium)
        {
            coord c = new coord(0.0, 0.0, 0.0);
            c = pgps.grec.newc;
            SolvarixUnits.ConvertFromSurveyUnits(ref c, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            double x = c.x;
            double y = c.y;
            double baseLat = _baseParallel;
            double k0 = _distortFactor;
            double lon0 = _meridianLongitude;
            double radius = RadiusOfCurvature(_dRec.a, _dRec.e, baseLat);
            double sinBase = Math.Sin(baseLat);
            double cotBase = Math.Cos(baseLat) / sinBase;
            y = k0 * radius * cotBase - y;
            // A single-argument arctangent, so the angle stays within ±90°; only points with
            // positive apex distance y come back on the right side.
            double theta = Math.Atan(x / y);
            if (isBelgium)
            {
                theta += SolvarixUnits.DegreesToRadians(0.00813847);
            }
            double lon = lon0 + theta / sinBase;
            double r = SolvarixMath.sqrt(SolvarixMath.sqr(x) + SolvarixMath.sqr(y));
            double t0 = ConformalTValue(_dRec.e, baseLat);
            double r0 = k0 * radius * cotBase / Math.Pow(t0, sinBase);
            double t = Math.Pow(r / r0, 1.0 / sinBase);
            double next = 2.0 * Math.Atan(t);
            int iter = 10;
            double lat;
            while (true)
            {
                lat = next;
                double s = Math.Sin(lat);
                double f = (1.0 - _dRec.e * s) / (1.0 + _dRec.e * s);
                f = Math.Atan(t * Math.Pow(f, _dRec.e / 2.0));
                next = 2.0 * (Math.PI / 4.0 - f);
                iter--;
                if (iter <= 0)
                    break;
                if (Math.Abs(next - lat) <= 1e-08)
                    break;
            }

            pgps.grec.newobs.lon = lon;
            pgps.grec.newobs.lat = lat;
            pgps.grec.newobs.alt = c.z;
            return true;
        }

        /// <summary>
        /// exp(ψ)·((1 + e·sinφ)/(1 − e·sinφ))^(e/2): the exponential form used by the inverse
        /// isometric latitude step.
        /// </summary>
        private double IsometricLatitudeFactor(double psi, double lat)
        {
            double s = Math.Sin(lat);
            double f = (1.0 + _dRec.e * s) / (1.0 - _dRec.e * s);
            f = Math.Pow(f, _dRec.e / 2.0);
            f = Math.Exp(psi) * f;
            return f;
        }

        /// <summary>
        /// Iterates from latitude 0 until the step is below 1e-8 or 10 passes have run. With ψ = 0
        /// the first step gives 2·atan(1) − π/2 = 0, so it returns 0 at once.
        /// </summary>
        private double InverseIsometricLatitude(double psi)
        {
            int maxIter = 10;
            double tolerance = 1e-08;
            double lat = 0.0;
            int iter = 0;
            double next;
            double diff;
            do
            {
                next = InverseIsometricLatitudeStep(psi, lat);
                diff = next - lat;
                lat = next;
                iter++;
            } while (Math.Abs(diff) >= tolerance && iter < maxIter);
            return next;
        }

        /* isometric latitude on the projection's ellipsoid */
        private double IsometricLatitude(double lat)
        {
            return IsometricLatitudeOf(lat, _dRec.e);
        }

        /* one pass of the inverse isometric latitude: the latitude whose conformal factor at lat gives psi */
        private double InverseIsometricLatitudeStep(double psi, double lat)
        {
            // Solves ψ = ln tan(π/4 + φ/2) − correction(φ) for φ, using the correction evaluated
            // at the previous latitude.
            return 2.0 * Math.Atan(IsometricLatitudeFactor(psi, lat)) - Math.PI / 2.0;
        }

        private double LocalRadius(double lat)
        {
            return _dRec.a / SolvarixMath.sqrt(1.0 - SolvarixMath.sqr(_dRec.e * Math.Sin(lat)));
        }

        /// <summary>
        /// Same cone as LambertConformal2, but the radius ratio is exp(−sinφb·Δψ), built from
        /// isometric latitudes; y is measured from the base parallel, not from the origin latitude.
        /// </summary>
        public bool LambertConformal(ref gpsnode pgps)
        {
            double dlon = pgps.grec.newobs.lon - _meridianLongitude;
            double lat = pgps.grec.newobs.lat;
            double baseLat = _baseParallel;
            double k0 = _distortFactor;
            double radius = LocalRadius(baseLat);
            double psi0 = IsometricLatitude(baseLat);
            double dpsi = IsometricLatitude(lat) - psi0;
            double sinBase = Math.Sin(baseLat);
            double cotBase = Math.Cos(baseLat) / sinBase;
            double ratio = Math.Exp(-(sinBase * dpsi));
            double x = ratio * Math.Sin(dlon * sinBase);
            double y = 1.0 - ratio * Math.Cos(dlon * sinBase);
            x = k0 * radius * cotBase * x;
            y = k0 * radius * cotBase * y;

            pgps.grec.newc.x = x;
            pgps.grec.newc.y = y;
            pgps.grec.newc.z = pgps.grec.newobs.alt;
            SolvarixUnits.ConvertToSurveyUnits(ref pgps.grec.newc, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            pgps.grec.validcoord = true;
            return true;
        }

        /// <summary>
        /// Inverse of LambertConformal: cone angle and radius from x and the apex distance k0·r0 −
        /// y, Δψ = −ln(r/(k0·r0))/sinφb, then latitude by InverseIsometricLatitude.
        /// </summary>
        public bool InverseLambertConformal(ref gpsnode pgps)
        {
            coord c = new coord(0.0, 0.0, 0.0);
            double baseLat = _baseParallel;
            double sinBase = Math.Sin(baseLat);
            double cotBase = Math.Cos(baseLat) / sinBase;
            double k0 = _distortFactor;
            double radius = LocalRadius(baseLat);
            double psi0 = IsometricLatitude(baseLat);
            double r0 = radius * cotBase;
            c = pgps.grec.newc;
            SolvarixUnits.ConvertFromSurveyUnits(ref c, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            double x = c.x;
            double y = c.y;
            // Single-argument arctangent, then r = apex distance / cos θ; the apex distance is
            // expected to be positive.
            double theta = Math.Atan(x / (k0 * r0 - y));
            double r = (k0 * r0 - y) / Math.Cos(theta);
            double dlon = theta / sinBase;
            double dpsi = -Math.Log(r / (k0 * r0)) / sinBase;
            double psi = psi0 + dpsi;
            double lat = InverseIsometricLatitude(psi);

            pgps.grec.newobs.lon = dlon + _meridianLongitude;
            pgps.grec.newobs.lat = lat;
            pgps.grec.newobs.alt = c.z;
            return true;
        }

        /// <summary>
        /// Inverts a conic using only the data1 constants and returns the longitude as θ/xl,
        /// without adding a central meridian. The latitude starts at data1.theta0 and runs up to 40
        /// passes; true is returned only when two passes give exactly the same value.
        /// </summary>
        private bool InverseLambertConic(ref double lat, ref double lon, coord c)
        {
            double diff = 0.0;
            double theta = Math.Atan(c.x / (data1.r0 - c.y));
            lon = theta / data1.xl;
            double t = -Math.Log(c.x / Math.Sin(theta) / data1.xk) / data1.xl;
            t = Math.Exp(t);
            lat = data1.theta0;
            int iter = 1;
            while (iter <= 40)
            {
                double s = Math.Sin(lat);
                double f = (1.0 - data1.e * s) / (1.0 + data1.e * s);
                f = Math.Pow(f, data1.e / 2.0);
                double next = 2.0 * (Math.Atan(t / f) - Math.PI / 4.0);
                diff = Math.Abs(next - lat);
                if (diff <= 0.0)
                {
                    return true;
                }
                lat = next;
                iter++;
            }

            if (diff > 0.0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same conformal t as ConformalTValue, written as √(((1 − s)/(1 + s))·((1 + e·s)/(1 −
        /// e·s))^e) on data2's eccentricity; it equals 1 at the equator.
        /// </summary>
        private double DoubleConformalT(double lat)
        {
            double s = Math.Sin(lat);
            double t = (1.0 - s) / (1.0 + s);
            double f = (1.0 + data2.e * s) / (1.0 - data2.e * s);
            f = Math.Pow(f, data2.e);
            return SolvarixMath.sqrt(t * f);
        }

        /// <summary>
        /// m = cosφ/√(1 − e²sin²φ), the parallel radius divided by a.
        /// </summary>
        private double DoubleConformalM(double lat)
        {
            return Math.Cos(lat) / SolvarixMath.sqrt(1.0 - data2.ee * SolvarixMath.sqr(Math.Sin(lat)));
        }

        /// <summary>
        /// Lambert conformal conic constants for the two standard parallels (south and north
        /// parallel) and the origin latitude, on the projection's ellipsoid.
        /// </summary>
        private void SetupDoubleConformal()
        {
            data2.a = _dRec.a;
            data2.b = _dRec.b;
            data2.e = _dRec.e;
            data2.ee = _dRec.e_squared;
            data2.phi0 = _originLatitude;
            data2.phi1 = _southParallel;
            data2.phi2 = _northParallel;
            data2.m1 = DoubleConformalM(data2.phi1);
            data2.m2 = DoubleConformalM(data2.phi2);
            data2.t0 = DoubleConformalT(data2.phi0);
            data2.t1 = DoubleConformalT(data2.phi1);
            data2.t2 = DoubleConformalT(data2.phi2);
            // With equal standard parallels the log ratio would be 0/0, so the cone constant falls
            // back to the one-parallel value sin φ1.
            if (Math.Abs(data2.phi1 - data2.phi2) < 1e-12)
            {
                data2.n = Math.Sin(data2.phi1);
            }
            else
            {
                data2.n = (Math.Log(data2.m1) - Math.Log(data2.m2)) / (Math.Log(data2.t1) - Math.Log(data2.t2));
            }
            // F fixes the cone scale so that the south parallel keeps true scale; rho0 is the
            // radius at the origin latitude, which makes y count from the origin.
            data2.F = data2.m1 / (data2.n * Math.Pow(data2.t1, data2.n));
            data2.rho0 = DoubleConformalRadius(data2.t0);
        }

        /// <summary>
        /// ρ = a·F·t^n.
        /// </summary>
        private double DoubleConformalRadius(double t)
        {
            return data2.a * data2.F * Math.Pow(t, data2.n);
        }

        /// <summary>
        /// Polar coordinates on the cone. At the origin latitude on the central meridian r = rho0
        /// and θ = 0, so the point lands at (0, 0).
        /// </summary>
        private void DoubleConformalPlane(double lat, double dlon, ref coord c)
        {
            double theta = data2.n * dlon;
            double t = DoubleConformalT(lat);
            double r = DoubleConformalRadius(t);
            c.x = r * Math.Sin(theta);
            c.y = data2.rho0 - r * Math.Cos(theta);
        }

        /// <summary>
        /// Rebuilds data2 on each call, so changes to the parallels, origin or ellipsoid take
        /// effect immediately; the grid is written straight into newc and then converted to survey
        /// units.
        /// </summary>
        public bool LambertDoubleConformal(ref gpsnode pgps)
        {
            SetupDoubleConformal();
            double dlon = pgps.grec.newobs.lon - _meridianLongitude;
            double lat = pgps.grec.newobs.lat;
            DoubleConformalPlane(lat, dlon, ref pgps.grec.newc);
            pgps.grec.newc.z = pgps.grec.newobs.alt;
            SolvarixUnits.ConvertToSurveyUnits(ref pgps.grec.newc, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            pgps.grec.validcoord = true;
            return true;
        }

        /// <summary>
        /// One pass of φ = π/2 − 2·atan(t·((1 − e·sinφ)/(1 + e·sinφ))^(e/2)).
        /// </summary>
        private double DoubleConformalLatitudeStep(double lat, double t)
        {
            double s = Math.Sin(lat);
            double f = (1.0 - data2.e * s) / (1.0 + data2.e * s);
            f = Math.Pow(f, data2.e / 2.0);
            f *= t;
            return Math.PI / 2.0 - 2.0 * Math.Atan(f);
        }

        /// <summary>
        /// Inverse of LambertDoubleConformal. The tolerance of 1e-16 is below double resolution
        /// near 1, so the latitude loop in effect runs until two passes agree exactly or 10 passes
        /// are done.
        /// </summary>
        public bool InverseLambertDoubleConformal(ref gpsnode pgps)
        {
            double eps = 1e-16;
            int maxIter = 10;
            coord c = new coord(0.0, 0.0, 0.0);
            SetupDoubleConformal();
            c = pgps.grec.newc;
            SolvarixUnits.ConvertFromSurveyUnits(ref c, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            double x = c.x;
            double y = c.y;

            double r = SolvarixMath.sqrt(SolvarixMath.sqr(x) + SolvarixMath.sqr(data2.rho0 - y));
            double theta;
            // A point level with the apex (rho0 − y ≈ 0) would divide by zero, so the angle is
            // taken as 90° there.
            if (Math.Abs(data2.rho0 - y) < eps)
            {
                theta = Math.PI / 2.0;
            }
            else
            {
                theta = Math.Atan(x / (data2.rho0 - y));
            }
            double lon = _meridianLongitude + theta / data2.n;
            double t = r / (data2.a * data2.F);
            t = Math.Pow(t, 1.0 / data2.n);
            // t is kept at least eps, so the starting latitude stays just below the pole.
            if (Math.Abs(t) < eps)
            {
                t = eps;
            }

            double lat = Math.PI / 2.0 - 2.0 * Math.Atan(t);
            double previous;
            int iter = 0;
            do
            {
                previous = lat;
                lat = DoubleConformalLatitudeStep(previous, t);
                iter++;
            } while (Math.Abs(previous - lat) > eps && iter < maxIter);

            pgps.grec.newobs.lon = lon;
            pgps.grec.newobs.lat = lat;
            pgps.grec.newobs.alt = c.z;
            return true;
        }

        /// <summary>
        /// Projects the origin latitude on the central meridian and stores its northing as
        /// _originLength, in survey units like any other forward result.
        /// </summary>
        public bool LambertDoubleConformalOriginLength()
        {
            gpsnode origin = new gpsnode();
            origin.grec.newobs.lon = _meridianLongitude;
            origin.grec.newobs.lat = _originLatitude;
            LambertDoubleConformal(ref origin);
            _originLength = origin.grec.newc.y;
            return true;
        }

        /// <summary>
        /// Stores the northing of the origin latitude, measured from the base parallel, as
        /// _originLength. If the origin latitude equals the base parallel, the ratio is 1 and θ is
        /// 0, so the length is 0.
        /// </summary>
        public bool LambertConformalOriginLength()
        {
            gpsnode origin = new gpsnode();
            origin.grec.newobs.lon = _meridianLongitude;
            origin.grec.newobs.lat = _originLatitude;
            LambertConformal(ref origin);
            _originLength = origin.grec.newc.y;
            return true;
        }

        public void LambertConformalAddMapOffset(ref gpsnode pgps, bool applyCalibration)
        {
            pgps.grec.newc.x += _falseEasting;
            // Shifts y so that the origin latitude lands on the false northing. For example, with
            // _originLength 1200 and false northing 5000, a point at y = 1200 becomes 5000. Unlike
            // AddMapOffset, no grid shift or height correction is made.
            pgps.grec.newc.y += -_originLength + _falseNorthing;
            if (applyCalibration)
            {
                ApplyCalibrationOutBound(ref pgps);
            }
        }

        /// <summary>
        /// Exact reverse of LambertConformalAddMapOffset: calibration is removed first, then the
        /// same offsets are subtracted.
        /// </summary>
        public void LambertConformalSubtractMapOffset(ref gpsnode pgps, bool applyCalibration)
        {
            if (applyCalibration)
            {
                ApplyCalibrationInBound(ref pgps);
            }
            pgps.grec.newc.x -= _falseEasting;
            pgps.grec.newc.y -= -_originLength + _falseNorthing;
        }

        /// <summary>
        /// Sets UTM parameters from the point itself. For longitude −8° and latitude 53.5°: value
        /// 172 gives zone 1 + 28 = 29 with central meridian 3 + 168 − 180 = −9°, and value 133.5
        /// gives segment 1 + 133/8 = 17.
        /// </summary>
        public bool GetUTMData(ref gpsnode pgps)
        {
            // The southern hemisphere gets a false northing of 10,000,000 so that northings stay
            // positive; the equator counts as north.
            if (pgps.grec.newobs.lat >= 0.0)
            {
                _falseNorthing = 0.0;
            }
            else
            {
                _falseNorthing = 10000000.0;
            }
            _falseEasting = 500000.0;
            _distortFactor = 0.9996;

            double latDeg = SolvarixUnits.RadiansToDegrees(pgps.grec.newobs.lat);
            double value = SolvarixUnits.RadiansToDegrees(pgps.grec.newobs.lon) + 180.0;
            int index = (int)value;
            _zone = 1 + index / 6;
            double centralMeridian = 3 + 6 * (_zone - 1) - 180;
            _meridianLongitude = SolvarixUnits.DegreesToRadians(centralMeridian);
            _originLatitude = 0.0;
            value = latDeg + 80.0;
            // Latitudes below −80° are put in segment 1; at the top, segments are capped at 20.
            if (value < 0.0)
            {
                _segment = 1;
                return true;
            }

            index = (int)value;
            _segment = 1 + index / 8;
            if (_segment > 20)
            {
                _segment = 20;
            }
            return true;
        }

        /// <summary>
        /// Derives the UTM parameters from the stored zone and segment without a sample point.
        /// Segments 1..10 cover −80° to 0° in GetUTMData, so they get the southern false northing.
        /// Returns false, changing nothing, when either value is still negative.
        /// </summary>
        public bool GetUTMDataByZone()
        {
            if (_zone < 0)
            {
                return false;
            }
            if (_segment < 0)
            {
                return false;
            }

            if (_segment <= 10)
            {
                _falseNorthing = 10000000.0;
            }
            else
            {
                _falseNorthing = 0.0;
            }
            _falseEasting = 500000.0;
            _distortFactor = 0.9996;
            double centralMeridian = 3 + 6 * (_zone - 1) - 180;
            _meridianLongitude = SolvarixUnits.DegreesToRadians(centralMeridian);
            _originLatitude = 0.0;
            return true;
        }

        public void DefineWGS84Ellipsoid(ref datumrec PG)
        {
            DefineAnyEllipsoid(6378137.0, 1.0 / 298.257223563, ref PG);
        }

        /// <summary>
        /// Clears the shift values and sets b = (1 − f)·a and e² = (a² − b²)/a², which equals 2f −
        /// f². For WGS84 this gives e² ≈ 0.00669438.
        /// </summary>
        public void DefineAnyEllipsoid(double a_axis, double flattening, ref datumrec PG)
        {
            PG.dx = 0.0;
            PG.dy = 0.0;
            PG.dz = 0.0;
            PG.a_axis = a_axis;
            PG.a = PG.a_axis;
            PG.f = flattening;
            PG.b = (1.0 - PG.f) * PG.a;
            double aSq = PG.a * PG.a;
            double bSq = PG.b * PG.b;
            PG.e_squared = (aSq - bSq) / aSq;
            PG.e = SolvarixMath.sqrt(PG.e_squared);
        }

        /// <summary>
        /// Writes the fixed ITM false origin, scale and origin into the projection's fields,
        /// replacing whatever projection was configured.
        /// </summary>
        public void GetITMData(ref gpsnode gps)
        {
            _falseNorthing = 750000.0;
            _falseEasting = 600000.0;
            _distortFactor = 0.99982;
            double lonDeg = -8.0;
            double latDeg = 53.5;
            _meridianLongitude = SolvarixUnits.DegreesToRadians(lonDeg);
            _originLatitude = SolvarixUnits.DegreesToRadians(latDeg);
        }

        /// <summary>
        /// Overwrites _dRec with WGS84 and the projection fields with ITM constants, so the object
        /// stays configured for ITM afterwards. The projection runs in metres, then AddMapOffset
        /// adds the false origin and its height correction. Only the TransverseMercator result is
        /// reported.
        /// </summary>
        public bool GetITM(earthcoord obs, ref coord coord)
        {
            gpsnode node = new gpsnode();
            DefineWGS84Ellipsoid(ref _dRec);
            node.grec.newobs = obs;
            node.grec.newc.x = 0.0;
            node.grec.newc.y = 0.0;
            node.grec.newc.z = 0.0;
            GetITMData(ref node);
            bool result = TransverseMercator(ref node, false);
            AddMapOffset(ref node, true);
            coord.x = node.grec.newc.x;
            coord.y = node.grec.newc.y;
            coord.z = node.grec.newc.z;
            return result;
        }

        /// <summary>
        /// Reverse of GetITM with the same side effects on _dRec and the parameters; offsets are
        /// removed before the inverse series.
        /// </summary>
        public bool GetInverseITM(ref earthcoord obs, coord coord)
        {
            gpsnode node = new gpsnode();
            DefineWGS84Ellipsoid(ref _dRec);
            node.grec.newc = coord;
            GetITMData(ref node);
            SubtractMapOffset(ref node, true);
            bool result = InverseTransverseMercator(ref node, false);
            obs.lat = node.grec.newobs.lat;
            obs.lon = node.grec.newobs.lon;
            obs.alt = node.grec.newobs.alt;
            return result;
        }

        /// <summary>
        /// Picks the zone and hemisphere from obs itself, then projects and offsets as GetITM does;
        /// _dRec and the UTM fields keep these values afterwards.
        /// </summary>
        public bool GetUniversalMercator(earthcoord obs, ref coord coord)
        {
            gpsnode node = new gpsnode();
            DefineWGS84Ellipsoid(ref _dRec);
            node.grec.newobs = obs;
            node.grec.newc.x = 0.0;
            node.grec.newc.y = 0.0;
            node.grec.newc.z = 0.0;
            GetUTMData(ref node);
            bool result = TransverseMercator(ref node, false);
            AddMapOffset(ref node, true);
            coord.x = node.grec.newc.x;
            coord.y = node.grec.newc.y;
            coord.z = node.grec.newc.z;
            return result;
        }

        /// <summary>
        /// Grid coordinates alone cannot tell zone or hemisphere, so the sample position supplies
        /// them through GetUTMData before the offsets are removed.
        /// </summary>
        public bool GetInverseUniversalMercator(ref earthcoord obs, coord coord, earthcoord sample)
        {
            gpsnode node = new gpsnode();
            DefineWGS84Ellipsoid(ref _dRec);
            node.grec.newobs = sample;
            node.grec.newc = coord;
            GetUTMData(ref node);
            SubtractMapOffset(ref node, true);
            bool result = InverseTransverseMercator(ref node, false);
            obs.lat = node.grec.newobs.lat;
            obs.lon = node.grec.newobs.lon;
            obs.alt = node.grec.newobs.alt;
            return result;
        }

        /// <summary>
        /// The distance unit is switched to metres while the zone setup, projection and offsets
        /// run. It is restored before the single conversion of the finished grid coordinates to the
        /// saved survey unit.
        /// </summary>
        public bool UniversalMercator(ref gpsnode pgps)
        {
            DistUnitType saved = _unitManager.distanceunit;
            _unitManager.distanceunit = DistUnitType.METRES;
            GetUTMData(ref pgps);
            bool result = TransverseMercator(ref pgps, false);
            AddMapOffset(ref pgps, true);
            _unitManager.distanceunit = saved;
            SolvarixUnits.ConvertToSurveyUnits(ref pgps.grec.newc, saved, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            return result;
        }

        /// <summary>
        /// Needs the zone and segment set beforehand, for example by fixzone; without them it
        /// returns false at once. The grid is converted to metres and the offsets are removed
        /// before the inverse. newc is then reassigned to the value saved at entry, so the result
        /// is the latitude and longitude in newobs.
        /// </summary>
        public bool InverseUniversalMercator(ref gpsnode pgps)
        {
            if (!GetUTMDataByZone())
            {
                return false;
            }

            coord original = pgps.grec.newc;
            SolvarixUnits.ConvertFromSurveyUnits(ref pgps.grec.newc, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            DistUnitType saved = _unitManager.distanceunit;
            _unitManager.distanceunit = DistUnitType.METRES;
            SubtractMapOffset(ref pgps, true);
            bool result = InverseTransverseMercator(ref pgps, false);
            _unitManager.distanceunit = saved;
            pgps.grec.newc = original;
            return result;
        }

        /* isometric latitude on the sphere */
        private double SphericalIsometricLatitude(double lat)
        {
            // ln tan(π/4 + φ/2) written as ½·ln((1 + sinφ)/(1 − sinφ)); it is 0 at the equator.
            var s = Math.Sin(lat);
            return 0.5 * Math.Log((1.0 + s) / (1.0 - s));
        }

        /// <summary>
        /// (e/2)·ln((1 + e·sinφ)/(1 − e·sinφ)), the amount by which the ellipsoidal isometric
        /// latitude falls short of the spherical one.
        /// </summary>
        private double EllipsoidalIsometricCorrection(double lat, double ecc)
        {
            var s = Math.Sin(lat);
            return ecc / 2.0 * Math.Log((1.0 + ecc * s) / (1.0 - ecc * s));
        }

        /* isometric latitude on the ellipsoid */
        private double IsometricLatitudeOf(double lat, double ecc)
        {
            return SphericalIsometricLatitude(lat) - EllipsoidalIsometricCorrection(lat, ecc);
        }

        /// <summary>
        /// Inverse of SphericalIsometricLatitude: 2·atan(e^ψ) − π/2.
        /// </summary>
        private double InverseSphericalIsometricLatitude(double psi)
        {
            return 2.0 * Math.Atan(Math.Exp(psi)) - Math.PI / 2.0;
        }

        private double HaversineAngle(double lat1, double lat2, double dlon)
        {
            double h = SolvarixMath.sqr(Math.Sin((lat1 - lat2) / 2.0)) + SolvarixMath.sqr(Math.Sin(dlon * Math.Cos(lat1) * Math.Cos(lat2) / 2.0));
            if (h > 0.0)
            {
                h = SolvarixMath.sqrt(h);
            }
            else
            {
                h = 0.0;
            }
            return 2.0 * Math.Asin(h);
        }

        /// <summary>
        /// Stereographic radial distance 2·k·R·tan(d/2) for an angular distance d.
        /// </summary>
        private double ChordLength(double scale, double radius, double angle)
        {
            return 2.0 * scale * radius * Math.Tan(angle / 2.0);
        }

        /* inverse of the ellipsoidal isometric latitude */
        private double InverseIsometricLatitudeOf(double psi, double ecc)
        {
            // Starts from the spherical inverse and adds the eccentricity correction at the
            // current latitude each pass, stopping when the change is at most 1e-10 or after 10
            // passes.
            double eps = 1e-10;
            double lat = 2.0 * Math.Atan(Math.Exp(psi)) - Math.PI / 2.0;
            int i = 10;
            double next;
            double diff;
            for (; ; )
            {
                double corr = EllipsoidalIsometricCorrection(lat, ecc);
                next = 2.0 * Math.Atan(Math.Exp(psi + corr)) - Math.PI / 2.0;
                diff = Math.Abs(next - lat);
                lat = next;
                i--;
                if (i <= 0)
                    break;
                if (!(diff > eps))
                    break;
            }
            return next;
        }

        /// <summary>
        /// Oblique stereographic on the Gauss sphere. The ellipsoid latitude maps conformally to
        /// sphereLat with exponent c, and the longitude scales by c about _L0. The point is then
        /// placed by its spherical distance and direction from the origin's sphere latitude ss.
        /// </summary>
        public bool StereoGraphic(ref gpsnode pgps)
        {
            double radiusN = PrimeVerticalRadius(this._dRec.a, this._dRec.e_squared, this._phi0);
            double radiusM = MeridianRadius(this._dRec.a, this._dRec.e_squared, this._phi0);
            double radius = GeometricMean(radiusM, radiusN);
            double tsq = this._dRec.e_squared / (1.0 - this._dRec.e_squared);
            double ang = SolvarixMath.sqr(Math.Cos(this._phi0));
            double c = SolvarixMath.sqrt(1.0 + tsq * SolvarixMath.sqr(ang));
            double ss = Math.Asin(Math.Sin(this._phi0) / c);
            // The offset makes _phi0 map exactly to ss: spherical isometric latitude of ss minus c
            // times the ellipsoidal one of _phi0.
            double offset = SphericalIsometricLatitude(ss) - c * IsometricLatitudeOf(this._phi0, this._dRec.e);
            double psi = IsometricLatitudeOf(pgps.grec.newobs.lat, this._dRec.e);
            double sphereLat = InverseSphericalIsometricLatitude(c * psi + offset);
            double sphereLon = c * (pgps.grec.newobs.lon - _L0);

            // Haversine of the spherical distance d between the point and the origin, so sinHalf =
            // sin(d/2) and cosHalf = cos(d/2).
            double hav = SolvarixMath.sqr(Math.Sin((sphereLat - ss) / 2.0)) + SolvarixMath.sqr(Math.Sin(sphereLon / 2.0)) * Math.Cos(sphereLat) * Math.Cos(ss);
            double sinHalf;
            if (hav > 0.0)
            {
                sinHalf = SolvarixMath.sqrt(hav);
            }
            else
            {
                sinHalf = 0.0;
            }
            double cosHalf;
            if (hav < 1.0)
            {
                cosHalf = SolvarixMath.sqrt(1.0 - hav);
            }
            else
            {
                // At the antipode hav reaches 1, cosHalf is set to 0 and tanHalf then falls back
                // to 0.
                cosHalf = 0.0;
            }
            double tanHalf;
            if (Math.Abs(cosHalf) > 0.0)
            {
                tanHalf = sinHalf / cosHalf;
            }
            else
            {
                tanHalf = 0.0;
            }
            double sinDist = 2.0 * sinHalf * cosHalf;
            double cosDist = 1.0 - 2.0 * hav;
            // Stereographic radius 2·k·R·tan(d/2), times the east and north direction
            // cosines. At the origin sinDist is 0.
            double dist = 2.0 * this._sFactor * radius * tanHalf;
            // Direction cosines of the great circle from the origin: east from sin λ·cos φ, north
            // from the spherical law of cosines, both divided by sin d.
            double eastCosine = Math.Sin(sphereLon) * Math.Cos(sphereLat) / sinDist;
            double northCosine = (Math.Sin(sphereLat) - Math.Sin(ss) * cosDist) / (Math.Cos(ss) * sinDist);

            pgps.grec.newc.x = dist * eastCosine;
            pgps.grec.newc.y = dist * northCosine;
            pgps.grec.newc.z = pgps.grec.newobs.alt;
            SolvarixUnits.ConvertToSurveyUnits(ref pgps.grec.newc, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            pgps.grec.validcoord = true;
            return true;
        }

        /// <summary>
        /// Inverse stereographic: grid distance to angular distance via 2·atan(r/(2kR)), then the
        /// spherical law of cosines gives sphere latitude and longitude, which are taken back to
        /// the ellipsoid. A point within 1e-6 of the origin uses direction (0, 1) and returns _phi0
        /// and _L0.
        /// </summary>
        public bool InverseStereographic(ref gpsnode pgps)
        {
            double g, h;
            coord c = pgps.grec.newc;
            SolvarixUnits.ConvertFromSurveyUnits(ref c, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            double raf = PrimeVerticalRadius(this._dRec.a, this._dRec.e_squared, this._phi0);
            double dist = MeridianRadius(this._dRec.a, this._dRec.e_squared, this._phi0);
            double radius = GeometricMean(dist, raf);
            double tsq = this._dRec.e_squared / (1.0 - this._dRec.e_squared);
            double ang = SolvarixMath.sqr(Math.Cos(this._phi0));
            double c1 = SolvarixMath.sqrt(1.0 + tsq * SolvarixMath.sqr(ang));
            double ss = Math.Asin(Math.Sin(this._phi0) / c1);
            double offset = SphericalIsometricLatitude(ss) - c1 * IsometricLatitudeOf(this._phi0, this._dRec.e);

            double rf = SolvarixMath.sqr(c.x) + SolvarixMath.sqr(c.y);
            if (rf > 0.0)
            {
                rf = SolvarixMath.sqrt(rf);
            }
            if (rf < 0.000001)
            {
                g = 0.0;
                h = 1.0;
            }
            else
            {
                g = c.x / rf;
                h = c.y / rf;
            }

            // Inverts dist = 2·k·R·tan(d/2); ct is the angular distance d on the Gauss sphere.
            var ct = 2.0 * Math.Atan(rf / (2.0 * this._sFactor * radius));
            var cs = Math.Sin(ct);
            var cz = Math.Cos(ct);
            // Sine of the sphere latitude: sinφs·cos d + cosφs·sin d·cos(azimuth), with h as the
            // north direction cosine.
            double jj = h * Math.Cos(ss) * cs + Math.Sin(ss) * cz;
            var jj1 = 1.0 - SolvarixMath.sqr(jj);
            double jjj;
            if (jj1 > 0.0)
            {
                jjj = SolvarixMath.sqrt(jj1);
            }
            else
            {
                jjj = 0.0;
            }
            // Sine of the longitude difference on the sphere, from the east direction cosine g;
            // jjj is the cosine of the sphere latitude, clamped at 0.
            double jjk = g * cs / jjj;
            double zz = Math.Asin(jj);
            var b = Math.Asin(jjk) / c1 + this._L0;
            // Undoes the Gauss sphere mapping: (ψ_sphere − offset)/c is the ellipsoidal isometric
            // latitude.
            var xx = (SphericalIsometricLatitude(zz) - offset) / c1;
            pgps.grec.newobs.lon = b;
            pgps.grec.newobs.lat = InverseIsometricLatitudeOf(xx, this._dRec.e);
            pgps.grec.newobs.alt = c.z;
            return true;
        }

        private double AlbersX(double rho, double theta)
        {
            return rho * Math.Sin(theta);
        }

        private double AlbersY(double rho0, double rho, double theta)
        {
            return rho0 - rho * Math.Cos(theta);
        }

        /// <summary>
        /// Albers radius ρ = a·√(C − n·q)/n; returns 0 when C − n·q is not positive or n is 0.
        /// </summary>
        private double AlbersRho(double a, double c, double n, double q)
        {
            double w = c - n * q;
            if (w <= 0.0)
            {
                return 0.0;
            }
            if (n.Equals(0.0))
            {
                return 0.0;
            }
            return a * SolvarixMath.sqrt(w) / n;
        }

        private double AlbersTheta(double n, double lon, double lon0)
        {
            return n * (lon - lon0);
        }

        /// <summary>
        /// C = m1² + n·q1, fixed so that the first standard parallel keeps true scale.
        /// </summary>
        private double AlbersC(double m, double n, double q)
        {
            return SolvarixMath.sqr(m) + n * q;
        }

        /// <summary>
        /// Cone constant n = (m1² − m2²)/(q2 − q1); when q is equal at both parallels it falls back
        /// to sin of the first parallel.
        /// </summary>
        private double AlbersN(double lat, double m1, double m2, double q1, double q2)
        {
            double dq = q2 - q1;
            if (dq.Equals(0.0))
            {
                return Math.Sin(lat);
            }
            return (SolvarixMath.sqr(m1) - SolvarixMath.sqr(m2)) / (q2 - q1);
        }

        private double AlbersM(double ecc, double lat)
        {
            return Math.Cos(lat) / SolvarixMath.sqrt(1.0 - SolvarixMath.sqr(ecc * Math.Sin(lat)));
        }

        /// <summary>
        /// Authalic q(φ) for eccentricity e; for a sphere (e = 0) it is 2·sinφ, and at the equator
        /// it is 0.
        /// </summary>
        private double AlbersQ(double ecc, double lat)
        {
            double s = Math.Sin(lat);
            if (ecc.Equals(0.0))
            {
                return 2.0 * s;
            }
            double t1 = s / (1.0 - SolvarixMath.sqr(ecc * s));
            double t2 = Math.Log((1.0 - ecc * s) / (1.0 + ecc * s));
            return (1.0 - SolvarixMath.sqr(ecc)) * (t1 - 1.0 / (2.0 * ecc) * t2);
        }

        /// <summary>
        /// Albers equal-area: all constants are recomputed on each call from the two parallels, and
        /// ρ0 at the origin latitude makes y count from the origin. A point at the origin latitude
        /// on the central meridian has ρ = ρ0 and θ = 0, so it lands at (0, 0).
        /// </summary>
        public bool AlbersEqualArea(ref gpsnode gps, bool ToSurveyUnits)
        {
            double northParallel = _northParallel;
            double southParallel = _southParallel;
            double originLatitude = _originLatitude;
            double lat = gps.grec.newobs.lat;

            double qLat = AlbersQ(this._dRec.e, lat);
            double qOrigin = AlbersQ(this._dRec.e, originLatitude);
            double qSouth = AlbersQ(this._dRec.e, southParallel);
            double qNorth = AlbersQ(this._dRec.e, northParallel);
            double mSouth = AlbersM(this._dRec.e, southParallel);
            double mNorth = AlbersM(this._dRec.e, northParallel);
            double n = AlbersN(southParallel, mSouth, mNorth, qSouth, qNorth);
            double cc = AlbersC(mSouth, n, qSouth);
            double rho0 = AlbersRho(_dRec.a, cc, n, qOrigin);
            double rho = AlbersRho(_dRec.a, cc, n, qLat);
            double theta = AlbersTheta(n, gps.grec.newobs.lon, _meridianLongitude);

            gps.grec.newc.x = AlbersX(rho, theta);
            gps.grec.newc.y = AlbersY(rho0, rho, theta);
            gps.grec.newc.z = gps.grec.newobs.alt;
            if (ToSurveyUnits == true)
            {
                SolvarixUnits.ConvertToSurveyUnits(ref gps.grec.newc, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            }
            return true;
        }


        /// <summary>
        /// Scale along the parallel at the point, k = ρ·n/(a·m), from the same constants as
        /// AlbersEqualArea.
        /// </summary>
        public double AlbersEqualAreaScale(gpsnode gps)
        {
            double northParallel = _northParallel;
            double southParallel = _southParallel;
            double originLatitude = _originLatitude;
            double lat = gps.grec.newobs.lat;

            double qLat = AlbersQ(this._dRec.e, lat);
            double qSouth = AlbersQ(this._dRec.e, southParallel);
            double qNorth = AlbersQ(this._dRec.e, northParallel);
            double mSouth = AlbersM(this._dRec.e, southParallel);
            double mNorth = AlbersM(this._dRec.e, northParallel);
            double mLat = AlbersM(this._dRec.e, lat);
            double n = AlbersN(southParallel, mSouth, mNorth, qSouth, qNorth);
            double cc = AlbersC(mSouth, n, qSouth);

            return AlbersRho(_dRec.a, cc, n, qLat) * n / (_dRec.a * mLat);
        }

        /// <summary>
        /// Inverse Albers: ρ and θ from the grid relative to ρ0, q from ρ, then latitude by
        /// iteration starting at asin(q/2). The loop stops after 10 passes or when the change is at
        /// most 1e-8, and the longitude is λ0 + θ/n.
        /// </summary>
        public bool InverseAlbersEqualArea(ref gpsnode gps, bool FromSurveyUnits)
        {
            coord c = new coord(0.0, 0.0, 0.0);
            c = gps.grec.newc;
            if (FromSurveyUnits == true)
            {
                SolvarixUnits.ConvertFromSurveyUnits(ref c, _unitManager.distanceunit, _coordinateSystemManager.ENegate, _coordinateSystemManager.NNegate);
            }

            double x = c.x;
            double y = c.y;
            double northParallel = _northParallel;
            double southParallel = _southParallel;
            double originLatitude = _originLatitude;

            double qOrigin = AlbersQ(this._dRec.e, originLatitude);
            double qSouth = AlbersQ(this._dRec.e, southParallel);
            double qNorth = AlbersQ(this._dRec.e, northParallel);
            double mSouth = AlbersM(this._dRec.e, southParallel);
            double mNorth = AlbersM(this._dRec.e, northParallel);
            double n = AlbersN(southParallel, mSouth, mNorth, qSouth, qNorth);
            double cc = AlbersC(mSouth, n, qSouth);
            double rho0 = AlbersRho(_dRec.a, cc, n, qOrigin);
            // Atan2 keeps the cone angle in the right quadrant even when the point lies beyond the
            // apex.
            double theta = Math.Atan2(x, rho0 - y);
            double rho = SolvarixMath.sqr(x) + SolvarixMath.sqr(rho0 - y);
            rho = rho > 0.0 ? SolvarixMath.sqrt(rho) : 0.0;

            // Inverts ρ = a·√(C − n·q)/n for q.
            double q = (cc - SolvarixMath.sqr(rho * n / _dRec.a)) / n;
            double lon = _meridianLongitude + theta / n;
            double next = Math.Asin(q / 2.0);
            double lat;
            int iter = 10;
            do
            {
                lat = next;
                double s = Math.Sin(lat);
                // w is the gap between the target q and q(φ) at the current latitude; the next
                // line turns it into a latitude step with the derivative of q.
                double w = q / (1.0 - SolvarixMath.sqr(_dRec.e)) - s / (1.0 - SolvarixMath.sqr(_dRec.e * s)) + 1.0 / (2.0 * _dRec.e) * Math.Log((1.0 - _dRec.e * s) / (1.0 + _dRec.e * s));
                next = lat + SolvarixMath.sqr(1.0 - SolvarixMath.sqr(_dRec.e * s)) * w / (2.0 * SolvarixMath.cos(lat));
                iter--;
            } while (iter > 0 && Math.Abs(next - lat) > 1e-08);

            gps.grec.newobs.lon = lon;
            gps.grec.newobs.lat = lat;
            gps.grec.newobs.alt = c.z;
            return true;
        }



        public string EPSG
        {
            get {
                // Only an empty stored string is replaced by "4326"; any other stored value is
                // returned as it is.
                return (this.epsg == "") ? "4326": this.epsg;
            }
            set
            {
                this.epsg = value;

            }



        }

        /// <summary>
        /// Builds PROJCS[name, GEOGCS, PROJECTION, PARAMETER…, UNIT]. Only parameters whose *Used
        /// flag is true are written, angles in degrees and numbers in invariant culture. For
        /// example, a false easting of 500000 with its flag set yields
        /// PARAMETER["False_Easting",500000],.
        /// </summary>
        public string ToEsriString()
        {
            var esriprojcs = string.Empty;
            string esriname;

            esriprojcs += string.Format("PROJCS[\"{0}\",", _preset);

            esriprojcs += ToEsriStringGEOGCS();

            esriprojcs += ", ";

            // A configured ESRI name wins; otherwise the ProjectionType enum name is used, such as
            // LOCAL.
            if (this.EsriName == "")
                esriname = this.ID.ToString();
            else
                esriname = this.EsriName;

            esriprojcs += string.Format("PROJECTION[\"{0}\"],", esriname);

            if (this.FalseEastingUsed == true)
            {
                esriprojcs += "PARAMETER[\"False_Easting\"," + Convert.ToString(_falseEasting, System.Globalization.CultureInfo.InvariantCulture) + "],";
            }

            if (this.FalseNorthingUsed == true)
            {
                esriprojcs += "PARAMETER[\"False_Northing\"," + Convert.ToString(_falseNorthing, System.Globalization.CultureInfo.InvariantCulture) + "],";
            }

            if (this.MeridianLongitudeUsed == true)
            {
                esriprojcs += "PARAMETER[\"Central_Meridian\"," + Convert.ToString(SolvarixUnits.RadiansToDegrees(_meridianLongitude), System.Globalization.CultureInfo.InvariantCulture) + "],";
            }

            if (this.northparallelUsed == true)
            {
                // Standard_Parallel_1 is taken from the north parallel and Standard_Parallel_2
                // from the south parallel.
                esriprojcs += "PARAMETER[\"Standard_Parallel_1\"," + Convert.ToString(SolvarixUnits.RadiansToDegrees(_northParallel), System.Globalization.CultureInfo.InvariantCulture) + "],";
            }

            if (this.southparallelUsed == true)
            {
                esriprojcs += "PARAMETER[\"Standard_Parallel_2\"," + Convert.ToString(SolvarixUnits.RadiansToDegrees(_southParallel), System.Globalization.CultureInfo.InvariantCulture) + "],";
            }

            if (this.distortfactorUsed == true)
            {
                esriprojcs += "PARAMETER[\"Scale_Factor\"," + Convert.ToString(_distortFactor, System.Globalization.CultureInfo.InvariantCulture) + "],";
            }

            if (this.alphaUsed == true)
            {
                esriprojcs += "PARAMETER[\"Azimuth\"," + Convert.ToString(SolvarixUnits.RadiansToDegrees(_alpha), System.Globalization.CultureInfo.InvariantCulture) + "],";
            }

            if (this.OriginLatitudeUsed == true)
            {
                esriprojcs += "PARAMETER[\"Latitude_Of_Origin\"," + Convert.ToString(SolvarixUnits.RadiansToDegrees(_originLatitude), System.Globalization.CultureInfo.InvariantCulture) + "],";
            }

            // Every PARAMETER entry ends with a comma, so the UNIT element that follows closes the
            // list.
            esriprojcs += ToEsriStringUnitDistance();

            esriprojcs += "]";

            return esriprojcs;
        }


        /// <summary>
        /// Geographic part: the GEOGCS name is the preset, followed by the datum with its spheroid,
        /// a Greenwich prime meridian and a degree angular unit.
        /// </summary>
        public string ToEsriStringGEOGCS()
        {
            var s = _preset;
            var datumWellknownText = this.ToEsriStringDatum();
            var primemWellknownText = this.ToEsriStringMeridian();
            var unitAngularWellknownText = this.ToEsriStringUnitAngular();

            return "GEOGCS[\"" + s + "\"," + datumWellknownText + "," + primemWellknownText + "," + unitAngularWellknownText + "]";
        }

        /// <summary>
        /// Uses the long datum name, or the short one when the long one is empty, then prefixes
        /// "D_" and turns spaces into underscores, so "My Datum" becomes "D_My_Datum".
        /// </summary>
        public string ToEsriStringDatum()
        {
            var esriname = _dRec.datumNameLong;
            if (esriname == "")
                esriname = _dRec.datumname;
            esriname = "D_" + esriname;
            esriname = esriname.Replace(" ", "_");
            return "DATUM[\"" + esriname + "\"," + this.ToEsriStringSpheroid() + "]";
        }

        /// <summary>
        /// The spheroid is named after the datum record's short name and written as semi-major axis
        /// and inverse flattening 1/f.
        /// </summary>
        public string ToEsriStringSpheroid()
        {
            var ellipsoidEsriName = _dRec.datumname;
            var esrisphd = $"SPHEROID[\"{ellipsoidEsriName}\",{Convert.ToString(_dRec.a, System.Globalization.CultureInfo.InvariantCulture)},{Convert.ToString(1.0 / _dRec.f, System.Globalization.CultureInfo.InvariantCulture)}]";
            return esrisphd;
        }

        /// <summary>
        /// The prime meridian is always Greenwich at 0 degrees.
        /// </summary>
        public string ToEsriStringMeridian()
        {
            var MERIDIAN_NAME = "Greenwich";
            double MERIDIAN_DEG = 0d;
            var esrimerd = "PRIMEM[\"" + MERIDIAN_NAME + "\"," + Convert.ToString(MERIDIAN_DEG, System.Globalization.CultureInfo.InvariantCulture) + "]";
            return esrimerd;
        }

        public string ToEsriStringUnitAngular()
        {
            double d = 0.017453292519943295; // 1.0 degree in radians
            var UNIT_NAME = "Degree";
            var esriunitangular = "UNIT[\"" + UNIT_NAME + "\"," + Convert.ToString(d, System.Globalization.CultureInfo.InvariantCulture) + "]";
            return esriunitangular;
        }

        /// <summary>
        /// FEET and USFEET write their conversion factors to metres; every other distance unit,
        /// including metres, is written as Meter with factor 1.
        /// </summary>
        public string ToEsriStringUnitDistance()
        {
            var dout = _unitManager.distanceunit;
            string esriunitdist;
            switch (dout)
            {
                default:
                    esriunitdist = "UNIT[\"Meter\"," + Convert.ToString(1.0, System.Globalization.CultureInfo.InvariantCulture) + "]";
                    break;
                case (DistUnitType.FEET):
                    esriunitdist = "UNIT[\"Feet\"," + Convert.ToString(SolvarixUnits.FEET_TO_METRES, System.Globalization.CultureInfo.InvariantCulture) + "]";
                    break;
                case (DistUnitType.USFEET):
                    esriunitdist = "UNIT[\"Feet_US\"," + Convert.ToString(SolvarixUnits.USFEET_TO_METRES, System.Globalization.CultureInfo.InvariantCulture) + "]";
                    break;
            }

            return esriunitdist;
        }
    }
}
