/*
 * Fits the plane z = ax + by + c to points by least squares, or in horizontal mode takes their
 * mean height as a level plane. The constructors pick the mode and fill the fields, and Solve then
 * returns a, b and c in the x, y and z of a coord.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using System;
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Tools {
    public partial class leastsquarestoaplane {
        double gd, ge;
        double c;
        double d;
        double e;
        double f;
        double g;
        double h;
        double i;
        double j;
        double k;
        double l;
        double m;
        double n;
        double o;
        double p;
        double q;
        double r;
        double s;
        double t;
        double u;
        double v;
        /// <summary>
        /// True for a sloped fit; starting true makes the one-argument constructor fit a slope.
        /// </summary>
        bool w = true;
        double x;

        public leastsquarestoaplane(List<coord> coords) {
            leastsquarestoaplanesloped(coords);
        }
        public leastsquarestoaplane(List<coord> coords, bool sloped) {
            w = sloped;
            if (sloped) {
                leastsquarestoaplanesloped(coords);
            }
            else {
                leastsquarestoaplanehorizontal(coords);
            }
        }
        public void leastsquarestoaplanehorizontal(List<coord> coords) {
            w = false;
            // An empty list leaves the mean at zero rather than dividing by zero.
            if (coords.Count == 0) { return; }
            foreach (coord ps in coords) {
                c = c + ps.z;
            }
            x = c / (double)coords.Count;
        }
        /// <summary>
        /// Cofactor expansion along the first row (A, b, C); for the identity matrix this gives
        /// 1·(1·1 − 0·0) − 0 + 0 = 1.
        /// </summary>
        double determinant(double A, double b, double C, double D, double E, double F, double G, double H, double I) {
            double cc = A * (E * I - F * H);
            double cd = b * (D * I - F * G);
            double ce = C * (D * H - E * G);
            return cc - cd + ce;
        }
        public bool Solve(ref coord abc) {
            double x = 0, y = 0, z = 0, det = 0;
            bool res = false;
            if (!w) {
                abc = new coord(0, 0, this.x);
                return true;
            }
            double small = 1e-10;
            abc = new coord();
            // Cramer's rule for k·a + l·b + m·c + n = 0 and the rows o–r and s–v alike; the
            // negative divisor below moves the constants to the right-hand side.
            x = determinant(l, m, n, p, q, r, t, u, v);
            y = determinant(k, m, n, o, q, r, s, u, v);
            z = determinant(k, l, n, o, p, r, s, t, v);
            det = determinant(k, l, m, o, p, q, s, t, u);
            try {
                // Dependent equations make Solve return false instead of dividing by a near-zero
                // determinant.
                if (Math.Abs(det) < small) { throw new ArithmeticException("Not a plane"); }
                double idet = -1.0 / det;
                abc.x = x * idet;
                abc.z = z * idet;
                abc.y = -y * idet;
                res = true;
            }
            catch {
                res = false;
            }
            return res;
        }
    }
}
