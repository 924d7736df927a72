using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools {
public partial class resec {
  /// <summary>
  /// One exchange step of the ordering: true when the observation at a comes no later (by
  /// horizontal angle) than the one at b, otherwise the two are swapped and false is returned.
  /// </summary>
  private static bool lessthan(ref resnode ordered, int a, int b) {
    resobstype first = ordered.resobs[a];
    resobstype second = ordered.resobs[b];
    if (first.Hz_Ang <= second.Hz_Ang)
      return true;
    ordered.resobs[a] = second;
    ordered.resobs[b] = first;
    return false;
  }
  /// <summary>
  /// Clears the residuals of every observation before a new resection; false when the station
  /// has no observations.
  /// </summary>
  public static bool FlushAllObservations(ref resnode res) {
    if (res == null || res.resobs.Count < 1)
      return false;
    for (int i = 0; i < res.resobs.Count; i++) {
      Init_dxdy(ref res, i);
    }
    return true;
  }
  /// <summary>
  /// Height of the station from the zenith angles to the known targets alone (no distances),
  /// as DoStandardLevels does with distances.
  /// </summary>
  public static bool DoAngleOnlyLevels(IStore store, ref resnode main) {
    resnode subset = new resnode();
    GetValidZenDistObs(ref main, ref subset);
    if (subset.resobs.Count < 1)
      return false;
    NetLevelling(store, ref subset);
    InsertZenDistErrorsIntoMain(ref main, ref subset);
    return true;
  }
}
}
