/*
 * Holds the parameters of a GNSS calibration and the observations it is fitted from.
 * gpscalculationrec keeps the parameter and standard-deviation arrays, check statistics and base
 * data. gpscalibrec pairs one such record with a list of calibobsrec observations. It also offers
 * index lookups, bounds-checked read and replace, per-type point counts and a centroid of the
 * plane coordinates. Copying is field by field into the existing instances, so a copy shares no
 * arrays or observation list with its source.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Calibration state for one session: transformation parameters, their standard deviations, fit
    /// statistics and base-point data.
    /// </summary>
    public class gpscalculationrec // 19-feb-14: versie4514.72b
    {
        public bool validparams;
        public string name = "";
        public CalibrationType ctype = CalibrationType.affine; // bank_interface_affine, bank_interface_adjustplane, bank_interface_adjustheight
        public bool usedefht;
        public bool nachbar;
        public int basepos = -1;
        public earthcoord basecoord;
        public coord baselocal;
        /// <summary>
        /// Nine slots, but initpars and setScale only ever touch indexes 0 to 6.
        /// </summary>
        public double[] pars = new double[9];
        public double[] sdpars = new double[9];
        public double exponent = 1.0;// max chikwadraat bij lstsquares
        public double s0 = 0.0; // sigma bij lstsqr
        public int geoidstatus;
        public double geoidhtapprox = 0.0; // approximate geoidheight
        public double[] chkdata = new double[5]; // chkptRMSeN, chkptRMSeE, chkptRMSeH, aantal(double), logfilecreated
        public coord centroid;
        public bool calcht;
        public gpscheckrec gpscheck = new gpscheckrec();
        public int currentsessionindex;
        public gpscalculationrec() { }
        /// <summary>
        /// Resets parameters to a start state for the chosen calibration kind. Both kinds zero
        /// slots 0, 1, 2 and 5 and set 3 and 4 to 1. Slot 6 becomes 1 for affine and 0 otherwise.
        /// Slots 7 and 8 of both arrays keep whatever they held.
        /// </summary>
        public void initpars(bool affine = false)
        {
            // heeft invloed op inloggen in GNSS
            if (affine) // affine
            {
                pars[0] = 0.0;
                pars[1] = 0.0;
                pars[2] = 0.0;
                pars[3] = 1.0;
                pars[4] = 1.0;
                pars[5] = 0.0;
                pars[6] = 1.0;
            } // affine
            else
            {
                pars[0] = 0.0;
                pars[1] = 0.0;
                pars[2] = 0.0;
                pars[4] = 1.0;
                pars[3] = 1.0;
                pars[5] = 0.0;
                pars[6] = 0.0;
            } // adjustplane
            // sd's
            sdpars[0] = 0.0;
            // Standard deviations 0 to 6 are cleared to match the reset parameters.
            sdpars[1] = 0.0;
            sdpars[2] = 0.0;
            sdpars[3] = 0.0;
            sdpars[4] = 0.0;
            sdpars[5] = 0.0;
            sdpars[6] = 0.0;
        }
        /// <summary>
        /// The scale goes to slot 3 for affine and to slot 6 otherwise, the same slots initpars
        /// sets to 1 for affine.
        /// </summary>
        public void setScale(double scale, bool isAffine)
        {
            if (isAffine)
            {
                pars[3] = scale;
            }
            else
                pars[6] = scale;
        }
        /// <summary>
        /// Copies values into this record's own arrays and objects rather than taking the source's
        /// references. Later edits to either record therefore do not show in the other.
        /// </summary>
        public void CopyFrom(gpscalculationrec source)
        {
            // Loops run to this record's array lengths, so each source array must be at least as
            // long.
            for (int i = 0; i < pars.Length; i++)
                pars[i] = source.pars[i];

            for (int i = 0; i < sdpars.Length; i++)
                sdpars[i] = source.sdpars[i];

            exponent = source.exponent;
            s0 = source.s0;
            geoidstatus = source.geoidstatus;
            geoidhtapprox = source.geoidhtapprox;
            for (int i = 0; i < chkdata.Length; i++)
                chkdata[i] = source.chkdata[i];
            // centroid, basecoord, baselocal and gpscheck are filled through their own copy
            // methods, so they must already exist on this record.
            centroid.copyfrom(source.centroid);
            calcht = source.calcht;
            currentsessionindex = source.currentsessionindex;

            name = source.name;
            ctype = source.ctype;
            basepos = source.basepos;
            usedefht = source.usedefht;
            basecoord.copyfrom(source.basecoord);
            validparams = source.validparams;
            nachbar = source.nachbar;
            baselocal.copyfrom(source.baselocal);
            gpscheck.CopyFrom(source.gpscheck);
        }
    }

    public class gpscalibrec
    {
        public gpscalculationrec gcal = new gpscalculationrec();
        public List<calibobsrec> obs = new List<calibobsrec>();
        /// <summary>
        /// Takes the parameters and a copy of each observation of source, so the two records
        /// share no observation.
        /// </summary>
        public void CopyFrom(gpscalibrec source)
        {
            // The parameter record is overwritten in place, so this gcal instance is kept.
            gcal.CopyFrom(source.gcal);
            obs = new List<calibobsrec>();
            foreach (calibobsrec cobs in source.obs)
                obs.Add(new calibobsrec(cobs));
        }
        /// <summary>
        /// Returns the positions in obs, in list order, of observations whose planecoordindex
        /// equals targetindex. For example, planecoordindex values 3, 5, 3 with target 3 give [0,
        /// 2]. If none match, the list is empty.
        /// </summary>
        public List<int> GetTargets(int targetindex)
        {
            List<int> rlist = new List<int>();
            int j = 0;
            foreach (calibobsrec cobs in obs)
            {
                int i = cobs.planecoordindex;
                if (i == targetindex) rlist.Add(j);
                j++;
            }
            return rlist;
        }
        /// <summary>
        /// Same as GetTargets, but matches on measuredcoordindex.
        /// </summary>
        public List<int> GetSources(int sourceindex)
        {
            List<int> rlist = new List<int>();
            int j = 0;
            foreach (calibobsrec cobs in obs)
            {
                int i = cobs.measuredcoordindex;
                if (i == sourceindex) rlist.Add(j);
                j++;
            }
            return rlist;
        }
        /// <summary>
        /// On an out-of-range index it returns false and leaves robs as passed in. Otherwise robs
        /// gets the list element itself.
        /// </summary>
        public bool GetObs(ref calibobsrec robs, int index)
        {
            if (index < 0) return false;
            if (index >= obs.Count) return false;
            robs = obs[index];
            return true;
        }
        public bool ReplaceObs(calibobsrec robs, int index)
        {
            if (index < 0) return false;
            if (index >= obs.Count) return false;
            // Removing then inserting at the same index leaves every other observation at its
            // position, so indexes from GetTargets or GetSources stay valid.
            obs.RemoveAt(index);
            obs.Insert(index, robs);
            return true;
        }
        /// <summary>
        /// Counts the observations that pass the plane-adjust validity test.
        /// </summary>
        public static int HowManyAdjustplanePoints(gpscalibrec gcal)
        {
            int np = 0;
            foreach (calibobsrec cobs in gcal.obs)
                if (calibobsrec.ValidIDadjustplane(cobs)) np++;
            return np;
        }
        public static int HowManyAdjusthtPoints(gpscalibrec gcal)
        {
            int np = 0;
            foreach (calibobsrec cobs in gcal.obs)
                if (calibobsrec.ValidIDadjustheight(cobs)) np++;
            return np;
        }
        /// <summary>
        /// usedefht is passed on to the affine validity test, so the count can change with it.
        /// </summary>
        public static int HowManyAffinePoints(gpscalibrec gcal, bool usedefht)
        {
            int np = 0;
            foreach (calibobsrec cobs in gcal.obs)
                if (calibobsrec.ValidIDaffinepoint(cobs, usedefht)) np++;
            return np;
        }
        /// <summary>
        /// Averages planecoord over valid observations and returns how many were used. isht picks
        /// the height test, otherwise the plane test. For example, valid points (0,0,10) and
        /// (4,2,20) give centroid (2,1,15) and return 2.
        /// </summary>
        public static int GetCentroid(ref coord centroid, gpscalibrec gcal, bool isht)
        {
            int np = 0;
            coord sum = new coord(0.0, 0.0, 0.0);
            // The centroid is reset first, so a caller gets a fresh value even when no point
            // qualifies.
            centroid = new coord();
            foreach (calibobsrec cobs in gcal.obs)
            {
                if (isht)
                {
                    if (!calibobsrec.ValidIDadjustheight(cobs))
                        continue;
                    np++;
                    sum.x += cobs.planecoord.x;
                    sum.y += cobs.planecoord.y;
                    sum.z += cobs.planecoord.z;
                }
                else
                {
                    if (!calibobsrec.ValidIDadjustplane(cobs))
                        continue;
                    np++;
                    sum.x += cobs.planecoord.x;
                    sum.y += cobs.planecoord.y;
                    sum.z += cobs.planecoord.z; // the Japanese calibration needs z as well
                }
            }
            // With no valid points it returns 0 before dividing, and the centroid stays at its
            // default.
            if (np == 0) return 0;
            centroid.x = sum.x / np; centroid.y = sum.y / np; centroid.z = sum.z / np;
            return np;
        }
    }
}
