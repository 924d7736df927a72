/*
 * Wraps a FeatureModel, held in the inherited This, as one code definition. The constructors fill
 * that model for a given graphic kind: text, symbol, circle, rectangle or a general form. The
 * read-only properties turn its shared numeric fields (Height, Width, RotationOrRadius) into
 * values named for each kind, some with fallback defaults. The IFE_Change methods edit single
 * fields in place. GetScript reads the same properties to write the definition as one
 * comma-separated line. GroupName is the only state kept outside the model.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Types;
using System.Globalization;
using Newtonsoft.Json;

namespace Brimeto.Solvarix.Core.Model.Escode
{
  public class EscodeDefinition : NotificationBase<FeatureModel>
  {
    #region Properties

    /// <summary>
    /// Kept outside the FeatureModel, so Change and its JSON copy never carry it; the copy
    /// constructors copy it by hand before calling Change.
    /// </summary>
    private string _groupName;
    public string GroupName
    {
      get => _groupName;
      set => _groupName = value;
    }

    #endregion Properties


    #region Constructors

    /// <summary>
    /// Wraps an existing model as given rather than copying it, so edits made through this object
    /// show in the caller's FeatureModel.
    /// </summary>
    public EscodeDefinition(FeatureModel featureModel, string groupName) : base(featureModel)
    {
      GroupName = groupName;
    }

    /// <summary>
    /// Sets only names, layer, kinds and symbol name; Height, Width and RotationOrRadius keep
    /// whatever the model already holds.
    /// </summary>
    public EscodeDefinition(string codeName, string codeLayer, string gisName, EscodeFeature featureType, EscodeType codeDefaultGraphic, string symbolName, string defPtCode) : base(null)
    {
      This.DefaultPointCode = defPtCode;
      This.Name = codeName;
      This.LayerName = codeLayer;
      This.GisName = gisName;
      This.EscodeFeature = featureType;
      This.EscodeType = codeDefaultGraphic;
      This.SymbolName = symbolName;
    }

    /// <summary>
    /// Text form. RotationOrRadius holds the text angle here, and Width is used only as a flag that
    /// HasTextParams reads.
    /// </summary>
    public EscodeDefinition(string codeName, string codeLayer, string gisName, EscodeFeature featureType, double h, double rot, bool uselayer, bool postAdj, string defPtCode) : base(null)
    {
      This.DefaultPointCode = defPtCode;
      This.Name = codeName;
      This.LayerName = codeLayer;
      This.GisName = gisName;
      This.EscodeFeature = featureType;
      This.EscodeType = EscodeType.Text;
      This.Height = h;

      // Width -1 makes HasTextParams false and 1.0 makes it true, since that property tests Width
      // > 0.5.
      if (uselayer)
      {
        This.Width = -1;
      }
      else
      {
        This.Width = 1.0;
      }

      This.RotationOrRadius = rot;
      This.PostAdjust = postAdj;
    }

    /// <summary>
    /// Symbol form, always stored as EscodeType.Symbol2 whatever the caller meant, with
    /// RotationOrRadius holding the symbol angle.
    /// </summary>
    public EscodeDefinition(string codeName, string codeLayer, string gisName, EscodeFeature featureType, string symbolName, double h, double w, double rot, bool postAdj, string defPtCode) : base(null)
    {
      This.DefaultPointCode = defPtCode;
      This.Name = codeName;
      This.LayerName = codeLayer;
      This.GisName = gisName;
      This.EscodeFeature = featureType;
      This.EscodeType = EscodeType.Symbol2;
      This.SymbolName = symbolName;
      This.Height = h;
      This.Width = w;
      This.RotationOrRadius = rot;
      This.PostAdjust = postAdj;
    }

    /// <summary>
    /// Circle form: the radius goes into RotationOrRadius, the same field other kinds use for
    /// rotation.
    /// </summary>
    public EscodeDefinition(string codeName, string codeLayer, string gisName, EscodeFeature featureType, double radius, string defPtCode) : base(null)
    {
      This.DefaultPointCode = defPtCode;
      This.Name = codeName;
      This.LayerName = codeLayer;
      This.GisName = gisName;
      This.EscodeFeature = featureType;
      This.EscodeType = EscodeType.Circle1;
      This.RotationOrRadius = radius;
    }

    /// <summary>
    /// Rectangle form: the height goes into Height, which RectangleHeightValid then checks.
    /// </summary>
    public EscodeDefinition(string codeName, string codeLayer, string gisName, EscodeFeature featureType, string defPtCode, double rectht) : base(null)
    {
      This.DefaultPointCode = defPtCode;
      This.Name = codeName;
      This.LayerName = codeLayer;
      This.GisName = gisName;
      This.EscodeFeature = featureType;
      This.EscodeType = EscodeType.Rectangle2;
      This.Height = rectht;
    }

    /// <summary>
    /// Copy constructor: Change gives the new object its own model through a JSON round trip, so
    /// later edits to either object do not reach the other.
    /// </summary>
    public EscodeDefinition(EscodeDefinition cloneme) : base(null)
    {
      GroupName = cloneme.GroupName;

      Change(cloneme);
    }

    /// <summary>
    /// Worked trace for a source named "MH#*~3" with newuniqID 7: the first assignment gives
    /// "MH_2", which has no marker, so VisibleName is then "MH_2" and the final name is "MH_2#*~7".
    /// </summary>
    public EscodeDefinition(EscodeDefinition cloneme, int newuniqID) : base(null)
    {
      GroupName = cloneme.GroupName;

      Change(cloneme);

      This.Name = VisibleName + "_2";
      This.Name = VisibleName + "#*~" + newuniqID;
    }

    public EscodeDefinition() : base(null)
    {

    }

    public EscodeDefinition(string codeName, string codeLayer, string styleName, string areaStyleName, string gisName, EscodeFeature featureType, EscodeType codeDefaultGraphic, bool postAdj, string defPtCode, bool fav) : base(null)
    {
      This.DefaultPointCode = defPtCode;
      This.Name = codeName;
      This.Name = codeName;
      This.LayerName = codeLayer;
      This.StyleName = styleName;
      This.AreaStyleName = areaStyleName;
      This.GisName = gisName;
      This.EscodeFeature = featureType;
      This.EscodeType = codeDefaultGraphic;
      This.PostAdjust = postAdj;
      This.IsFavorite = fav;
    }

    public EscodeDefinition(string codeName, string codeLayer, string styleName, string areaStyleName, string gisName, EscodeFeature featureType, EscodeType gtype, 
      string symbolName, double h, double w, double rot, bool postAdj, string defPtCode) : base(null)
    {
      // Unlike the other constructors, this one gives the object a fresh FeatureModel before
      // filling every field.
      This = new FeatureModel();
      This.DefaultPointCode = defPtCode;
      This.Name = codeName;
      This.LayerName = codeLayer;
      This.StyleName = styleName;
      This.AreaStyleName = areaStyleName;
      This.GisName = gisName;
      This.EscodeFeature = featureType;
      This.EscodeType = gtype;
      This.SymbolName = symbolName;
      This.Height = h;
      This.Width = w;
      This.RotationOrRadius = rot;
      This.PostAdjust = postAdj;
    }

    public string Name => This.Name;

    public string LayerName => This.LayerName;

    public string StyleName => This.StyleName;

    public string AreaStyleName => This.AreaStyleName;

    public bool Favorite => This.IsFavorite;

    /// <summary>
    /// A null GisName and an empty one both count as having no GIS name.
    /// </summary>
    public bool HasGIS => !string.IsNullOrEmpty(This.GisName);

    public string GISname => This.GisName;

    public EscodeType DefaultGraphic => This.EscodeType;

    public double CircleRadius => This.RotationOrRadius;

    public string SymbolName => This.SymbolName;

    public double SymbolHeight => This.Height;

    public double RectangleHeight => This.Height;

    public double SymbolWidth => This.Width;

    /// <summary>
    /// True only for Rectangle2 and Rectangle3 whose height is at least 0.001 away from zero; every
    /// other graphic kind gives false, whatever its height.
    /// </summary>
    public bool RectangleHeightValid
    {
      get
      {
        switch (this.DefaultGraphic)
        {
          case EscodeType.Rectangle2:
          case EscodeType.Rectangle3:
            // Check None Zero value
            if (Math.Abs(this.This.Height) < 0.001)
            {
              return false;
            }
            break;
          default:
            return false;
        }

        return true;
      }
    }

    /// <summary>
    /// Drops the "#*~" marker and all that follows, e.g. "MH#*~12" becomes "MH". A marker at index
    /// 0 is not treated as one, so such a name is shown whole.
    /// </summary>
    public string VisibleName => Name.IndexOf("#*~") > 0 ? Name.Substring(0, Name.IndexOf("#*~")) : Name;

    /// <summary>
    /// WARNING not great for anything except partially hiding from the user
    /// </summary>
    public int Number
    {
      // Reads the digits after "#*~", e.g. "MH#*~12" gives 12. It returns 0 when there is no
      // marker, when the marker is at index 0, or when the suffix does not parse as an int, for
      // example "MH#*~x".
      get
      {
        try
        {
          var t = Name;
          var idx = t.IndexOf("#*~");
          if (idx <= 0)
            return 0;

          return int.Parse(t.Substring(idx + 3));
        }
        catch
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Radius dimension
    /// </summary>
    public double SafeCircleRadius
    {
      // A positive radius is returned as is, a negative one becomes 1.0 and zero stays 0.0;
      // GetScript writes this value for Circle1.
      get
      {
        if (this.This.RotationOrRadius > 0.0)
        {
          return this.This.RotationOrRadius;
        }

        if (this.This.RotationOrRadius < 0.0)
        {
          return 1.0;
        }

        return 0.0;
      }
    }

    /// <summary>
    /// Zero or negative heights fall back to 1.0, e.g. -2 gives 1.0 while 0.25 stays 0.25.
    /// </summary>
    public double SafeSymbolHeight
    {
      get
      {
        if (this.This.Height <= 0.0)
        {
          return 1.0;
        }

        return this.This.Height;
      }
    }

    /// <summary>
    /// Same rule as SafeSymbolHeight, applied to Width.
    /// </summary>
    public double SafeSymbolWidth
    {
      get
      {
        if (this.This.Width <= 0.0)
        {
          return 1.0;
        }

        return this.This.Width;
      }
    }

    public double SymbolRotation => This.RotationOrRadius;

    /// <summary>
    /// Negative rotations read as 0.0; positive values, including those past 360, pass through
    /// unchanged.
    /// </summary>
    public double SafeSymbolRotation
    {
      get
      {
        if (this.This.RotationOrRadius < 0.0)
        {
          return 0.0;
        }

        return this.This.RotationOrRadius;
      }
    }

    /// <summary>
    /// Depends only on StyleName being non-empty. GetScript uses it to decide whether to add width,
    /// height and rotation for Symbol2.
    /// </summary>
    public bool SymbolDimsValid => !string.IsNullOrEmpty(this.This.StyleName);

    public bool CircleRadValid => this.This.RotationOrRadius > 0.0;

    public double TextHeight => This.Height;

    public double TextRotation => This.RotationOrRadius;

    /// <summary>
    /// Reads the flag the text constructor puts into Width: 1.0 gives true and -1 gives false.
    /// </summary>
    public bool HasTextParams => This.Width > 0.5;

    public bool AdjustAfterPlace => this.This.PostAdjust;

    /// <summary>
    /// The values come in a fixed order; StyleName, AreaStyleName, IsFavorite and GroupName are
    /// left out.
    /// </summary>
    public List<object> PartsForRecording =>
      new List<object> { This.Name, This.LayerName, This.GisName, This.EscodeFeature, This.EscodeType, This.SymbolName,
        This.Height, This.Width, This.RotationOrRadius, This.DefaultPointCode, This.PostAdjust };

    #endregion Constructors

    /// <summary>
    /// Apart from GroupName, the only property here with a setter; it writes straight through to
    /// the model.
    /// </summary>
    public EscodeFeature FeatureType
    {
      get => This.EscodeFeature;
      set => This.EscodeFeature = value;
    }

    public string DefaultPointCode => This.DefaultPointCode;

    #region Methods

    /// <summary>
    /// Round-trips newdef's model through JSON to get an independent copy, then replaces This with
    /// it. Only what JsonConvert serializes on FeatureModel comes across.
    /// </summary>
    public void Change(EscodeDefinition newdef)
    {
      var json = JsonConvert.SerializeObject(newdef.This);
      This = JsonConvert.DeserializeObject<FeatureModel>(json);
    }

    /// <summary>
    /// Like each IFE_Change method below, it assigns one model field and silently ignores any
    /// exception the assignment throws.
    /// </summary>
    public void IFE_ChangeName(string newname)
    {
      try
      {
        This.Name = newname;
      }
      catch { }
    }

    public void IFE_ChangeLayerName(string newname)
    {
      try
      {
        This.LayerName = newname;
      }
      catch { }
    }

    public void IFE_ChangeGISName(string newname)
    {
      try
      {
        This.GisName = newname;
      }
      catch { }
    }

    public void IFE_ChangeSymbolName(string newname)
    {
      try
      {
        This.SymbolName = newname;
      }
      catch { }
    }

    public void IFE_ChangeStyleName(string newname)
    {
      try
      {
        This.StyleName = newname;
      }
      catch { }
    }

    public void IFE_ChangeAreaStyleName(string newname)
    {
      try
      {
        This.AreaStyleName = newname;
      }
      catch { }
    }

    public void IFE_ChangeDefaultPointCode(string newcode)
    {
      try
      {
        This.DefaultPointCode = newcode;
      }
      catch { }
    }

    public void IFE_ChangeFeatureType(EscodeFeature newfeattype)
    {
      try
      {
        This.EscodeFeature = newfeattype;
      }
      catch { }
    }

    public void IFE_ChangeDefGraphicType(EscodeType newtype)
    {
      try
      {
        This.EscodeType = newtype;
      }
      catch
      {

      }
    }

    /// <summary>
    /// Height is shared, so this also changes RectangleHeight and TextHeight.
    /// </summary>
    public void IFE_ChangeSymbolHt(double newdim)
    {
      try
      {
        This.Height = newdim;
      }
      catch { }
    }

    public void IFE_ChangeSymbolWd(double newdim)
    {
      try
      {
        This.Width = newdim;
      }
      catch { }
    }

    /// <summary>
    /// Sets the circle radius or the text/symbol rotation, whichever the current graphic kind reads
    /// from RotationOrRadius.
    /// </summary>
    public void IFE_ChangeRotRad(double newdim)
    {
      try
      {
        This.RotationOrRadius = newdim;
      }
      catch { }
    }
    public void IFE_ChangeFavorite(bool newFavorite)
    {
      try
      {
        This.IsFavorite = newFavorite;
      }
      catch { }
    }

    /// <summary>
    /// Helper method to compare two EscodeDefinitions by group then by name
    /// </summary>
    /// <param name="escodeDefinition2"></param>
    /// <returns></returns>
    public int CompareByGroup(EscodeDefinition escodeDefinition2)
    {
      var result = String.Compare(GroupName, escodeDefinition2.GroupName, StringComparison.InvariantCulture); // Expect invariant culture ordering

      if (result == 0)
      {
        result = String.Compare(Name, escodeDefinition2.Name, StringComparison.InvariantCulture);
      }

      return result;
    }

    /// <summary>
    /// Helper method to compare two EscodeDefinitions by name then by group
    /// </summary>
    /// <param name="escodeDefinition2"></param>
    /// <returns></returns>
    public int CompareByName(EscodeDefinition escodeDefinition2)
    {
      var result = String.Compare(Name, escodeDefinition2.Name, StringComparison.InvariantCulture); // Expect invariant culture ordering

      if (result == 0)
      {
        result = String.Compare(GroupName, escodeDefinition2.GroupName, StringComparison.InvariantCulture);
      }
      return result;
    }

    /// <summary>
    /// Strips leading and trailing spaces first, then leading and trailing double quotes. Spaces
    /// inside the quotes stay: " \" a \" " becomes " a ". Null is returned as null, and GetScript
    /// then writes it as an empty quoted field.
    /// </summary>
    private string RemoveQuotes(string instr)
    {
      if (instr != null)
      {
        var str = instr;

        while (str.StartsWith(" "))
        {
          str = str.Substring(1);
        }

        while (str.EndsWith(" "))
        {
          str = str.Substring(0, str.Length - 1);
        }

        while (str.StartsWith("\""))
        {
          str = str.Substring(1);
        }

        while (str.EndsWith("\""))
        {
          str = str.Substring(0, str.Length - 1);
        }

        return str;
      }
      return instr;
    }

    /// <summary>
    /// Builds one line of comma-separated fields: visible name, quoted layer, quoted GIS name, a
    /// feature digit, a graphic keyword, any parameters for that graphic, then the default point
    /// code. Example: a Circle1 named "MH" on layer "L" with GIS name "G", a feature that is
    /// neither Breakline nor Area, radius 0.5 and point code "P" gives
    /// MH,"L","G",2,Circle1,0.500,P.
    /// </summary>
    public string GetScript()
    {
      var str = VisibleName;

      str += ",";

      str = str + "\"" + RemoveQuotes(LayerName) + "\"";

      str += ",";

      str = str + "\"" + RemoveQuotes(GISname) + "\"";

      str += ",";

      var featType = FeatureType;

      // Breakline writes 0, Area writes 1 and every other feature type writes 2.
      if (featType == EscodeFeature.Breakline)
      {
        str += "0,";
      }
      else if (featType == EscodeFeature.Area)
      {
        str += "1,";
      }
      else
      {
        str += "2,";
      }

      var gtype = DefaultGraphic;

      // The keyword comes from EscodeType. Symbol2 writes "Symbol1" or "Symbol1Initial", and
      // Symbol1 writes "Symbol2". Text and Symbol2 take their adjustable keyword only when both
      // AdjustAfterPlace and Constants.REAallowAdjust are true. Any type not listed writes
      // "Curve".
      switch (gtype)
      {
        default:
          str += "Curve";
          break;
        case EscodeType.Text:
          if (AdjustAfterPlace && Constants.REAallowAdjust)
          {
            str += "Text";
            break;
          }

          str += "TextFixed";
          break;
        case EscodeType.Circle1:
          str += "Circle1";
          break;
        case EscodeType.Circle2:
          str += "Circle2";
          break;
        case EscodeType.Circle3:
          str += "Circle3";
          break;
        case EscodeType.Point:
          str += "Point";
          break;
        case EscodeType.Symbol2:
          if (AdjustAfterPlace && Constants.REAallowAdjust)
          {
            str += "Symbol1Initial";
            break;
          }

          str += "Symbol1";
          break;
        case EscodeType.Symbol1:
          str += "Symbol2";
          break;
        case EscodeType.Rectangle2:
          str += "Rect2";
          break;
        case EscodeType.Rectangle3:
          str += "Rect3";
          break;
        case EscodeType.Spline1:
        case EscodeType.Spline2:
        case EscodeType.Spline3:
          str += "Arc";
          break;
        case EscodeType.Polygon1:
        case EscodeType.Polygon2:
          str += "Polygon";
          break;
        case EscodeType.Curve1:
          str += "Curve";
          break;
      }

      // Only Circle1, Rectangle2, Text, Point, Symbol1 and Symbol2 add fields; Circle2, Circle3,
      // Rectangle3 and the rest go straight on to the point code.
      switch (DefaultGraphic)
      {
        case EscodeType.Circle1:
          str += ",";
          // Uses the safe radius, so a stored -1 is written as 1.000. Invariant formatting keeps
          // the decimal point a period whatever the machine's culture.
          str += SafeCircleRadius.ToString("F3", NumberFormatInfo.InvariantInfo);
          break;
        case EscodeType.Rectangle2:
          {
            str += ",";
            str += RectangleHeight.ToString("F3", NumberFormatInfo.InvariantInfo);
            break;
          }

        case EscodeType.Text:
          // Height and angle are written as a pair, and only when the height is positive;
          // otherwise the text carries no parameters.
          if (TextHeight > 0.0)
          {
            // Height
            str += ",";
            str += TextHeight.ToString("F2", NumberFormatInfo.InvariantInfo);

            // Angle
            str += ",";
            str += TextRotation.ToString("F2", NumberFormatInfo.InvariantInfo);
          }
          break;
        case EscodeType.Point:
        case EscodeType.Symbol1:
        case EscodeType.Symbol2:
          {
            // name
            str += ",";
            str = str + "\"" + RemoveQuotes(SymbolName) + "\"";

            // Writes the raw Width, Height and RotationOrRadius, not the Safe values, so zero or
            // negative numbers appear as stored.
            if (DefaultGraphic == EscodeType.Symbol2 && SymbolDimsValid)
            {
              // w
              str += ",";
              str += SymbolWidth.ToString("F2", NumberFormatInfo.InvariantInfo);

              // h
              str += ",";
              str += SymbolHeight.ToString("F2", NumberFormatInfo.InvariantInfo);

              // rot
              str += ",";
              str += SymbolRotation.ToString("F2", NumberFormatInfo.InvariantInfo);
            }
            break;
          }
      }

      // defPtCode
      str += ",";
      // Appended without quotes or RemoveQuotes, unlike the name fields.
      str += This.DefaultPointCode;

      return str;
    }
    #endregion Methods
  }
}
