/*
 * Converts between geodetic coordinates and a flat local plane centred on a base point whose
 * geodetic (_baseGeog) and plane (_basePlane) positions are stored. Forward, base and observation
 * go to XYZ through datum7pt, their difference is rotated into the base's local axes, the up
 * component gets a curvature term, and the result is offset from the base plane coordinates.
 * Inverse, the offset and curvature are undone, the rotation is inverted with a decimal
 * determinant and adjoint, and the vector is taken off the base XYZ before converting back to
 * lat/lon/alt. localgridTopo adds a calibration step from calib on top of this plane.
 */
using System;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.IDiagnostics;

using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Tools;
namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
    public partial class topocentric : projection
    {
        public topocentric()
        {
            ID = Storage.Core.Types.ProjectionType.Csd_WGS84;
        }
        /// <summary>
        /// Compensates the up component in place for the earth-curvature drop, using a sphere of radius
        /// 6.37e6 m. At 1000 m horizontal distance this is 1e6 / 2 / 6.37e6, about 0.078 m.
        /// </summary>
        private double AddCurvature(double[] v)
        {
            double correction = (v[0] * v[0] + v[1] * v[1] + v[2] * v[2]) / 2d / 6.37e6;
            v[2] -= correction;
            return v[2];
        }
        /// <summary>
        /// Fills GPS.grec.newc from newobs relative to Base, whose plane position is baselocal;
        /// returns false if either XYZ conversion fails, and then validcoord is not set.
        /// </summary>
        protected bool GetTopoProj(ref gpsnode GPS, earthcoord Base, coord baselocal)
        {
            double nang, sinlon, coslon, sinlat, coslat;
            coord newplane = new coord(0, 0, 0);
            coord nup = new coord(0, 0, 0);
            double[,] matrix = new double[4, 4];
            double[] X = new double[3];
            double[] Ans = new double[3];

            GPS.grec.newc = newplane;

            // Fixed at 1, matching GetlocalScale; it scales only the horizontal components.
            double scalef = 1;


            if (Tools.datum7pt.GetXYZFromLatLonAlt(ref newplane.x, ref newplane.y, ref newplane.z,
                    Base.lat, Base.lon, Base.alt) == false) return false;

            if (Tools.datum7pt.GetXYZFromLatLonAlt(ref nup.x, ref nup.y, ref nup.z,
                    GPS.grec.newobs.lat, GPS.grec.newobs.lon, GPS.grec.newobs.alt) == false) return false;

            X[0] = newplane.x - nup.x;
            X[1] = newplane.y - nup.y;
            X[2] = newplane.z - nup.z;

            nang = Base.lat;
            sinlat = Math.Sin(nang);
            coslat = Math.Cos(nang);

            nang = Base.lon;
            sinlon = Math.Sin(nang);
            coslon = Math.Cos(nang);

            // Angles are used as radians, as Math.Sin takes them. Row 2 is the east axis at the
            // base, row 3 the up axis, and row 1 the negated north axis.
            matrix[1, 1] = sinlat * coslon;
            matrix[1, 2] = sinlat * sinlon;
            matrix[1, 3] = -coslat;

            matrix[2, 1] = -sinlon;
            matrix[2, 2] = coslon;
            matrix[2, 3] = 0.0;

            matrix[3, 1] = coslat * coslon;
            matrix[3, 2] = coslat * sinlon;
            matrix[3, 3] = sinlat;

            // Because X is base minus point, Ans[1] comes out as the point's north offset, while
            // Ans[0] and Ans[2] are its negated east and up offsets. That is why x subtracts
            // Ans[0], y adds Ans[1] and z subtracts Ans[2].
            Ans[1] = X[0] * matrix[1, 1] + X[1] * matrix[1, 2] + X[2] * matrix[1, 3];
            Ans[0] = X[0] * matrix[2, 1] + X[1] * matrix[2, 2] + X[2] * matrix[2, 3];
            Ans[2] = X[0] * matrix[3, 1] + X[1] * matrix[3, 2] + X[2] * matrix[3, 3];
            // The curvature term uses the full squared length of Ans, the up component included.
            Ans[2] = AddCurvature(Ans);

            GPS.grec.newc.z = (double)baselocal.z - (double)Ans[2];
            GPS.grec.newc.x = (double)baselocal.x - scalef * (double)Ans[0];
            GPS.grec.newc.y = (double)baselocal.y + scalef * (double)Ans[1];

            GPS.grec.validcoord = true;
            return true;
        }


        public override double GetlocalScale(gpsnode gref)
        {
            return 1;
        }


        /// <summary>
        /// iswgs84 and rtcmOnlineTrafo are not used; newobs is projected directly against the
        /// stored base point.
        /// </summary>
        public override bool transform(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            return GetTopoProj(ref gref, _baseGeog, _basePlane);
        }
        /// <summary>
        /// Runs GetTopoProj on a scratch node so no caller node is changed; on failure result stays
        /// the zero coord.
        /// </summary>
        private bool ProjectToLocal(ref coord result, earthcoord point, earthcoord basePoint, coord baseLocal)
        {
            gpsnode temp = new gpsnode();

            temp.grec.newobs = point;
            temp.grec.newc = new coord(0, 0, 0);
            result = new coord(0, 0, 0);

            if (!GetTopoProj(ref temp, basePoint, baseLocal))
                return false;

            result = temp.grec.newc;

            return true;
        }

        protected bool GetInvTopoProj(ref gpsnode GPS, earthcoord Base, coord baselocal)
        {
            double nang, sinlon, coslon, sinlat, coslat;
            coord newplane = new coord(0, 0, 0);

            // The inverse rotation is done in decimal because the determinant, adjoint and
            // multiply helpers take decimal matrices.
            decimal[,] matrix = new decimal[4, 4];

            double[] X = new double[4];
            decimal[] Ans = new decimal[4];
            double det;


            if (Tools.datum7pt.GetXYZFromLatLonAlt(ref newplane.x, ref newplane.y, ref newplane.z, Base.lat, Base.lon, Base.alt) == false) return false;

            // These rebuild the forward Ans values: base minus plane for x and z, plane minus base
            // for y, undoing the sign choices of GetTopoProj.
            X[2] = baselocal.z - GPS.grec.newc.z;

            X[0] = (baselocal.x - GPS.grec.newc.x) / 1d;
            X[1] = (-baselocal.y + GPS.grec.newc.y) / 1d;
            // The forward projection took the curvature compensation off the up component, so
            // it is put back here.
            X[2] += (X[0] * X[0] + X[1] * X[1] + X[2] * X[2]) / 2d / 6.37e6;

            for (int i = 0; i < 3; i++) Ans[i] = (decimal)X[i];

            nang = Base.lat;
            coslat = Math.Cos(nang);
            sinlat = Math.Sin(nang);
            nang = Base.lon;
            coslon = Math.Cos(nang);
            sinlon = Math.Sin(nang);

            // The rows are ordered differently from the forward matrix, so that the east row pairs
            // with Ans[0] and the negated north row with Ans[1].
            matrix[1, 2] = (decimal)coslon;
            matrix[1, 1] = -(decimal)sinlon;
            matrix[1, 3] = 0;
            matrix[2, 1] = (decimal)(sinlat * coslon);
            matrix[2, 2] = (decimal)(sinlat * sinlon);
            matrix[2, 3] = -(decimal)coslat;

            matrix[3, 1] = (decimal)(coslat * coslon);
            matrix[3, 2] = (decimal)(coslat * sinlon);
            matrix[3, 3] = (decimal)sinlat;


            // The inverse of the rotation is the adjoint times 1/det. With orthonormal rows det is
            // ±1, so the 1e-30 check only rejects a degenerate matrix.
            det = (double)Tools.datum7pt.MatrixDeterminant(matrix);

            if (Math.Abs(det) < 1e-30) return false;

            var scale = 1 / det;

            Tools.datum7pt.MatrixAdjoint(ref matrix);

            Tools.datum7pt.MatrixMultiply(ref Ans, matrix);

            // The forward X was base XYZ minus point XYZ, so the recovered vector is subtracted
            // from the base XYZ to get the point's XYZ back.
            coord newerplane = new coord(newplane.x - scale * (double)Ans[0], newplane.y - scale * (double)Ans[1], newplane.z - scale * (double)Ans[2]);
            if (!Tools.datum7pt.GetLatLonAltFromXYZ(newerplane.x, newerplane.y, newerplane.z,
                    ref GPS.grec.newobs.lat, ref GPS.grec.newobs.lon, ref GPS.grec.newobs.alt)) return false;

            return true;
        }

        public override bool inversetransform(ref gpsnode gref, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {

            return GetInvTopoProj(ref gref, _baseGeog, _basePlane);

        }
    }
    /// <summary>
    /// With calib null, the inverse always fails, and the forward direction fails only when iswgs84
    /// is set.
    /// </summary>
    public class localgridTopo:topocentric
    {

        public gpscalibrec calib = null;
        public localgridTopo()
        {
            ID = Storage.Core.Types.ProjectionType.LocalGridTopocentric;
        }
        public override double GetlocalScale(gpsnode gref)
        {
            return 1;
        }

        

        public override bool transform(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            // q is a ref to the node's own newobs, so copyfrom overwrites the node's newobs with
            // its wgs84 values before projecting.
            ref earthcoord q = ref gref.grec.newobs;
            earthcoord t = gref.grec.wgs84;
            q.copyfrom(t);
            
            bool bres1 = GetTopoProj(ref gref, _baseGeog, _basePlane);

            if (!bres1) return false;

            // Without iswgs84 the plain plane coordinates are returned, and calib is not
            // consulted.
            if (!iswgs84) return bres1;

            return ToLocalGrid(ref gref);
        }

        public override bool inversetransform(ref gpsnode gref, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            // The inverse always removes the local grid first, regardless of iswgs84 in the
            // forward call, and then inverts the plane projection.
            if (!FromLocalGrid(ref gref))
                return false;
            return GetInvTopoProj(ref gref, _baseGeog, _basePlane);
            
        }

        private bool ToLocalGrid(ref gpsnode node)
        {
            gpscalibrec cc = calib;
            if (cc == null)
                return false;
            coord pp = new coord();

            // Both calls write into pp from the unchanged newc; newc is overwritten only after
            // both have run.
            gpstools.WorldToLocal2d(ref pp, node.grec.newc, cc.gcal);
            gpstools.WorldToLocal1d(ref pp, node.grec.newc, cc.gcal);

            node.grec.newc.copyfrom(pp);

            return true;
        }
        private bool FromLocalGrid(ref gpsnode node)
        {
            gpscalibrec cc = calib;
            if (cc == null)
                return false;
            coord pp = new coord();

            // pp replaces newc as a whole rather than being copied into it.
            gpstools.Local3dToWorld(node.grec.newc, ref pp, cc.gcal);
            node.grec.newc = pp;

            return true;
        }
    }
}
