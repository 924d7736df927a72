/*
 * Builds text rows that describe stored survey points for a point list, and writes edits of a
 * point's number, code, notes, altitude and GNSS antenna height back to the store. Every read and
 * write goes through the store of the ISolvarix held in `work`, which the constructors set once.
 * GetDescriptionArray fills six cells through GetItem, one per chosen column, plus the node index.
 * GetStringDescription and GetFixedGNSSonlyDescriptionArray wrap that array, the second only for
 * GNSS or VerifyGPS nodes with a fixed quality. The number, code and note edits copy the point
 * record at the node's pnr_index, change it, store it back, realign the node and redraw it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Solvarix.StringExtension;
using static Brimeto.Solvarix.StringExtension.SolvarixStringExtension;

namespace Brimeto.Solvarix.Core.Base.Storage
{
  /// <summary>
  /// Manipulations of points. A.k.a. the point manager.
  /// </summary>
  public class PointManagement : IPointManagement
  {
    /// <summary>
    /// Used only to report exceptions caught in EditPointAltitude.
    /// </summary>
    private readonly IDiagnostics.IDiagnostics m_Diagnostics;
    private readonly ISolvarix work;
    /// <summary>
    /// Static, so shared by every instance; when true, EditGPSAntenna returns without changing
    /// anything.
    /// </summary>
    private static bool verifyGpsSupport;

    #region Constructors
    /// <summary>
    /// Standard Constructor.
    /// </summary>
    public PointManagement()
    {
        // Takes diagnostics from the dependency manager and the interface from the model's
        // application manager, with no caller input.
        m_Diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        work = Model.Model.Instance.ApplicationManager.iSolvarix;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="iface">ISolvarix</param>
    public PointManagement(ISolvarix iface) : this(iface, DependencyManager.Get<IDiagnostics.IDiagnostics>())
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="iface">ISolvarix.</param>
    /// <param name="diagnostics">IDiagnostics.</param>
    public PointManagement(ISolvarix iface, IDiagnostics.IDiagnostics diagnostics)
    {
      // Both fields are stored as given, with no null check.
      m_Diagnostics = diagnostics;
      this.work = iface;
    }
    #endregion

    /// <summary>
    /// The point manager key. More is retrieved from columns.
    /// </summary>
    /// <param name="nodeindex">Node index.</param>
    /// <param name="allnodes">All nodes.</param>
    /// <param name="c1">P1.</param>
    /// <param name="c2">P2.</param>
    /// <param name="c3">P3.</param>
    /// <param name="c4">P4.</param>
    /// <param name="c5">P5.</param>
    /// <param name="c6">P6.</param>
    /// <returns>String array.</returns>
    public string[] GetDescriptionArray(int nodeindex, bool allnodes, PointManColumn c1, PointManColumn c2,
        PointManColumn c3, PointManColumn c4, PointManColumn c5, PointManColumn c6)
    {
      freenode n;
      // Cells 0 to 5 take columns c1 to c6 and cell 6 the node index. An out-of-range index
      // returns these defaults, six blanks and "-1", rather than null.
      string[] retarr = new string[7];
      retarr[0] = " ";
      retarr[1] = " ";
      retarr[2] = " ";
      retarr[3] = " ";
      retarr[4] = " ";
      retarr[5] = " ";
      retarr[6] = "-1";
      if (nodeindex < 0 || nodeindex >= work.Store.NodeCount)		//Ensure it exists.
        return retarr;
      n = (freenode)work.Store.NODE_GetData(nodeindex, PointType.FreeNode);
      // A missing node, a node with negative status, or one filtered out by allnodes gives null
      // rather than the blank row.
      if (n == null)
        return null;
      if (n.status < 0)
        return null;
      // With allnodes false, only nodes whose NodeState is none (not staked or verified) get a
      // row.
      if (!allnodes && (n.NodeState != nodestate.none)) // Include as an option.
        return null;
      retarr[0] = GetItem(n, c1);
      retarr[1] = GetItem(n, c2);
      retarr[2] = GetItem(n, c3);
      retarr[3] = GetItem(n, c4);
      retarr[4] = GetItem(n, c5);
      // Cell 6 is filled before cell 5; the order has no effect, since the cells are independent.
      retarr[6] = nodeindex.ToString();
      retarr[5] = GetItem(n, c6);
      return retarr;
    }

    /// <summary>
    /// The point manager key. More is retrieved from columns.
    /// </summary>
    /// <param name="nodeindex">Node index.</param>
    /// <param name="allnodes">All nodes.</param>
    /// <param name="c1">P1.</param>
    /// <param name="c2">P2.</param>
    /// <param name="c3">P3.</param>
    /// <param name="c4">P4.</param>
    /// <param name="c5">P5.</param>
    /// <param name="c6">P6.</param>
    /// <returns>String array.</returns>
    public List<string> GetStringDescription(int nodeindex, bool allnodes, PointManColumn c1, PointManColumn c2,
        PointManColumn c3, PointManColumn c4, PointManColumn c5, PointManColumn c6)
    {
        // Null from GetDescriptionArray passes through, while an out-of-range index still yields
        // the seven-entry default list.
        string[] ret = this.GetDescriptionArray(nodeindex, allnodes, c1, c2, c3, c4, c5, c6);
        if (ret != null)
        {
            List<string> retlist = new List<string>(ret.Length);
            for (int i = 0; i < ret.Length; i++)
                retlist.Add(ret[i]);
            return retlist;
        }
        return null;
    }

    /// <summary>
    /// Get a pointmanager description for fixed gpsnodes only.
    /// </summary>
    /// <param name="nodeindex">Node index.</param>
    /// <param name="allnodes">All nodes.</param>
    /// <param name="c1">P1.</param>
    /// <param name="c2">P2.</param>
    /// <param name="c3">P3.</param>
    /// <param name="c4">P4.</param>
    /// <param name="c5">P5.</param>
    /// <param name="c6">P6.</param>
    /// <returns>String array.</returns>
    public string[] GetFixedGNSSonlyDescriptionArray(int nodeindex, bool allnodes, PointManColumn c1, PointManColumn c2,
        PointManColumn c3, PointManColumn c4, PointManColumn c5, PointManColumn c6)
    {

      // Unlike GetDescriptionArray, an out-of-range index gives null here, not a blank row.
      if (nodeindex < 0)
        return null;
      if (nodeindex >= work.Store.NodeCount)
        return null;
      freenode node = (freenode)work.Store.NODE_GetData(nodeindex, PointType.FreeNode);
      if (node == null)
        return null;
      switch (node.pointType)
      {
        case PointType.GNSS:
        case PointType.VerifyGPS:
          break;
        default:
          return null;
      }

      // For both GNSS and VerifyGPS nodes the extra data is read as a gpsnode, since quality comes
      // from its grec.
      gpsnode gn = (gpsnode) work.Store.MoreDataAtPointNumberOK(node);
      if (gn is null)
        return null;
      GpsQuality quality = gn.grec.quality;
      // Only RTKFIX, RTXfixed and RTXconverged count as fixed; any other quality drops the point.
      if (quality != GpsQuality.RTKFIX && quality != GpsQuality.RTXfixed && quality != GpsQuality.RTXconverged)
        return null;

      // Goes through GetStringDescription, so the allnodes filter and the null cases of
      // GetDescriptionArray still apply after the GNSS checks.
      var g = this.GetStringDescription(nodeindex, allnodes, c1, c2, c3, c4, c5, c6);
      if (g is null)
          return null;
      return g.ToArray();
    }

    /// <summary>
    /// The point manager key. More is retrieved from columns.
    /// </summary>
    /// <param name="fnode">Freenode.</param>
    /// <param name="c"> Column setting</param>
    /// <returns>String.</returns>
    public string GetItem(freenode fnode, PointManColumn c)
    {
      // Each column maps to one cell string. Method2 and any column without a case return a single
      // space, while MethodType returns an empty string for non-resection points.
      switch (c)
      {
        case PointManColumn.Easting:
          return fnode.c.xformatted();
        case PointManColumn.Northing:
          return fnode.c.yformatted();
        case PointManColumn.Level:
          coord cc = fnode.c;
          return cc.zformatted();
        case PointManColumn.Info:
          switch (fnode.NodeState)
          {
            case nodestate.staked:
              return LanguageManager.GetTrText("_gl_Staked");
            case nodestate.stakedandverified:
              return LanguageManager.GetTrTextPair("_gl_Staked", "_gl_Verified");
            case nodestate.verified:
              return LanguageManager.GetTrText("_gl_Verified");
            default:
              // Unlike the other states, this text is a literal and is not passed through the
              // language manager.
              return "None";
          }
        case PointManColumn.Number:
          return this.work.Store.GetPointNumberFromFreenode(fnode);
        case PointManColumn.Code:
          return this.work.Store.GetPointCodeFromFreenode(fnode);
        case PointManColumn.Comment1:
          return work.Store.GetPointNoteFromFreenode(1, fnode);
        case PointManColumn.Comment2:
          return work.Store.GetPointNoteFromFreenode(2, fnode);
        case PointManColumn.Comment3:
          return work.Store.GetPointNoteFromFreenode(3, fnode);
        case PointManColumn.MethodType:
          if (fnode.pointType == PointType.Resection)
          {
            resnode r = (resnode) work.Store.MoreDataAtPointNumberOK(fnode);
            if (r == null)
              return "";
            // Known-station and map-control setups show the known-station label, and every other
            // calculation type shows the resection label.
            if ((r.resheader.calctype == StationCalcs.CalcStationKnown) || (r.resheader.calctype == StationCalcs.CalcStationmapcontrol))
              return LanguageManager.GetTrText("Picker_InstrumentSetup.But_KnownStn");
            else
              return LanguageManager.GetTrText("Picker_InstrumentSetup.But_TSresec");
          }
          return "";
        case PointManColumn.TimeStamp:
          // TimeStamp is read as ticks; the new DateTime has unspecified kind, which ToLocalTime
          // treats as UTC before converting. The text is day/month/year hour:minute:second, with
          // the year four digits and the other parts zero-padded to two.
          DateTime dt = new DateTime(fnode.TimeStamp);
          dt = dt.ToLocalTime();
          return dt.Day.ToString("D2") + "/" + dt.Month.ToString("D2") + "/" + dt.Year.ToString("D4") + " " + dt.Hour.ToString("D2") + ":" + dt.Minute.ToString("D2") + ":" + dt.Second.ToString("D2");
        case PointManColumn.AntHt:
          // mytype is an int, so each PointType is cast to int for the case labels.
          switch (fnode.mytype)
          {
            case (int)PointType.GNSS:
              gpsnode gn = (gpsnode) work.Store.MoreDataAtPointNumberOK(fnode);
              if (gn == null)
                return " ";
              else
                return  gn.grec.antht.ToString("F3");
            case (int)PointType.VerifyGPS:
              verifygpsnode vgn = (verifygpsnode) work.Store.MoreDataAtPointNumberOK(fnode);
              // A VerifyGPS point shows a blank whatever the lookup returns.
              return " ";
            default:
              return " ";
          }
        case PointManColumn.StaffHt:
          {
            int temp = fnode.mytype;
            switch (temp)
            {
              case (int)PointType.TotalStation:
                totstnnode tsn = (totstnnode) work.Store.MoreDataAtPointNumberOK(fnode);
                if (tsn == null)
                  return " ";
                else
                  return tsn.staffht.ToString("F3");
              case (int)PointType.VerifyTotalStaion:
                verifytotstnnode vtn = (verifytotstnnode) work.Store.MoreDataAtPointNumberOK(fnode);
                if (vtn == null)
                  return " ";
                else
                  return vtn.staffht.ToString("F3");
              case (int)PointType.Resection:
                resnode rn = (resnode) work.Store.MoreDataAtPointNumberOK(fnode);
                if (rn == null)
                  return " ";
                else
                {
                  string retvalue;
                  // Resection and hidden-point heights go through DisplayDistance with the current
                  // distance unit, while the other types print the raw value with three decimals.
                  retvalue = SolvarixString.DisplayDistance(rn.resheader.theoht, Model.Model.Instance.UnitManager.distanceunit);
                  return retvalue;
                }
              case (int)PointType.Bearing:
                bearingnode bnode = (bearingnode) work.Store.MoreDataAtPointNumberOK(fnode);
                if (bnode == null)
                  return " ";
                else
                  return bnode.instrHt.ToString("F3");
              case (int)PointType.HiddenPoint:
                hiddenpointnode hpnode = (hiddenpointnode) work.Store.MoreDataAtPointNumberOK(fnode);
                if (hpnode == null)
                  return " ";
                else
                {
                  string retvalue;
                  retvalue = SolvarixString.DisplayDistance(hpnode.Extend, Model.Model.Instance.UnitManager.distanceunit);
                  return retvalue;
                }
              default:
                return " ";

            }
          }
        case PointManColumn.GPSFixStatus:
          // Both GNSS and VerifyGPS extra data are read as gpsnode, and the quality enum's name is
          // shown as is.
          if (fnode.mytype == (int)PointType.GNSS || fnode.mytype == (int)PointType.VerifyGPS)
          {
            gpsnode gn = (gpsnode) work.Store.MoreDataAtPointNumberOK(fnode);
            if (gn == null)
              return " ";
            return gn.grec.quality.ToString();
          }
          return " ";
        default:
          return " ";
      }
    }

    /// <summary>
    /// Edit the point number.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="nodeIdx">NodeIndex.</param>
    /// <returns>EditdataValues.</returns>
    public EditdataValues EditPointNumber(string value, int nodeIdx)
    {
      // Validation works by setting Pointsystem.Currentnumber and calling editdata, so the current
      // value is saved here and restored on each path that changed it.
      string save_currentnumber = this.work.Store.Pointsystem.Currentnumber;
      freenode n = work.Store.GetAnyFreenode(nodeIdx);
      if (n != null)
      {
        if (n.pnr_index >= 0)
        {
          pointdatarec pntrec = new pointdatarec();
          work.Store.Pointsystem.GetRecord(ref pntrec, n.pnr_index);
          string save_displaystrip = this.work.Store.Pointsystem.getdisplaystrip(n.pnr_index);
          // A value equal to the displayed number returns OK without touching the store.
          if (!value.Equals(save_displaystrip))
          {
            this.work.Store.Pointsystem.Currentnumber = value;
            EditdataValues ret = work.Store.Pointsystem.editdata();		//Confirms valid number.
            if (ret == EditdataValues.OK)
            {
              if (!work.Store.Pointsystem.is_alphanumeric)
              {
                 // Without alphanumeric numbering, the digits are kept and parsed as Int64. A
                 // string that fails to parse, such as an empty one or one that overflows, leaves
                 // point_number at -1.
                 pntrec.point_number_string = SolvarixStringExtension.RemoveNonNumeric(value);
                 try
                   {
                    pntrec.point_number = Int64.Parse(pntrec.point_number_string);
                  }
                  catch
                  {
                    pntrec.point_number = -1;
                  }
              }
              else
              {
                pntrec.point_number_string = value;
              }
              // If the number is already taken, the record stays unchanged and Fail is returned, on
              // which the caller warns "In use" and keeps its page open.
              if (work.Store.Pointsystem.NumberAvailable(pntrec.point_number_string, work.Store.Pointsystem.is_alphanumeric))
              {	//Accept it
                // Order matters: the record is replaced, the old number leaves the used range and
                // the new one joins it, then the node's point index is realigned and the node
                // redrawn.
                work.Store.Pointsystem.ReplaceRecord(pntrec, n.pnr_index);
                work.Store.Pointsystem.RemoveNumberFromRange(save_displaystrip, work.Store.Pointsystem.is_alphanumeric);
                work.Store.Pointsystem.AddToRange(value, work.Store.Pointsystem.is_alphanumeric);
                work.Store.AlterPointIndexOfNode(nodeIdx, n.pnr_index);
                work.RedrawNode(nodeIdx);
              }
              else
                ret = EditdataValues.Fail;
              work.Store.Pointsystem.Currentnumber = save_currentnumber;
              return ret;
            }
            // Reached when editdata rejects the value; its result is returned after restoring the
            // current number.
            this.work.Store.Pointsystem.Currentnumber = save_currentnumber;
            return ret;
          }
        }
      }
      // OK is also returned when the node is missing, has no point record (pnr_index below zero)
      // or the number is unchanged, so OK does not prove a change was made.
      return EditdataValues.OK;	//Fail
    }

    /// <summary>
    /// Edit data.
    /// </summary>
    /// <param name="values">Values.</param>
    /// <param name="nodeindex">Index.</param>
    public void EditPointCodeAndNotes(List<string> values, int nodeindex)
    {
      if (this.work.Store == null)
        return;
      freenode n = work.Store.GetAnyFreenode(nodeindex);
      if (n != null)
      {
        if (work.Store.Pointsystem != null)
        {
          if (n.pnr_index >= 0)
          {
            pointdatarec pntrec = new pointdatarec();
            work.Store.Pointsystem.GetRecord(ref pntrec, n.pnr_index);
            // Values are positional: code, then notes 1 to 3. A shorter list leaves the later
            // fields as they were, and an empty list rewrites the record unchanged.
            if (values.Count > 0)
              pntrec.putcode(values[0]);
            if (values.Count > 1)
              pntrec.putnote(1, values[1]);
            if (values.Count > 2)
              pntrec.putnote(2, values[2]);
            if (values.Count > 3)
              pntrec.putnote(3, values[3]);

            work.Store.Pointsystem.ReplaceRecord(pntrec, n.pnr_index);
            work.Store.AlterPointIndexOfNode(nodeindex, n.pnr_index);
            work.RedrawNode(nodeindex);
          }
        }
      }
    }

    /// <summary>
    /// Modify Altitude.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="nodeindex">Index.</param>
    public void EditPointAltitude(double value, int nodeindex)
    {
      if (this.work.Store == null)
        return;
      freenode n = work.Store.GetAnyFreenode(nodeindex);
      if (n != null)
      {
        try
        {
          // Keeps x, y and the coord type and replaces only z. The node is addressed by
          // common_index, not by the node index passed in.
          coord c = new coord(n.c.x, n.c.y, value, n.c.type);
          work.Store.AlterCoordOfNode(n.common_index, c);
        }
        catch (Exception e)
        {
          // A failure is only logged at Information level, and the caller is not told.
          m_Diagnostics.CommonDiagnostics(e.Message, e.StackTrace, DiagnosticsLevel.Information);
        }
      }
     }

    /// <summary>
    /// Modify Antenna.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="nodeindex">Index.</param>
    public void EditGPSAntenna(double value, int nodeindex)
    {
      if (this.work.Store == null)
        return;
      freenode n = work.Store.GetAnyFreenode(nodeindex);
      if (n != null)
      {
        // The flag is checked only after the node is found, so a missing node and a set flag both
        // end with no change.
        if (verifyGpsSupport) {
          return;
        }
        int temp = n.mytype;
        switch (temp)
        {
          case (int)PointType.VerifyGPS:
            // Without extra data the edit is skipped. Exceptions from the store call are caught
            // and dropped, so the caller cannot tell whether the height changed.
            if (work.Store.MoreDataAtPointNumberOK(n) == null)
              break;
            try
            {
              work.Store.AlterVerifyGPSantennaHeight(n.common_index, value);
            }
            catch
            {
            }
            break;
          // Point types other than GNSS and VerifyGPS fall through the switch unchanged.
          case (int)PointType.GNSS:
            if (work.Store.MoreDataAtPointNumberOK(n) == null)
              break;
            try
            {
              work.Store.AlterGPSantennaHeight(n.common_index, value);
            }
            catch
            {
            }
            break;
        }
      }
    }

    /// <summary>
    /// These are indices not enumerations.
    /// </summary>
    public enum PointManColumn
    {
      Number = 0,
      Code = 1,
      /// <summary>
      /// GetItem has no case for Method2, so this column always shows a single space.
      /// </summary>
      Method2 = 2,
      TimeStamp = 3,
      AntHt = 4,
      StaffHt = 5,
      Info = 6,
      Easting = 7,
      Northing = 8,
      Level = 9,
      Comment1 = 10,
      Comment2 = 11,
      Comment3 = 12,
      GPSFixStatus = 13,
      /// <summary>
      /// Filled only for resection points, from the calculation type of their station setup.
      /// </summary>
      MethodType = 14
    }
  }
}
