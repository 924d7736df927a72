/*
 * Fits a 2D similarity (Helmert) transformation that maps a station's measured directions and
 * distances onto the known coordinates of its targets, giving the station position, orientation,
 * scale and approximate standard deviations. DoResection prepares the observation rows through
 * resec, passes them to Helmert2, and on success copies horizontal errors and levels back into the
 * resection node. Helmert2 makes three passes over the rows with a positive distance: centroids
 * first, then the least-squares rotation and scale sums, then residuals written into each row. A
 * control row stands for the station itself at the local origin and is weighted as many times as
 * the most-observed target, while gM damps the scale toward 1.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Tools;

namespace Brimeto.Solvarix.Core.Tools
{
  public class ResHelmertsp
  {
    /// <summary>
    /// Acts as a prior weight in Helmert2: it pulls the fitted scale toward 1 and charges the
    /// scale's departure from 1 as extra error.
    /// </summary>
    public static double gM = 50000;	// scale shift constant

    public ResHelmertsp()
    {
    }

    /// <summary>
    /// A row flagged 3 is control, the station's own known point; -1 means the row is not control.
    /// </summary>
    public static int Findcoord(resobstype R) // return reference number if the obs row is a coord
    {
      if (R.flags == 3)
        return R.target_number;
      else
        return -1;
    }

    /// <summary>
    /// Counts rows per target number: a repeat target increments its entry's shots and stores the
    /// entry back, and an unseen target gets a new entry from shotobject(refno).
    /// </summary>
    public static void tallyshotstoref(resobstype R, ref List<shotobject> shots)
    {
      shotobject Ps;
      bool newshot = true;
      int i = 0;

      int refno = R.target_number;
      for (i = 0; i < shots.Count; i++)
      {
        Ps = shots[i];
        if (Ps.pos == refno)
        {
          Ps.shots++;
          shots[i] = Ps;
          newshot = false;
          break;
        }
      }

      if (newshot == true)
      {
        Ps = new shotobject(refno);
        shots.Add(Ps);
      }
    }

    /// <summary>
    /// Keeps a running maximum, so callers must start maxshots at 0.
    /// </summary>
    public static void getmaxshots(shotobject Ps, ref int maxshots)
    {
      if (maxshots < Ps.shots)
        maxshots = Ps.shots;
    }

    public static bool Helmert2(IStore St, ref resecheaderrec r, ref List<resobstype> OBS)
    {
      double omega_sum, dist_ratio;
      double ddx, ddy, x, y, sum, sx, sy, sx1, sy1, ox, oy, dNumUnknowns;
      double omega1, m, mp;
      resobstype r1;
      coord c;
      List<shotobject> shots = new List<shotobject>();
      int maxshots = 0;
      double tx = 0, ty = 0, delta = 0;

      // Outputs are zeroed before any early return, so a failed fit leaves no stale results in r.
      r.c = new coord(0, 0, 0);
      r.c_sd = new coord(0, 0, 0);
      r.scale_factor = 0; r.orientation = 0;
      r.scale_factor_sd = 0; r.orientation_sd = 0;

      c = new coord(0, 0, 0);


      if (OBS.Count < 1)
        return false;

      int index1 = 0;
      // first find a row which is a coord
      int index_coord = -1;
      int lindex = -1;
      // The scan does not stop at the first match, so with several control rows lindex and
      // index_coord end on the last one.
      while (index1 < OBS.Count)
      {
        int referencenumber = ResHelmertsp.Findcoord(OBS[index1]);
        if (referencenumber >= 0)
        {
          lindex = index1;
          index_coord = referencenumber;
        }
        index1++;
      }

      // A control row on its own gives nothing to fit.
      if (index_coord >= 0 && OBS.Count < 2)
        return false;

      // tally shots per reference
      index1 = 0;
      while (index1 < OBS.Count)
      {
        ResHelmertsp.tallyshotstoref(OBS[index1], ref shots);
        index1++;
      }

      // maxshots becomes the weight of the control point, which enters every later sum that many
      // times.
      maxshots = 0;
      index1 = 0;
      while (index1 < shots.Count)
      {
        ResHelmertsp.getmaxshots(shots[index1], ref maxshots);
        index1++;
      }



      // calculate the centroids
      sx = 0;
      sy = 0;
      sum = 0;
      sx1 = 0;
      sy1 = 0;
      int count = 0;
      ox = 0;
      oy = 0;	// initialise

      index1 = 0;
      while (index1 < OBS.Count)
      {
        r1 = OBS[index1];
        if (r1.Dist > 0)
        {
          count++;
          double meas_sd, direc, dist_sd, dist, line_off_sd;
          // Uses the corrected direction and distance from tollim: x comes from the sine and y
          // from the cosine of the direction in degrees.
          tollim.CorrectMeasurementObs(ref St, ref r1, out meas_sd, out direc, out dist_sd, out dist, out line_off_sd);
          ddx = dist * SolvarixMath.sin_degree(direc);
          ddy = dist * SolvarixMath.cos_degree(direc);
          ox += ddx;
          oy += ddy;
          sx += r1.c.x;
          sy += r1.c.y;
        }
        index1++;
      }



      // If the store does not return the reference coordinate, the control point is dropped from
      // the fit.
      if (index_coord >= 0 && St.coordAtIndex(ref c, index_coord) == true)
      {
        sx += c.x;
        sy += c.y;
        // Control sits at the local origin, so it adds nothing to ox and oy but counts maxshots
        // times, which pulls the local centroid toward the origin.
        count += maxshots;
      }
      else
        index_coord = -1;

      if (count <= 0)
        return false;

      // Only ox, oy and dNumUnknowns are used from here on, because sx and sy are rebuilt in the
      // next pass.
      dNumUnknowns = count;
      ox /= dNumUnknowns;
      oy /= dNumUnknowns;
      sx /= dNumUnknowns;
      sy /= dNumUnknowns;

      sx1 = 0;
      sy1 = 0;
      sum = 0;
      sx = 0;
      sy = 0;
      index1 = 0;
      while (index1 < OBS.Count)
      {
        r1 = OBS[index1];
        if (r1.Dist > 0)
        {
          double meas_sd, direc, dist_sd, dist, line_off_sd;
          tollim.CorrectMeasurementObs(ref St, ref r1, out meas_sd, out direc, out dist_sd, out dist, out line_off_sd);
          ddx = dist * SolvarixMath.sin_degree(direc) - ox;
          ddy = dist * SolvarixMath.cos_degree(direc) - oy;
          x = r1.c.x;
          y = r1.c.y;
          sum += SolvarixMath.sqr(ddx) + SolvarixMath.sqr(ddy);
          // Known coordinates are not centred here. The result is still right because the weighted
          // centred ddx and ddy sum to zero, so the centroid terms cancel, but only if control is
          // added maxshots times below.
          sx1 += x * ddx + y * ddy;
          sy1 += x * ddy - y * ddx;
          sx += x;
          sy += y;
        }
        index1++;
      }

      if (index_coord >= 0)
      {
        index1 = 1;
        while (index1 <= maxshots)
        {
          ddx = -ox;
          ddy = -oy;
          x = c.x;
          y = c.y;
          sum += SolvarixMath.sqr(ddx) + SolvarixMath.sqr(ddy);
          sx1 += x * ddx + y * ddy;
          sy1 += x * ddy - y * ddx;
          sx += x;
          sy += y;
          index1++;
        }
      }

      // what if we only have control, i.e. no sum - we must make sure first (may occur legit if free net)
      if (!sum.Equals(0.0))
      {
        // sx1 and sy1 become a = scale·cos ω and b = scale·sin ω of the least-squares fit X = a·dx
        // + b·dy, Y = a·dy − b·dx.
        sx1 /= sum;
        sy1 /= sum;
      }
      // Divides by the first-pass count, which holds the control maxshots times, as the loop above
      // adds it.
      sx /= dNumUnknowns;
      sy /= dNumUnknowns;

      // The length of (a, b) is the fitted scale, and dividing by it leaves a unit cosine and sine
      // pair.
      omega_sum = SolvarixMath.sqr(sx1) + SolvarixMath.sqr(sy1);
      if (omega_sum > 0.0)
        omega_sum = System.Math.Sqrt(omega_sum);
      else
        omega_sum = 1.0;	// will return 1 
      omega1 = sx1 / omega_sum;// cos_omega
      delta = sy1 / omega_sum; // sin_omega
      if (maxshots > 0)
      {
        sum /= maxshots; // means not quite centred
      }
      // Blends the fitted scale with 1, weighting it by sum against gM. Example: scale 1.001 and
      // sum 100 after division give (100.1 + 50000) / 50100 ≈ 1.000002, so a small spread barely
      // moves the scale.
      dist_ratio = (omega_sum * sum + ResHelmertsp.gM) / (sum + ResHelmertsp.gM);

      // station position is the transformed instrument origin
      ddx = -ox;
      ddy = -oy;
      tx = dist_ratio * omega1 * ddx + dist_ratio * delta * ddy + sx;
      ty = dist_ratio * omega1 * ddy - dist_ratio * delta * ddx + sy;
      r.c.x = tx;
      r.c.y = ty;
      r.orientation = SolvarixCogo.FindDegAngle(0, 0, omega1, delta);
      r.scale_factor = dist_ratio;	// and scale
      sum = 0.0;
      count = 0;
      index1 = 0;
      while (index1 < OBS.Count)
      {
        r1 = OBS[index1];
        if (r1.Dist > 0)
        {
          count++;
          double meas_sd, direc, dist_sd, dist, line_off_sd;
          tollim.CorrectMeasurementObs(ref St, ref r1, out meas_sd, out direc, out dist_sd, out dist, out line_off_sd);
          ddx = dist * SolvarixMath.sin_degree(direc) - ox;
          ddy = dist * SolvarixMath.cos_degree(direc) - oy;
          tx = dist_ratio * omega1 * ddx + dist_ratio * delta * ddy + sx;
          ty = dist_ratio * omega1 * ddy - dist_ratio * delta * ddx + sy;
          // Stores the residual on the row and writes the row back into OBS.
          r1.d.x = tx - r1.c.x;	// transformed observed
          r1.d.y = ty - r1.c.y;	// minus computed
          r1.dxystatus = true;
          r1.dignore = false;
          sum += SolvarixMath.sqr(r1.d.x) + SolvarixMath.sqr(r1.d.y);
          OBS[index1] = r1;
        }
        index1++;
      }
      // now get new residuals for control
      if (index_coord >= 0 && lindex < OBS.Count && lindex >= 0)
      {
        r1 = OBS[lindex];
        index1 = 1;
        while (index1 <= maxshots)
        {
          count++;
          ddx = -ox;
          ddy = -oy;
          tx = dist_ratio * omega1 * ddx + dist_ratio * delta * ddy + sx;
          ty = dist_ratio * omega1 * ddy - dist_ratio * delta * ddx + sy;
          r1.d.x = tx - c.x;	// transformed observed
          r1.d.y = ty - c.y;	// minus computed
          r1.dxystatus = true;
          r1.dignore = false;
          sum += SolvarixMath.sqr(r1.d.x) + SolvarixMath.sqr(r1.d.y);
          index1++;
        }

        OBS[lindex] = r1;
      }

      dNumUnknowns = count;
      // Counted rows minus 1.5 serve as approximate degrees of freedom.
      dNumUnknowns -= 1.5;	// approx degrees of freedom
      mp = (sum + ResHelmertsp.gM * SolvarixMath.sqr(dist_ratio - 1.0)) / dNumUnknowns;
      if (mp > 0.0)
        mp = System.Math.Sqrt(mp);
      else
        mp = 0.0;
      // Divides the point error by √2 to get an error per axis.
      m = mp / System.Math.Sqrt(2.0);
      r.c_sd.x = m;	// centroid station sd
      r.c_sd.y = m;
      r.scale_factor_sd = 0.0;

      r.orientation_sd = System.Math.Sqrt(sum / dNumUnknowns);

      r.coordvalid = true;

      return true;

    }

    public static bool DoResection(IStore St, ref resnode res)
    {
      bool result;
      resnode RN = new resnode();

      // H aliases res.resheader, so this reset marks the header invalid before any early false
      // return.
      ref resecheaderrec H = ref res.resheader;
      H.coordvalid = false;

      // Helmert2 reads the prepared rows in RN but writes its results into res.resheader.
      result = resec.PrepareForXyResection(St, ref res, ref RN);

      if (result)
      {
        result = ResHelmertsp.Helmert2(St, ref res.resheader, ref RN.resobs);
        if (result)
        {
          res.resheader.coordvalid = true;

          // Runs only after a successful fit, so the errors and levels come from the new station.
          resec.InsertHorErrorsIntoMain(ref res, ref RN);
          resec.DoStandardLevels(St, ref res);

          return true;
        }
        else
          return false;
      }


      else
      {
        return false;
      }
    }
  }
}
