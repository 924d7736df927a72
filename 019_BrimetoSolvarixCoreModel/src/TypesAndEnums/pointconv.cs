/*
 * Maps point kinds to single bytes for storage and back. The two ToByte overloads, one taking the
 * enum and one its integer value, share a rule: a value above undefined and up to HiddenPoint, or
 * any kind listed in the switch, keeps its own number. Three kinds are stored at the fixed bytes
 * 98, 99 and 100, and everything else becomes 255. FromByte reverses this, turning 98 to 100 back
 * into their kinds, 255 into the enum value -1 and any other unlisted byte into 0. The class holds
 * no state, so its methods may be called in any order.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
  using Brimeto.Solvarix.Storage.Core.Types;
  /// <summary>
  /// Converts `PointType` to and from byte values for storage.
  /// </summary>
  public static class pointconv
  {
    /// <summary>
    /// Produces the stored byte for a kind. Kinds that pass the range test or match a listed case
    /// are written as their own enum number, so those kinds read back unchanged through FromByte.
    /// </summary>
    public static byte ToByte(PointType pointtype)
    {
      // The node kinds (the store's node lists, free node to hidden point) are such kinds.
      if (pointtype > PointType.undefined && pointtype <= PointType.HiddenPoint)
        return (byte)pointtype;
      // The range test runs first, so only kinds outside the node range reach this switch.
      switch (pointtype)
      {
        case PointType.ptstopOnTarget:
          return (byte)pointtype;
        case PointType.ptstopOffTargetButDirect:
          return (byte)pointtype;
        case PointType.ptstopOverSpecifiedPointWithTarget:
          return (byte)pointtype;
        case PointType.ptstopOverSpecifiedPointNoTarget:
          return (byte)pointtype;
        case PointType.ptRORecorded:
          return (byte)pointtype;
        case PointType.ptconvergencemark_removed:
          return (byte)pointtype;
        case PointType.ptbackground:
          return (byte)pointtype;
        case PointType.ptmanualmeasurement_notused_yet:
          return (byte)pointtype;
        case PointType.ptforeground:
          return (byte)pointtype;
        case PointType.ptnogoarea:
          return (byte)pointtype;
        case PointType.ptnewsection:
          return (byte)pointtype;
        case PointType.ptline:
          return (byte)pointtype;
        case PointType.lineSetout_nextseq_a:
          return (byte)pointtype;
        case PointType.lineSetout_nextseq_b:
          return (byte)pointtype;
        case PointType.TraditionalRadialLine:
          return (byte)pointtype;
        case PointType.station_newthamesadjust:
          return (byte)pointtype;
        case PointType.station_background:
          return (byte)pointtype;
        case PointType.station_foreground1:
          return (byte)pointtype;
        case PointType.station_foreground2:
          return (byte)pointtype;
        case PointType.station_foreground3:
          return (byte)pointtype;
        case PointType.stopOnTargetNoDirect:
          return (byte)pointtype;
        case PointType.ptstopOverSpecifiedPointWithoutDirect:
          return (byte)pointtype;
        case PointType.ptstopOverSpecifiedPointWithTargetWithoutDirect:
          return (byte)pointtype;
        // These three kinds do not keep their own number. They get the fixed bytes 98, 99 and 100,
        // which FromByte maps back to the same kinds.
        case PointType.points:
          return 98;
        case PointType.TraditionalRadialLinePoint:
          return 99;
        case PointType.TraditionalbackSightPoint:
          return 100;
        // stopAndNoSetup shares 255 with every unlisted kind. FromByte turns 255 into the enum
        // value -1, so this kind does not come back as itself.
        case PointType.stopAndNoSetup:
          return 255;
        default:
          return 255; // undefined 
      }
    }
    /// <summary>
    /// Applies the same mapping as the enum overload to a raw integer, for callers that hold the
    /// kind as an int. Both the range test and the case labels compare against the enum's numeric
    /// values.
    /// </summary>
    public static byte ToByte(int ipointtype)
    {
      if (ipointtype > (int)PointType.undefined && ipointtype <= (int)PointType.HiddenPoint)
        return (byte)ipointtype;
      switch (ipointtype)
      {
        case (int)PointType.ptstopOnTarget:
          return (byte)ipointtype;
        case (int)PointType.ptstopOffTargetButDirect:
          return (byte)ipointtype;
        case (int)PointType.ptstopOverSpecifiedPointWithTarget:
          return (byte)ipointtype;
        case (int)PointType.ptstopOverSpecifiedPointNoTarget:
          return (byte)ipointtype;
        case (int)PointType.ptRORecorded:
          return (byte)ipointtype;
        case (int)PointType.ptconvergencemark_removed:
          return (byte)ipointtype;
        case (int)PointType.ptbackground:
          return (byte)ipointtype;
        case (int)PointType.ptmanualmeasurement_notused_yet:
          return (byte)ipointtype;
        case (int)PointType.ptforeground:
          return (byte)ipointtype;
        case (int)PointType.ptnogoarea:
          return (byte)ipointtype;
        case (int)PointType.ptnewsection:
          return (byte)ipointtype;
        case (int)PointType.ptline:
          return (byte)ipointtype;
        case (int)PointType.lineSetout_nextseq_a:
          return (byte)ipointtype;
        case (int)PointType.lineSetout_nextseq_b:
          return (byte)ipointtype;
        case (int)PointType.TraditionalRadialLine:
          return (byte)ipointtype;
        case (int)PointType.station_newthamesadjust:
          return (byte)ipointtype;
        case (int)PointType.station_background:
          return (byte)ipointtype;
        case (int)PointType.station_foreground1:
          return (byte)ipointtype;
        case (int)PointType.station_foreground2:
          return (byte)ipointtype;
        case (int)PointType.station_foreground3:
          return (byte)ipointtype;
        case (int)PointType.stopOnTargetNoDirect:
          return (byte)ipointtype;
        case (int)PointType.ptstopOverSpecifiedPointWithoutDirect:
          return (byte)ipointtype;
        case (int)PointType.ptstopOverSpecifiedPointWithTargetWithoutDirect:
          return (byte)ipointtype;


        // As in the enum overload, these three kinds are stored at 98, 99 and 100 rather than at
        // their own number.
        case (int)PointType.points:
          return 98;
        case (int)PointType.TraditionalRadialLinePoint:
          return 99;
        case (int)PointType.TraditionalbackSightPoint:
          return 100;
        // An int of -1 is written as 255, and FromByte turns 255 back into -1, so this value
        // survives a round trip. The default branch gives the same byte to every other unlisted
        // integer.
        case -1:
          return 255;
        default:
          return 255; // undefined 
      }
    }

    /// <summary>
    /// Turns a stored byte back into a kind. Bytes in the node range or equal to a listed kind's
    /// number are cast straight back to the enum.
    /// </summary>
    public static PointType FromByte(byte bytepoint)
    {
      // This test runs before the switch. A byte inside the node range is therefore returned as
      // is, even if it also equals one of the case labels below.
      if (bytepoint > (int)PointType.undefined && bytepoint <= (int)PointType.HiddenPoint)
        return (PointType)bytepoint;
      switch (bytepoint)
      {
        case (int)PointType.ptstopOnTarget:
          return (PointType)bytepoint;
        case (int)PointType.ptstopOffTargetButDirect:
          return (PointType)bytepoint;
        case (int)PointType.ptstopOverSpecifiedPointWithTarget:
          return (PointType)bytepoint;
        case (int)PointType.ptstopOverSpecifiedPointNoTarget:
          return (PointType)bytepoint;
        case (int)PointType.ptRORecorded:
          return (PointType)bytepoint;
        case (int)PointType.ptconvergencemark_removed:
          return (PointType)bytepoint;
        case (int)PointType.ptbackground:
          return (PointType)bytepoint;
        case (int)PointType.ptmanualmeasurement_notused_yet:
          return (PointType)bytepoint;
        case (int)PointType.ptforeground:
          return (PointType)bytepoint;
        case (int)PointType.ptnogoarea:
          return (PointType)bytepoint;
        case (int)PointType.ptnewsection:
          return (PointType)bytepoint;
        case (int)PointType.ptline:
          return (PointType)bytepoint;
        case (int)PointType.lineSetout_nextseq_a:
          return (PointType)bytepoint;
        case (int)PointType.lineSetout_nextseq_b:
          return (PointType)bytepoint;
        case (int)PointType.TraditionalRadialLine:
          return (PointType)bytepoint;
        case (int)PointType.station_newthamesadjust:
          return (PointType)bytepoint;
        case (int)PointType.station_background:
          return (PointType)bytepoint;
        case (int)PointType.station_foreground1:
          return (PointType)bytepoint;
        case (int)PointType.station_foreground2:
          return (PointType)bytepoint;
        case (int)PointType.station_foreground3:
          return (PointType)bytepoint;
        case (int)PointType.stopOnTargetNoDirect:
          return (PointType)bytepoint;
        case (int)PointType.ptstopOverSpecifiedPointWithoutDirect:
          return (PointType)bytepoint;
        case (int)PointType.ptstopOverSpecifiedPointWithTargetWithoutDirect:
          return (PointType)bytepoint;


        // These three bytes undo the fixed values that ToByte gives to these kinds.
        case 98:
          return PointType.points;
        case 99:
          return PointType.TraditionalRadialLinePoint;
        case 100:
          return PointType.TraditionalbackSightPoint;
        // 255 is what ToByte writes for -1, for stopAndNoSetup and for every unlisted kind, so all
        // of these read back as the enum value -1.
        case 255:
          return (PointType)(-1);
        // A byte that matches nothing above is read as enum value 0 and is not rejected.
        default:
          return (PointType)0; // ptundefined 
          // we accept undefined because other machines generate and should be able to read original too.
      }
    }
  }
}
