/*
 * Recomputes survey node coordinates from their stored observations, with one static recalculate
 * overload per node kind. Each overload first asks the node for its resec_index and, when that is
 * not -1, hands the work to the node's own recalculate. Otherwise it reads its base coordinates
 * from the store by index and passes them to a SolvarixCogo routine. Most overloads also pass the
 * projection reduction type, false easting and zone origin scale from the coordinate system
 * manager obtained through DependencyManager. Total station results and free node pin coordinates
 * go through Transformation. Free nodes with verify checks are averaged by AdjustByVerify or
 * AdjustByVerifyOld, which write c and verrad onto the node.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Vce.Geometry;

namespace Brimeto.Solvarix.Core.Base
{
    /// <summary>
    /// Holds no state, so every result depends only on the store, the node and the coordinate
    /// system manager passed in or resolved at call time.
    /// </summary>
    public class NodeCalculations
    {
        public static coord recalculate(IStore st, bilatnode bilat)
        {
            // A resec_index other than -1 sends the node down its own recalculation path, and none
            // of the computation below runs.
            if (bilat.resec_index(st) != -1) return bilat.recalculate(st);

            var c1 = st.coordAtIndex(bilat.base1).Parse();
            var c2 = st.coordAtIndex(bilat.base2).Parse();
            var icsm = DependencyManager.Get<ICoordinateSystemManager>();

            // Takes the two base coordinates and the two distances, and passes lefthandside
            // through unchanged.
            SolvarixCogo.Bilatsub(out var c, c1, c2, bilat.dist1, bilat.dist2, bilat.lefthandside, icsm.projectionreductionType, icsm.coordinateSystem.FalseEasting, icsm.coordinateSystem.ZoneOriginScale);

            return c.Parse();
        }

        public static coord recalculate(IStore st, bearingnode bearing)
        {
            if (bearing.resec_index(st) != -1) return bearing.recalculate(st);

            var basecoord1 = new coord(0, 0, 0);
            // Only one base is needed here; basecoord1 starts at the origin and is filled in place
            // by the ref lookup.
            st.coordAtIndex(ref basecoord1, bearing.base1);
            var icsm = DependencyManager.Get<ICoordinateSystemManager>();
            SolvarixCogo.Bearing(basecoord1.Parse(), bearing.azimuth1, bearing.vang1, bearing.dist1, bearing.instrHt, out var c, icsm.projectionreductionType, icsm.coordinateSystem.FalseEasting, icsm.coordinateSystem.ZoneOriginScale);
            return c.Parse();
        }

        public static coord recalculate(IStore st, chainnode chain)
        {
            if (chain.resec_index(st) != -1) return chain.recalculate(st);

            var c1 = st.coordAtIndex(chain.base1).Parse();
            var c2 = st.coordAtIndex(chain.base2).Parse();

            // The offset is signed by side, so dist2 = 3.5 becomes -3.5 when lefthandside is set
            // and stays 3.5 otherwise.
            var o1 = (chain.lefthandside) ? -chain.dist2 : chain.dist2;
            var icsm = DependencyManager.Get<ICoordinateSystemManager>();
            SolvarixCogo.ChainAndOffset(out var c,
                c1, c2, chain.dist1, o1, chain.measure, icsm.projectionreductionType,
                icsm.coordinateSystem.FalseEasting, icsm.coordinateSystem.ZoneOriginScale);

            return c.Parse();
        }

        public static coord recalculate(IStore st, extendnode extnode)
        {
            if (extnode.resec_index(st) != -1) return extnode.recalculate(st);

            var c1 = st.coordAtIndex(extnode.base1).Parse();
            var c2 = st.coordAtIndex(extnode.base2).Parse();

            var icsm = DependencyManager.Get<ICoordinateSystemManager>();

            // extend and slope are passed straight through, and the routine's out value is the
            // result.
            SolvarixCogo.Extend(out var extendpoint, c1, c2, extnode.extend, extnode.slope, icsm.projectionreductionType, icsm.coordinateSystem.FalseEasting, icsm.coordinateSystem.ZoneOriginScale);

            return extendpoint.Parse();
        }

        public static coord recalculate(IStore st, normalnode normal)
        {
            if (normal.resec_index(st) != -1) return normal.recalculate(st);

            var c1 = st.coordAtIndex(normal.base1).Parse();
            var c2 = st.coordAtIndex(normal.base2).Parse();
            var cref = st.coordAtIndex(normal.refrnce).Parse();

            // Unlike the other overloads, this one uses no coordinate system manager and passes no
            // projection reduction settings.
            SolvarixCogo.Normal(c1, c2, cref, out var n);

            return n.Parse();
        }

        /// <summary>
        /// Takes the coordinate system as a parameter. Its IsTimeDependentTransformation flag may
        /// be changed temporarily, and it is set back after CalcCoord.
        /// </summary>
        public static coord recalculate(IStore st, ICoordinateSystem coordinateSystem, gpsnode gps)
        {
            if (gps.resec_index(st) != -1) return gps.recalculate(st);

            // CalcCoord receives a new node built from gps by ref, rather than gps itself,
            // together with the stored WGS84 record.
            var node = new gpsnode(gps);

            node.TimeStamp = gps.TimeStamp;

            // Saved so the flag can be set back after CalcCoord; the coordinateSystem instance may
            // be shared with other callers.
            var isTimeDependentTransformation = coordinateSystem.IsTimeDependentTransformation;

            // Both branches force time-dependent transformation on for records whose correction
            // mode is TimeDependentDatumTransformation, one for post-process network RTK quality
            // and one for float RTK quality. Any other record leaves the flag as it was.
            if (gps.grec.quality == GpsQuality.QualityPostProcessNetwrokRTK &&
                gps.grec.CorrectionMode == GpsCorrectionMode.TimeDependentDatumTransformation)
            {
                // Vertical adjustments are made after the call to CalcCoord so needs to be set
                coordinateSystem.IsTimeDependentTransformation = true;
            }
            else if (gps.grec.quality == GpsQuality.QualityFloatRTK && 
                     gps.grec.CorrectionMode == GpsCorrectionMode.TimeDependentDatumTransformation)
            {
                // if the software stored as TimeDependentDatumTransformation but no transformation is applied
                // we need to recalculate on the fly as can't store enough state for serialize-deserialize
                coordinateSystem.IsTimeDependentTransformation = true;
            }

            var result = coordinateSystem.CalcCoord(ref node, gps.grec.wgs84, true, true);
            
            coordinateSystem.IsTimeDependentTransformation = isTimeDependentTransformation;
                
            // Sensor height adjustment runs after CalcCoord. With sensor_useref, z is replaced: a
            // reflevel of 10 and offset 1.5 give 11.5 when sensor_addoffset is set and 8.5 when it
            // is not. Without sensor_useref, the offset shifts the computed z, so 100 becomes 98.5
            // when sensor_addoffset is false.
            if (gps.grec.sensor_use)
            {
                if (gps.grec.sensor_useref)
                {
                    result.z = (gps.grec.sensor_addoffset) ? gps.grec.sensor_reflevel + gps.grec.sensor_offset : gps.grec.sensor_reflevel - gps.grec.sensor_offset;
                }
                else
                {
                    result.z += (gps.grec.sensor_addoffset) ? gps.grec.sensor_offset : -gps.grec.sensor_offset;
                }
            }

            return result;
        }

        public static coord recalculate(IStore st, totstnnode tstnnode)
        {
            if (tstnnode.resec_index(st) != -1) return tstnnode.recalculate(st);
            // A failed resolve is reported as coord.Invalid rather than the zeroed coordinate left
            // in ResolveTotStn's out value.
            if (!ResolveTotStn(st, tstnnode, out var n)) return coord.Invalid;
            return n;
        }

        /// <summary>
        /// The instrument node must exist and its extra data must be a resnode; otherwise the
        /// method returns false. The raw observation is corrected first: the horizontal angle xi is
        /// added to the station orientation to form the azimuth, si is used as the distance and zi
        /// as the height difference.
        /// </summary>
        public static bool ResolveTotStn(IStore st, totstnnode tstnnode, out coord c)
        {
            var icsm = DependencyManager.Get<ICoordinateSystemManager>();
            // Assigned before any return, so a false result leaves c at (0, 0, 0).
            c = new coord(0, 0, 0);
            if (!st.NodeExists(tstnnode.inst_nodeindex, out var n)) return false;
            var inst = st.MoreDataAtPointNumberOK(n) as resnode;
            if (inst == null) return false;
            var oldObExPropModel = ObservationExtraPropertyModel.Default;
            st.GetExtra(ref oldObExPropModel, tstnnode.obex_ind);
            double hi = 0, xi = 0, yi = 0, si = 0, zi = 0;
            if (!tollim.CorrectMeasurement(ref oldObExPropModel, tstnnode.d, tstnnode.h, tstnnode.v, tstnnode.lr, tstnnode.fb, out hi, out xi, out yi, out si, out zi)) return false;
            var acimuth = xi + inst.resheader.orientation;

            var FirstCheck = true;
            coord ins = n.pincoord;
            // Runs at most twice. The first pass computes c. If projection reduction is enabled
            // and its type is not None, si is reduced using the instrument and first-pass
            // coordinates, and the position is computed again with the reduced distance.
            while (true)
            {
                // Easting uses sin and northing uses cos of the azimuth; azimuth 90, si 10 and
                // scale factor 1 move x by 10 and y by 0.
                c.x = ins.x + inst.resheader.scale_factor * si * SolvarixMath.sin_degree(acimuth);
                c.y = ins.y + inst.resheader.scale_factor * si * SolvarixMath.cos_degree(acimuth);
                // Height is the instrument z plus the height difference plus instrument height
                // minus staff height.
                c.z = ins.z + zi + (inst.resheader.theoht - tstnnode.staffht);
                // The transformation is applied on each pass, so ProjectionReduction receives the
                // transformed first-pass coordinate.
                c = Transformation(c, st);

                if (   (icsm.projectionreductionType) != ProjectionReductionType.None
                    && (icsm.projectionreduction)
                    && (FirstCheck))
                {
                    si = tollim.ProjectionReduction(icsm.projectionreductionType, si, ins, c);
                    FirstCheck = false;
                    continue;
                }
                break;
            }
            // Side effect: overwrites the node's instrument index with the resolved station's
            // common_index.
            tstnnode.inst_nodeindex = inst.common_index;

            return true;
        }

        public static coord recalculate(IStore st, hiddenpointnode hpnode)
        {
            if (hpnode.resec_index(st) != -1) return hpnode.recalculate(st);
            var c1 = st.coordAtIndex(hpnode.Base1).Parse();
            var c2 = st.coordAtIndex(hpnode.Base2).Parse();
            var c3 = st.coordAtIndex(hpnode.Base3).Parse();
            var c4 = st.coordAtIndex(hpnode.Base4).Parse();
            // Uses four base coordinates in the order Base1 to Base4, and passes 0.0 as the final
            // argument.
            SolvarixCogo.HiddenPoint(out var c, hpnode.Mode, c1, c2, c3, c4, hpnode.Extend, hpnode.Dist12, hpnode.Dist23, hpnode.Dist34, 0.0);
            return c.Parse();
        }

        public static coord recalculateTransformation(IStore st, freenode free)
        {
            return Transformation(free.pincoord, st);
        }

        /// <summary>
        /// Averages Line checks whose include flag is set, and adds the pin coordinate to the
        /// average when inverseCheckedFlag is set. verrad becomes the largest horizontal distance
        /// from the average to any averaged check point; the pin itself is not in that list.
        /// Example: pin (0, 0) with one check at (2, 0) gives i = 2, an average of (1, 0) and
        /// verrad 1.
        /// </summary>
        public static bool AdjustByVerifyOld(IStore st, freenode free)
        {
            if (!free.HasVerifyNode) return false;
            int i;
            var checks = new List<verifycheckrec>();
            var inverseCheckedFlag = false;
            // Reset before the early returns, so a false result leaves c at the pin coordinate and
            // verrad at 0.
            free.c = free.pincoord;
            free.verrad = 0.0;
            var hasverify = st.VERI_GetVerifyCollection(free.common_index, ref checks, ref inverseCheckedFlag);
            if (!hasverify) return false;
            if (checks.Count == 0) return false;
            if (inverseCheckedFlag)
            {
                // i counts the points in the sum, so it starts at 1 when the pin is counted and at
                // 0 when it is not.
                i = 1;
                free.c = free.pincoord;
            }
            else
            {
                i = 0;
                free.c = new coord(0.0, 0.0, 0.0);
            }

            var p = new ArrayList();
            var s = new coord(0, 0, 0);
            var csum = new coord(0, 0, 0);

            foreach (var check in checks)
            {
                var j = check.nodeindex;
                var b_include = check.include;
                var flttyp = check.flagtype;
                if (b_include
                    && flttyp == VerifyType.Line)
                {
                    if (st.coordAtIndex(ref s, j))
                    {
                        p.Add(s);
                        csum.copyfrom(free.c);
                        ++i;
                        csum.x += s.x;
                        csum.z += s.z;
                        csum.y += s.y;
                        free.c = csum;
                    } 
                }
            }

            // i is 0 only when the pin is not counted and no check coordinate was found; c then
            // falls back to the pin coordinate.
            if (i > 0)
            {
                csum.copyfrom(free.c);
                csum.x /= i;
                csum.y /= i;
                csum.z /= i;
                free.c = csum;
                foreach (coord item in p)
                {
                    var f = SolvarixCogo.SquareOfDistancexy(free.c.Parse(), item.Parse());
                    if (f > free.verrad)
                    {
                        free.verrad = f;
                    }
                }
                // Distances are compared squared and rooted once at the end.
                free.verrad = (free.verrad > 0.0) ? SolvarixMath.sqrt(free.verrad) : 0.0;
            }
            else
            {
                free.c = free.pincoord;
            }

            return true;
        }

        /// <summary>
        /// Each accepted Line check sets c by its accept mode, and a later check overrides an
        /// earlier one.
        /// </summary>
        public static bool AdjustByVerify(IStore st, freenode free)
        {
            if (!free.HasVerifyNode) return false;
            int i = 0;
            var checks = new List<verifycheckrec>();
            var inverseCheckedFlag = false;
            free.c = free.pincoord;
            free.verrad = 0.0;
            var hasverify = st.VERI_GetVerifyCollection(free.common_index, ref checks, ref inverseCheckedFlag);
            if (!hasverify) return false;
            if (checks.Count == 0) return false;
            // TakeWhile followed by Any is true only when the first Line check's accept mode is
            // AverageCheckOnly; that case uses the older averaging instead.
            if (checks.Where(fk => fk.flagtype == VerifyType.Line)
                .TakeWhile(fk => fk.acceptmode == VerifyAcceptMode.AverageCheckOnly).Any())
            {
                return AdjustByVerifyOld(st, free);
            }

            var p = new ArrayList();
            var s = new coord(0, 0, 0);
            var csum = new coord(0, 0, 0);

            foreach (var check in checks)
            {
                var j = check.nodeindex;
                var flttyp = check.flagtype;
                var accm = check.acceptmode;

                if (   flttyp == VerifyType.Line)
                {
                    if (st.coordAtIndex(ref s, j))
                    {
                        // IncludeMeasurementOnly checks are kept out of p, so they never widen
                        // verrad.
                        if (accm != VerifyAcceptMode.IncludeMeasurementOnly)

                        { p.Add(s); }

                        switch (accm)
                        {
                            // XYZ replaces c with the check coordinate (i = 1). XY averages the
                            // current c with it on all three axes (i = 2): c (0, 0, 10) and check
                            // (4, 2, 12) give (2, 1, 11).
                            case VerifyAcceptMode.XY:
                            case VerifyAcceptMode.XYZ:
                                csum = new coord(0, 0, 0);
                                i = 1;
                                if (accm == VerifyAcceptMode.XY)
                                {
                                    i = 2;
                                    csum.copyfrom(free.c);
                                }
                                csum.x += s.x;
                                csum.y += s.y;
                                csum.z += s.z;
                                csum.x /= i;
                                csum.y /= i;
                                csum.z /= i;
                                free.c = csum;
                                break;
                            case VerifyAcceptMode.IncludeMeasurementOnly:
                                // Here i depends on whether the store includes the pin coordinate
                                // for this node, and c is left unchanged.
                                i = (st.IncludePinCoord(free.common_index)) ? 1 : 0;
                                continue;
                            default:
                                // Any other accept mode sets i to 0; if no later check changes i,
                                // c is reset to the pin coordinate below.
                                i = 0;
                                break;
                        }
                    }
                }
            }

            // i holds the value set by the last processed Line check whose coordinate was found,
            // not a count of checks.
            if (i > 0)
            {
                foreach (coord item in p)
                {
                    var f = SolvarixCogo.SquareOfDistancexy(free.c.Parse(), item.Parse());
                    if (f > free.verrad)
                    {
                        free.verrad = f;
                    }
                }
                free.verrad = (free.verrad > 0.0) ? SolvarixMath.sqrt(free.verrad) : 0.0;
            }
            else
            {
                free.c = free.pincoord;
            }

            return true;
        }

        /// <summary>
        /// Leaves the coordinate unchanged when transformation is disabled, and returns
        /// coord.Invalid when it is enabled but the store has no transformation record. Otherwise
        /// the result comes from a 2D world-to-local step followed by a 1D step on the same input
        /// and output.
        /// </summary>
        public static coord Transformation(coord c_in, IStore st)
        {
            if (!st.TransformationEnabled) return c_in;
            var gpscalibrec = st.GetTransformation();
            if (gpscalibrec == null)
            {
                return coord.Invalid;
            }
            coord result = default;
            CoordinateSystem.gpstools.WorldToLocal2d(ref result, c_in, gpscalibrec.gcal);
            CoordinateSystem.gpstools.WorldToLocal1d(ref result, c_in, gpscalibrec.gcal);
            return result;
        }

        /// <summary>
        /// Follows the same rules as Transformation, but makes a single 3D local-to-world call.
        /// </summary>
        public static coord InverseTransformation(coord c_in, IStore st)
        {
            if (!st.TransformationEnabled) return c_in;
            var gpscalibrec = st.GetTransformation();
            if (gpscalibrec == null)
            {
                return coord.Invalid;
            }
            coord result = default;
            CoordinateSystem.gpstools.Local3dToWorld(c_in, ref result, gpscalibrec.gcal);
            return result;
        }
    }
}
