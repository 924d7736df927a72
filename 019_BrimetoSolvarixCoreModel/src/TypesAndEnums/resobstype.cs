namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
  using System.Collections.Generic;
  using System;

  /// <summary>
  /// Structure to hold an observation taken with a robotic
  /// </summary>
  public struct resobstype
  { // The derived value from this observation is "c" as the position of the reflector 
    // Indirect reads have LR offset set
    //If "Hz_Frozen = True", c has Hz added to  "Hz_Ang + HZOR"
    //If "Level_Frozen = True", c has Staffht subtracted from it
    //If dxystatus is false set d = c if dzstatus = false set d.z=0 if dstatus=false set nach = d
    //If dignore=true ignore observation.
    //If obsextra_index<>-1 then we have extra observations
    /// <value>Index to target number</value>
    public int target_number;
    /// <value>Flag to add HZOR to the horizontal circle</value>
    public bool Hz_Frozen; 
    /// <value>Flag to subtract staff height to the vertical circle</value>
    public bool Level_Frozen; 
    /// <value>Horizontal circle setting</value>
    public double Hz_Ang;
    /// <value>Vertical circle setting</value>
    public double V_Ang;
    /// <value>Slope distance</value>
    public double Dist;
    /// <value>Staff height taken (nearly always zero)</value>
    public double Staffht;
    /// <value>Left right offset taken (nearly always zero)</value>
    public double lroffset;
    /// <value>Front/back offset taken (nearly always zero)</value>
    public double fboffset;
    /// <value>True if original observation valid</value>
    public bool valid; //True if original observation valid false if not eg bad weather 
    /// <value>
    /// We need to know if this is additional observation within the last s-o-s taken with pressure 
    /// off the tip or baked on and leg sensor used or not used, in or out of scan.
    /// 0 meas Direct;
    /// 1 meas Direct + lower+bake;
    /// 2 meas Direct + lower;
    /// 3 meas doubletip off;
    /// 4 meas double tip baked;
    /// 5 meas leg1;
    /// 6 meas leg2;
    /// 7 meas leg3;
    /// 8 meas scanpoint
    /// </value>
    public int flags; 
    /// <value>
    /// If extra observations are associated with this one
    /// obsextra_index is >=0 and points to an entry in array obsextra
    /// or -1 indicating no additional observations
    /// </value>
    public int obsextra_index; 
    /// <value>"coords as measured" always set</value>
    public coord c;    // coords as measured
    /// <value>"coords after agreement with validated control" except when validated control in in active set.</value>
    public coord d;    // coords after agreement with validated control 
    // (except when validated control in in active set).
    /// <value>"Coords to printout in setout but not start point in traverse" if dxystatus = false and dzstatus = false</value>
    public coord nach; // Coords to printout in setout but not start point in traverse
    /// <value>if true then use "d" for "nach" in DXY calc.</value>
    public bool dxystatus; // True if d has been done
    /// <value>if true ignore this observation when doing a solution</value>
    public bool dignore; //True if this observation is to be ignored in the 2 peg test.
    /// <value>if true then use "d" for "nach" in DZ calc.</value>
    public bool dzstatus; //true if d has been dones
    /// <value>
    /// Index into 'individual' array when that has been split to correctly interit rthe parent info
    /// </value>
    public int mainindex; //index into 'individual' array when that has been split 
                           // to correctly inherit the  parent info


    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="flag">Observation flags</param>
    /// <param name="cin">Coordinates as measured</param>
    public resobstype(int flag, coord cin) 
    {

      // Only the measured position is taken from the caller; every other field gets a fixed
      // default, whatever the flag value.
      c = cin;

      Hz_Ang = 0.0;
      Hz_Frozen = false;
      // nach and d start at the origin rather than copying c, so they hold no position until the
      // status flags and adjustment fill them.
      nach = new coord(0, 0, 0);
      d = new coord(0.0, 0.0, 0.0);
      valid = false;
      Level_Frozen = false;
      // A target number of -1 means no target is linked yet, matching the -1 used for
      // obsextra_index and mainindex.
      target_number = -1;
      dignore = false;
      // A distance of -1 marks it as not yet measured, since a real slope distance is never
      // negative.
      Dist = -1.0; ;
      Staffht = 0.0;
      lroffset = 0.0;
      fboffset = 0.0;
      // Both status flags start false, since d has not been done yet, so d is not used for nach in
      // the XY and Z calculations until a caller sets them.
      dxystatus = false;
      dzstatus = false;
      V_Ang = 0.0;
      flags = flag;
      obsextra_index = -1;
      mainindex = -1;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="copyfrom">object to copy data from</param>
    public resobstype(compact_resobstype copyfrom)
    {
      // The compact form stores its coordinates in another type, so c, d and nach are rebuilt
      // through AsCoord rather than assigned directly.
      c = copyfrom.c.AsCoord;
      Dist = copyfrom.Dist;
      V_Ang = copyfrom.V_Ang;
      d = copyfrom.d.AsCoord;
      Staffht = copyfrom.Staffht;
      obsextra_index = copyfrom.obsextra_index;
      dzstatus = copyfrom.dzstatus;
      target_number = copyfrom.target_number;
      Hz_Ang = copyfrom.Hz_Ang;
      dxystatus = copyfrom.dxystatus;
      fboffset = copyfrom.fboffset;
      mainindex = copyfrom.mainindex;
      nach = copyfrom.nach.AsCoord;
      valid = copyfrom.valid;
      Hz_Frozen = copyfrom.Hz_Frozen;
      Level_Frozen = copyfrom.Level_Frozen;
      dignore = copyfrom.dignore;
      lroffset = copyfrom.lroffset;
      flags = copyfrom.flags;
    }

    /// <summary>
    /// Copies all data from another observation
    /// </summary>
    public void CopyFrom(resobstype copyfrom) 
    {
      // Each coordinate is built fresh through the coord constructor instead of being assigned, so
      // this observation does not share a coord object with the source.
      c = new coord(copyfrom.c);
      Dist = copyfrom.Dist;
      V_Ang = copyfrom.V_Ang;
      d = new coord(copyfrom.d);
      Staffht = copyfrom.Staffht;
      obsextra_index = copyfrom.obsextra_index;
      dzstatus = copyfrom.dzstatus;
      target_number = copyfrom.target_number;
      Hz_Ang = copyfrom.Hz_Ang;
      dxystatus = copyfrom.dxystatus;
      fboffset = copyfrom.fboffset;
      mainindex = copyfrom.mainindex;
      nach = new coord(copyfrom.nach);
      valid = copyfrom.valid;
      Hz_Frozen = copyfrom.Hz_Frozen;
      Level_Frozen = copyfrom.Level_Frozen;
      dignore = copyfrom.dignore;
      lroffset = copyfrom.lroffset;
      flags = copyfrom.flags;
    }
    /// <summary>
    /// Report as a string
    /// </summary>
    public List<string> ToReportString()
    {
      return new System.Collections.Generic.List<string>
    { 
      "target_number:" + target_number.ToString(),
      "Hz_Frozen:" + Hz_Frozen.ToString(),
      "Level_Frozen:" + Level_Frozen.ToString(),
      "Hz_Ang:" + Hz_Ang.ToString("F6"),
      "V_Ang:" + V_Ang.ToString("F6"),
      "Dist:" + Dist.ToString("F3"),
      "Staffht:" + Staffht.ToString("F3"),
      "lroffset:" + lroffset.ToString("F3"),
      "fboffset:" + fboffset.ToString("F3"), 
      "valid:" + valid.ToString(),
      "flags:" + flags.ToString(),
      "obsextra_index:" + obsextra_index.ToString(), 
      "c:" + c.ToString(),
      "d:" + d.ToString(),
      "nach:" + nach.ToString(),
      "dxystatus:" + dxystatus.ToString(),
      "dignore:" + dignore.ToString(),
      "dzstatus:" + dzstatus.ToString(),
      "mainindex:" + mainindex.ToString()
    };
    }

    /// <summary>
    /// Decides whether this observation can be used as a reference observation. With isPlacement
    /// true, only flag 4 qualifies; with it false, flags 0 and 1 and values outside 2 to 8 qualify.
    /// Invalid or Hz-frozen observations never qualify.
    /// </summary>
    public bool ValidRo(bool isPlacement)
    {
      if (!valid)
        return false;
      if (Hz_Frozen)
        return false;
      if (flags == 2)
        return false;
      if (flags == 5)
        return false;
      if (flags == 7)
        return false;
      if (flags == 6)
        return false;
      if (flags == 3)
        return false;
      // Flag 4 depends on the mode: it is rejected for an ordinary check, and it is the only flag
      // accepted for a placement check.
      if (flags == 4 && !isPlacement)
        return false;
      if (isPlacement && flags != 4)
        return false;
      // Flag 8 can only get here when isPlacement is false, because the check above has already
      // rejected it for placement.
      if (flags == 8)
        return false;
      return true;
    }

    public double HorizontalDist
    {
      get
      {
        try
        {
          // V_Ang is in degrees and is converted to radians. The sine gives the horizontal part of
          // the slope distance when the vertical angle is measured from the zenith. For example,
          // 90 degrees and 10 m give 10 m, and 60 degrees gives about 8.660 m. An unset Dist of -1
          // gives a negative result.
          return Math.Sin(V_Ang * Math.PI / 180.0) * Dist;
        }
        catch
        {
          // Math.Sin does not throw for NaN or infinity, so bad angles come back as NaN instead of
          // reaching this branch.
          return 0;
        }
      }
    }
  }
}
