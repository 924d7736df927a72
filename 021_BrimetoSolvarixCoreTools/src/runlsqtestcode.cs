/*
 * Checks the plane fit against a known answer: it scatters random points near the plane z = ax +
 * by + c, fits them with leastsquarestoaplane in sloped mode, and logs the fitted coefficients and
 * their errors through the store's diagnostic channel. The constructor runs start and then
 * calculate, and both share the coords list, which start only appends to.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Brimeto.Solvarix.Core.Tools {
    public class runlsqtestcode {
        int trialpoints;
        double a;
        double b;
        double c;
        List<coord> coords = new List<coord>();
        public runlsqtestcode(IStore st, double a, double b, double c, int trialpoints) {
            this.a = a;
            this.b = b;
            this.c = c;
            this.trialpoints = trialpoints;
            start(st);
            calculate(st);
        }
        public double zvalue(double x, double y) {
            return a * x + b * y + c;
        }
        public void start(IStore st) {

            Random r = null;
            int index;
            double x, y, z = 0, err;
            coord cd;
            st.diagnostic("Checking the leastsquares adjustment to a plane");

            st.diagnostic("Plane is z=ax+by+c where:-");
            st.diagnostic("a= " + a.ToString("F1", CultureInfo.InvariantCulture) + " b= " + b.ToString("F1", CultureInfo.InvariantCulture) + " c= " + c.ToString("F1", CultureInfo.InvariantCulture));
            // Seeding from the tick count makes each run draw different points, so logged results
            // differ between runs.
            r = new Random(Environment.TickCount);
            st.diagnostic("trialpoints = " + trialpoints.ToString());

            for (index = 0; index < trialpoints; index++) {
                x = 100.0 * r.NextDouble();
                y = 100.0 * r.NextDouble();
                // x and y fall in [0, 100); the noise 4·NextDouble() − 2 lies in [−2, 2), so with
                // a = 1, b = 2, c = 3 the point x = 10, y = 20 gets a z between 51 and 55.
                err = 4.0 * r.NextDouble();
                z = zvalue(x, y) + err - 2.0;
                cd = new coord(x, y, z);
                coords.Add(cd);
                st.diagnostic("index: " + index.ToString() + " x= " + x.ToString("F3", CultureInfo.InvariantCulture) + " y= " + y.ToString("F3", CultureInfo.InvariantCulture) + " z= " + z.ToString("F3", CultureInfo.InvariantCulture));
            }
        }
        public bool calculate(IStore st) {
            coord abc;
            coord dabc = new coord();
            leastsquarestoaplane f = new leastsquarestoaplane(coords);
            abc = new coord();
            bool ok = f.Solve(ref abc);
            // If the fit reports a degenerate system, nothing more is logged.
            if (!ok) { return false; }
            st.diagnostic("computed values a: " + abc.x.ToString("F3", CultureInfo.InvariantCulture) + " b: " + abc.y.ToString("F3", CultureInfo.InvariantCulture) + " c: " + abc.z.ToString("F3", CultureInfo.InvariantCulture));
            st.diagnostic("ERRORS:");
            // Differences are fitted minus true value, so a positive error means the fit
            // overestimates that coefficient.
            dabc = new coord(abc.x - a, abc.y - b, abc.z - c);
            st.diagnostic("dx: " + dabc.x.ToString("F3", CultureInfo.InvariantCulture) + " dy: " + dabc.y.ToString("F3", CultureInfo.InvariantCulture) + " dz: " + dabc.z.ToString("F3", CultureInfo.InvariantCulture));
            return true;
        }
    }
}
