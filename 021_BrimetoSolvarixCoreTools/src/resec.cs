using System;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Tools {
public partial class resec {
    
  /// <summary>
  /// Gets all the Horizontal Angles 
  /// </summary>
  /// <param name="main">resnode that has all the observations that are associated to the station</param>
  /// <param name="subset">resnode that will only contain Horizontal angles</param>
  public static void GetValidHorObs(ref resnode main, ref resnode subset) {
    // A null main leaves subset untouched, even when subset is null.
    if (main == null) {
      return;
    }
    if (subset == null) {
      subset = new resnode();
    }
    // The subset is rebuilt from scratch on every call; its header and common index follow main.
    subset.resobs.Clear();
    subset.resheader = main.resheader;
    ((basenode)subset).common_index = ((basenode)main).common_index;
    int i = 0;
    
    while (i < main.resobs.Count) {
      resobstype o = main.resobs[i];
      // Frozen angles and observations flagged 2, 3, 5 or 6 never reach the subset, so they take
      // no part in the horizontal solution.
      if (o.Hz_Frozen ||
          // If angle is frozen
          o.flags == 2 ||
          o.flags == 5 ||
          // If angle is factor scale,initial orientation or Not Defined
          o.flags == 3 || o.flags == 6) {
        i++;
        // Next iteration
        continue;
      }

      // mainindex records the position in main.resobs so InsertHorErrorsIntoMain can write results
      // back to the right observation.
      var nr = o;
      // Initialization
      nr.mainindex = i;
      // Index of the corresponding main residual
      subset.resobs.Add(nr);
      // Add observation in..
      i++;
    }
  }
  /// <summary>
  /// Creates rolling set of horizontal angles; used for directional resections
  /// </summary>
  /// <param name="main">resnode that has all the observations that are associated to the station</param>
  /// <param name="ordered">resnode in which main.resobs will be copied into</param>
  public static void GetOrderedHorObs(ref resnode main, ref resnode ordered) {
    if (main == null) {
      return;
    }
    if (ordered == null) {
      ordered = new resnode();
    }

    ordered.resobs.Clear();
    ordered.resheader = main.resheader;
    ((basenode)ordered).common_index = ((basenode)main).common_index;
    int i = 0;
    
    while (i < main.resobs.Count) {
      resobstype o = main.resobs[i];
      var nr = o;
      // Initialization
      nr.Hz_Ang = SolvarixCogo.correctanglerange(nr.Hz_Ang);
      // Correct the range
      ordered.resobs.Add(nr);
      // Add observation in..
      i++;
    }

    // Ordered loop
    bool exchange;
    // Bubble-sort pass loop: repeats until a full pass over adjacent pairs reports no out-of-order
    // pair, so termination depends on lessthan swapping the pair when it returns false.
    do {
      exchange = false;
      int j = 0;

      while (j < ordered.resobs.Count - 1) {
        // lessthan takes the node by ref and the two adjacent indices; a false result marks this
        // pass as having found a pair to exchange.
        if (!lessthan(ref ordered, j, j + 1))
          exchange = true;
        j++;
      }
    } while (exchange);
  }
  /// <summary>
  /// extreacts Zenith angles and distances into subset file
  /// </summary>
  /// <param name="main"></param>
  /// <param name="subset"></param>
  private static void GetValidZenDistObs(ref resnode main, ref resnode subset) {
    if (main is null) {
      return;
    }
    if (subset is null) {
      subset = new resnode();
    }
    subset.resobs.Clear();
    subset.resheader = main.resheader;
    ((basenode)subset).common_index = ((basenode)main).common_index;
    int i = 0;
    resobstype o;
    
    while (i < main.resobs.Count) {
      o = main.resobs[i];

      // Same flag filter as the horizontal selection, but driven by Level_Frozen instead of
      // Hz_Frozen.
      if (!o.Level_Frozen && // If level is frozen
          o.flags != 2 && o.flags != 5
                       && // If angle is factor scale,initial orientation or Not Defined
          o.flags != 3 && o.flags != 6)
      {
        resobstype nr = o;
        // Initialization
        nr.mainindex = i;
        // Index of the corresponding main residual
        subset.resobs.Add(nr);
        // Add observation in..
        // subset
      }

      i++;
    }
  }
  /// <summary>
  /// inserts residual corrections into main file
  /// </summary>
  /// <param name="main"></param>
  /// <param name="subset"></param>
  public static void InsertHorErrorsIntoMain(ref resnode main, ref resnode subset) {
    if (main is null) {
      return;
    }
    if (subset is null) {
      return;
    }
    int index = 0;
    
    while (index < subset.resobs.Count) {
      resobstype o = subset.resobs[index];
      int ind = o.mainindex;
      // Get the index of the residuals in main.resobs

      if (ind >= 0 && ind < main.resobs.Count) {
        // The whole subset observation replaces the main one, so every field changed in the subset
        // is carried over, not only the residuals.
        main.resobs[ind] = o;
      }
      // Carry them out
      index++;
    }
  }
  /// <summary>
  /// inserts observation corrections into main file
  /// </summary>
  /// <param name="main"></param>
  /// <param name="subset"></param>
  private static void InsertZenDistErrorsIntoMain(ref resnode main,
      ref resnode subset) {
    if (main is null) {
      return;
    }
    if (subset is null) {
      return;
    }
    // The header is copied first so the levelled station height and its deviation reach main even
    // when no observation is written back.
    main.resheader = subset.resheader;
    // Copy si_factor and height of station

    int i = 0;
    resobstype subso;
    int resi; // Index of the residual in main.resobs
    resobstype newres;
    
    while (i < subset.resobs.Count) {
      subso = subset.resobs[i];
      resi = subso.mainindex;

      if (resi >= 0 && resi < main.resobs.Count) {
        newres = main.resobs[resi];

        // Only the height residual and its status are copied; the rest of the main observation
        // keeps its own values.
        newres.d.z = subso.d.z;
        // Coordinates
        newres.dzstatus = subso.dzstatus;
        // Status (initial, rejected or correcte
        main.resobs[resi] = newres;
        // Carry them out
      }

      i++;
    }
  }
  /// <summary>
  /// Computes approximate vertical component
  /// </summary>
  /// <param name="store"></param>
  /// <param name="rnode"></param>
  /// <param name="index"></param>
  private static void S_VerticalCorrection(IStore store,
      ref resnode rnode, int index) {
    // Zenith angles whose sine falls below this limit are treated as horizontal sights with no
    // usable height.
    double min_dist = 1e-10;
    // Be careful with the station .theoht
    if (index < 0 || index >= rnode.resobs.Count) return;
    resobstype obs = rnode.resobs[index];
    var targetCoord = new coord(0, 0, 0);
    store.coordAtIndex(ref targetCoord, obs.target_number);
    // Horizontal distance from the station to the target coordinate; a non-positive squared sum is
    // forced to zero before the square root.
    double dist = SolvarixMath.sqr(targetCoord.x - rnode.resheader.c.x) +
                  SolvarixMath.sqr(targetCoord.y - rnode.resheader.c.y);
    if (dist > 0) {
      dist = Math.Sqrt(dist);
    } else {
      dist = 0;
    }

    var o = obs;
    double sinZenith = SolvarixMath.sin_degree(obs.V_Ang);
    if (Math.Abs(sinZenith) < min_dist) {
      o.dzstatus = false;
      return;
    }

    o.dzstatus = true;
    double cosZenith = SolvarixMath.cos_degree(obs.V_Ang);
    // Height difference from horizontal distance and zenith angle: 100 m at 89 degrees gives about
    // 100 * 0.01745 = 1.75 m.
    double heightDiff = dist * cosZenith / sinZenith;
    // Station height implied by this sight: target height minus the height difference, plus staff
    // height, minus theoht.
    o.d.z = o.c.z - heightDiff + obs.Staffht - rnode.resheader.theoht;
    rnode.resobs[index] = o;
  }
  /// <summary>
  /// Computes the vertical component from the zenith angle and the distance
  /// </summary>
  /// <param name="store"></param>
  /// <param name="rnode"></param>
  /// <param name="index"></param>
  private static void Vertical_Correction(IStore store, ref resnode rnode,
      int index) {
    if (index < 0 || index >= rnode.resobs.Count) return;
    resobstype ris = rnode.resobs[index];

    // With no measured distance the height comes from the target coordinate and the zenith angle
    // instead.
    if (ris.Dist == 0) {
      // If no distance
      S_VerticalCorrection(store, ref rnode, index);
      return;
    }

    ris.d.z = tollim.GetVertDist(ref store, ref ris, rnode.resheader.theoht);

    rnode.resobs[index] = ris;
  }
  /// <summary>
  /// sums the weights at the station
  /// </summary>
  /// <param name="store"></param>
  /// <param name="rnode"></param>
  /// <param name="index"></param>
  /// <param name="wsum"></param>
  /// <param name="wsumh"></param>
  private static void Weights_Summation(IStore store, ref resnode rnode,
      int index, ref double wsum, ref double wsumh) {
    if (index < 0 || index >= rnode.resobs.Count) return;
    resobstype ris = rnode.resobs[index];
    var ex = ObservationExtraPropertyModel.Default;
    // Computation of the weight
    if (!rnode.GetExtra(store, ref ex, ris.obsextra_index))
      return;

    double w;
    // Without a level constant the weight is 1/d^2, for example 0.01 at 10 m; very short distances
    // take weight 1 to avoid division by zero.
    if (ex.LevelConst == 0) {
      if (Math.Abs(ris.Dist) < 0.000001)
        w = 1;
      else
        w = 1 / SolvarixMath.sqr(ris.Dist);
    }
    else if (Math.Abs(ris.Dist) <= Math.Abs(ex.LevelConst)) {
      w = 1;
    }
    else if (Math.Abs(ris.Dist) < 0.000001) {
      w = 1;
    }
    else {
      w = SolvarixMath.sqr(ex.LevelConst / ris.Dist);
    }

    // Normal
    wsum += w;
    // The weighted heights accumulate so that wsumh / wsum gives the weighted mean station height.
    wsumh += w * ris.d.z;
  }
  /// <summary>
  /// </summary>
  /// <param name="store"></param>
  /// <param name="rnode"></param>
  /// <param name="index"></param>
  /// <param name="wsum"></param>
  /// <param name="wsumr"></param>
  private static void Residuals_Summation(IStore store, ref resnode rnode,
      int index, ref double wsum, ref double wsumr) {
    if (index < 0 || index >= rnode.resobs.Count) return;
    resobstype ris = rnode.resobs[index];

    var ex = ObservationExtraPropertyModel.Default;

    if (!rnode.GetExtra(store, ref ex, ris.obsextra_index))
      return;
    // Computation of the weight
    double w;
    if (ex.LevelConst == 0) {
      if (Math.Abs(ris.Dist) < 0.000001) {
        w = 1;
      } else {
        w = 1 / SolvarixMath.sqr(ris.Dist);
      }
    } else if (Math.Abs(ris.Dist) <= Math.Abs(ex.LevelConst)) {
      w = 1;
    } else if (Math.Abs(ris.Dist) < 0.000001) {
      w = 1;
    } else {
      w = SolvarixMath.sqr(ex.LevelConst / ris.Dist);
    }

    // wsum here holds the weighted mean height, so the stored value is that mean minus this
    // sight's height.
    ris.d.z = wsum - ris.d.z;
    ris.dzstatus = true;

    // The observation is removed and reinserted at the same index, leaving the list order
    // unchanged.
    rnode.resobs.RemoveAt(index);
    rnode.resobs.Insert(index, ris);
    // Residuals

    wsumr += w * SolvarixMath.sqr(ris.d.z);
    // Computation of sum of weigths multiplied by residuals
  }
  /// <summary>
  /// Weighted levelling of the station height
  /// </summary>
  /// <param name="store"></param>
  /// <param name="rnode"></param>
  private static void SimpleLevelling(IStore store, ref resnode rnode) {
    double wsum;
    double wsumh;
    double wsumr;
    int i;
    double Hc;
    // An empty set returns before the division by wsum further down.
    if (rnode.resobs.Count < 1) {
      return;
    }
    for (i = 0; i < rnode.resobs.Count; i++) {
      Vertical_Correction(store, ref rnode, i);
    }

    wsum = 0;
    wsumh = 0;

    for (i = 0; i < rnode.resobs.Count; i++) {
      Weights_Summation(store, ref rnode, i, ref wsum, ref wsumh);
    }

    // If every observation fails GetExtra, wsum stays zero and the mean is not finite.
    wsumh /= wsum;
    // Now we compute the sum of weights*residuals
    rnode.resheader.c.z = wsumh;
    // Approximated Vertical Component
    wsumr = 0;
    for (i = 0; i < rnode.resobs.Count; i++) {
      Residuals_Summation(store, ref rnode, i, ref wsumh, ref wsumr);
    }

    /*
     * Now that we have computed sum of weigths multiplié par res
     * we compute statistics on resisduals
     */
    Hc = wsumr / wsum;
    if (Hc > 0)
      Hc = Math.Sqrt(Hc);
    else
      Hc = 0;
    rnode.resheader.c_sd.z = Hc;
    // standard deviations of st
  }
  /// <summary>
  /// Computes one observation in the least squares network level computation
  /// </summary>
  /// <param name="store"></param>
  /// <param name="rnode"></param>
  /// <param name="index"></param>
  /// <param name="count"></param>
  private static void levcalc_A_row(IStore store, ref resnode rnode, int index,
      ref int count) {
    S_VerticalCorrection(store, ref rnode, index);
    if (rnode.resobs[index].dzstatus)
      count = count + 1;
  }
  private static void Get_wsums(ref resnode rnode, int index,
      ref double wsum) {
    if (index < 0 || index >= rnode.resobs.Count)
      return;
    // Observations without a height status add nothing to the sum and are not counted in
    // NetLevelling's divisor.
    if (!rnode.resobs[index].dzstatus)
      return;

    wsum = wsum + rnode.resobs[index].d.z;
  }
  private static void correct_residuals(ref resnode rnode, int index,
      ref double avg, ref double numeratorsum) {
    if (index < 0 || index >= rnode.resobs.Count) {
      return;
    }
    resobstype o = rnode.resobs[index];
    // The residual is stored in the local copy for every observation, but only written back when
    // dzstatus is set.
    var dz = avg - o.d.z;
    o.d.z = dz;
    if (!o.dzstatus) {
      return;
    }
    rnode.resobs.RemoveAt(index);
    rnode.resobs.Insert(index, o);
    // Residual matrix
    numeratorsum += Brimeto.Solvarix.Mathematics.SolvarixMath.sqr(o.d.z);
    // Sum of squared residuals
  }
  /// <summary>
  /// Main function used in st vert resection
  /// </summary>
  /// <param name="store"></param>
  /// <param name="rnode"></param>
  private static void NetLevelling(IStore store, ref resnode rnode) {
    int count = 0;
    int i;
    double wsum;
    for (i = 0; i < rnode.resobs.Count; i++) {
      levcalc_A_row(store, ref rnode, i, ref count);
    }

    wsum = 0;
    int j;
    for (j = 0; j < rnode.resobs.Count; j++) {
      Get_wsums(ref rnode, j, ref wsum);
    }

    // count counts only observations with a height status, matching Get_wsums; with none the
    // division is by zero.
    wsum /= count;
    // Now we compute the sum of weights*residuals
    rnode.resheader.c.z = wsum;
    // Approximated Vertical Component
    double numeratorsum = 0;
    for (i = 0; i < rnode.resobs.Count; i++) {
      correct_residuals(ref rnode, i, ref wsum, ref numeratorsum);
    }

    // Unweighted RMS of the residuals, using the same count as the mean.
    numeratorsum /= count; // Mean square error
    if (numeratorsum > 0)
      numeratorsum = Math.Sqrt(numeratorsum);
    else
      numeratorsum = 0;
    rnode.resheader.c_sd.z = numeratorsum;
    // standard deviations of stat
  }
  /// <summary>
  /// sets dx and dy to 0
  /// </summary>
  /// <param name="rnode"></param>
  /// <param name="i"></param>
  private static void Init_dxdy(ref resnode rnode, int i) {
    resobstype o;
    
    if (i < 0 || i >= rnode.resobs.Count) {
      return;
    }

    o = rnode.resobs[i];
    o.d = new coord(0, 0f, 0);
    o.dxystatus = false;
    o.dignore = false;
    o.dzstatus = false;
    rnode.resobs[i] = o;
  }
  private static void C_dxdy_sub(IStore store, ref resnode rnode, int i) {
    resobstype o;
    
    if (i < 0 || i >= rnode.resobs.Count) {
      return;
    }
      
    o = rnode.resobs[i];
    o.c = new coord(0, 0, 0);
    o.dxystatus = false;
    o.dzstatus = false;
    o.dignore = false;
    // Observations with a negative target number keep the zero coordinate.
    if (o.target_number >= 0) {
      store.coordAtIndex(ref o.c, o.target_number);
    }

    o.d = new coord(0, 0, 0);
    rnode.resobs[i] = o;
  }
  /// <summary>
  /// Computes dx and dy
  /// </summary>
  /// <param name="store"></param>
  /// <param name="r"></param>
  /// <param name="index"></param>
  public static void DxDy(ref IStore store, ref resnode r, int index) {
    // index is not range-checked here, unlike the other per-observation helpers.
    resobstype o = r.resobs[index];
    double dist, dirc, dirt;
    double x, y;
    double dx, dy;
    o.d.x = 0;
    o.d.y = 0;
    o.dxystatus = true;
    o.dignore = true;
    tollim.CorrectMeasurementObs(ref store, ref o, out dist, out dirc, out dirt,
        out x, out y);
    // The station scale factor applies to the distance before the polar point is computed.
    dist *= r.resheader.scale_factor;
    // With no distance the computed point equals the target, so both residuals are zero.
    if (dist == 0) {
      dy = o.c.y;
      dx = o.c.x;
    } else {
      // Polar point from the station: x uses the sine and y uses the cosine of the oriented
      // direction, so directions are measured from the y axis.
      dx = r.resheader.c.x + dist *
           Brimeto.Solvarix.Mathematics.SolvarixMath.sin_degree(dirc + r.resheader.orientation);
      dy = r.resheader.c.y + dist *
           Brimeto.Solvarix.Mathematics.SolvarixMath.cos_degree(dirc + r.resheader.orientation);
    }
    o.dignore = false;
    o.d.x = o.c.x - dx;
    o.d.y = o.c.y - dy;
    r.resobs[index] = o;
  }
  /// <summary>
  /// Resecting with xy coordinate system only
  /// </summary>
  /// <param name="store"></param>
  /// <param name="main"></param>
  /// <param name="subset"></param>
  /// <returns></returns>
  public static bool PrepareForXyResection(IStore store, ref resnode main, ref resnode subset) {
    int i = 0;
    // Initialise dx and dy with values from .star
    while (i < main.resobs.Count) 
    {
        // Every observation is reset and given its target coordinate before the horizontal subset
        // is copied, so the subset holds the fresh values.
        C_dxdy_sub(store, ref main, i);
        i++;
    }

    GetValidHorObs(ref main, ref subset);
    return true;
  }
  /// <summary>
  /// prepares data fro standard levelling resection
  /// </summary>
  /// <param name="store"></param>
  /// <param name="main"></param>
  /// <returns></returns>
  public static bool DoStandardLevels(IStore store, ref resnode main) {
    resnode subset = new resnode();
    // Copy all residuals with Level_frozen=off
    GetValidZenDistObs(ref main, ref subset);
    // Returns false when no observation survives the level filter, and main is left unchanged.
    if (subset.resobs.Count < 1)
      return false;
    SimpleLevelling(store, ref subset);
    // Here we get vertical corrected zenith angles
    InsertZenDistErrorsIntoMain(ref main, ref subset);
    return true;
  }
  /// <summary>
  /// Get the index of the station
  /// </summary>
  /// <param name="res"></param>
  /// <returns></returns>
  public static int IndexofFixedStation(ref resnode res) {
    int i = 0;
    resobstype o;
    
    while (i < res.resobs.Count) {
      o = res.resobs[i];

      // Only flag 3 with an unfrozen horizontal angle counts; -1 means there is none.
      if (o.flags == 3 && !o.Hz_Frozen) {
        return i;
      }

      i++;
    }

    return -1;
  }
  /// <summary>
  /// resection calculation
  /// </summary>
  /// <param name="store"></param>
  /// <param name="rnode"></param>
  /// <param name="source"></param>
  /// <returns></returns>
  public static bool RecalcResec(IStore store, ref resnode rnode, int source) {
    coord c;
    StationCalcs calcType;
    bool rc = false;
    calcType = rnode.resheader.calctype;
    switch (calcType) {
      case StationCalcs.Fixed:
        rc = ResFixed.DoResection(store, ref rnode, false);
        break;
      case StationCalcs.FixedScaled:
        rc = ResFixed.DoResection(store, ref rnode, true);
        break;
      case StationCalcs.Helmert:
        rc = ResHelmert.DoResection(store, ref rnode, false);
        break;
      case StationCalcs.HelmertScaled:
        rc = ResHelmert.DoResection(store, ref rnode, true);
        break;
      case StationCalcs.HelmertSP:
        rc = ResHelmertsp.DoResection(store, ref rnode);
        break;
      case StationCalcs.LeastSquares:
        rc = leastsquares.DoResection(store, ref rnode, false);
        break;
      case StationCalcs.LeastSquaresScaled:
        rc = leastsquares.DoResection(store, ref rnode, true);
        break;
      case StationCalcs.Tienstra:
        rc = ResTienstra.DoResection(store, ref rnode, false);
        break;
      case StationCalcs.Entered:
        rc = true;
        break;
    }

    // The type is read again after the resection, since the resection routine receives the node by
    // ref.
    calcType = rnode.resheader.calctype;
    if (calcType == StationCalcs.Fixed || calcType == StationCalcs.FixedScaled) {
      if (rnode.resobs.Count > 0) {
        // For fixed stations the first observation's coordinate becomes the station, before
        // Transformation is applied; with no observations the current header coordinate is used.
        c = rnode.resobs[0].c;
      } else {
        c = rnode.resheader.c;
      }

      c = basenode.Transformation(c, store);
      rnode.resheader.c = c;
    }

    return rc;
  }
}
}
