/*
 * Reads and writes a survey settings section of a binary file as four length-prefixed blocks, in
 * the order doubles, ints, strings, bools, and maps them to and from a SurveyStaticPropertyModel
 * by position. The string block holds thirteen file names and settings, then "key|value" entries
 * for units, layer display configs, average projection height and area height reduction. On read,
 * IsGisFile splits these tagged entries from the plain names, and GetData, GetTocConfig and
 * SafeToDistUnitType decode them. On write, GetTocConfigString builds the same pipe-separated
 * layer format that GetTocConfig parses, so the two methods must change together.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Wms;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerSurveyStatics
    {
        /// <summary>
        /// Gets a message when a unit name can't be parsed, which is its only use in the shown
        /// code.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics diagnostics;
        /// <summary>
        /// Lower-case first fields that mark a string entry as a tagged setting rather than a file
        /// name. IsGisFile lower-cases the field before comparing, so "Raster|..." and
        /// "AvgProjectHeight|..." both match.
        /// </summary>
        private readonly List<string> gisPrefixes = new List<string>()
    {
      "ini",
      "avgprojectheight",
      "areaheightreductiontype",
      "raster",
      "vector",
      "wms",
      "cfg"
    };

        public PdnFileWorkerSurveyStatics(IDiagnostics.IDiagnostics diagnostics) => this.diagnostics = diagnostics;

        /// <summary>
        /// All four blocks are read before justSymbols is checked, so reading happens either way;
        /// with justSymbols true the returned model is left as newly constructed.
        /// </summary>
        public SurveyStaticPropertyModel ReadSurveyStatics(PdnBinaryReader readStream, bool justSymbols)
    {
      SurveyStaticPropertyModel surveyStaticPropertyModel = new SurveyStaticPropertyModel();
      List<double> collection1 = readStream.ReadDataWithStartingLengthAndTypeDouble();
      List<int> collection2 = readStream.ReadDataWithStartingLengthAndTypeInt();
      List<string> collection3 = readStream.ReadDataWithStartingLengthAndTypeString();
      List<bool> collection4 = readStream.ReadDataWithStartingLengthAndTypeBool();
      if (!justSymbols)
      {
        // Values are assigned by position; a short block leaves the later properties at their
        // defaults and extra values beyond index 4 are ignored. The int and bool loops below work
        // the same way.
        for (int index = 0; index < collection1.Count; ++index)
        {
          switch (index)
          {
            case 0:
              surveyStaticPropertyModel.Theoht = collection1[index];
              break;
            case 1:
              surveyStaticPropertyModel.Staffht = collection1[index];
              break;
            case 2:
              surveyStaticPropertyModel.Lroffset = collection1[index];
              break;
            case 3:
              surveyStaticPropertyModel.Fboffset = collection1[index];
              break;
            case 4:
              surveyStaticPropertyModel.Mapscale = collection1[index];
              break;
          }
        }
        for (int index = 0; index < collection2.Count; ++index)
        {
          switch (index)
          {
            case 0:
              surveyStaticPropertyModel.TotalStationDisplayIndex = collection2[index];
              break;
            case 1:
              surveyStaticPropertyModel.TotalStationTypeIndex = collection2[index];
              break;
            case 2:
              surveyStaticPropertyModel.TotalStationOptionIndex = collection2[index];
              break;
          }
        }
        for (int index = 0; index < collection4.Count; ++index)
        {
          switch (index)
          {
            case 0:
              surveyStaticPropertyModel.TotalStationRemoteTrigger = collection4[index];
              break;
            case 1:
              surveyStaticPropertyModel.TotalStationLock = collection4[index];
              break;
            case 2:
              surveyStaticPropertyModel.TotalStationHoldOffsets = collection4[index];
              break;
            case 3:
              surveyStaticPropertyModel.TotalStationKeepOnTop = collection4[index];
              break;
            case 4:
              surveyStaticPropertyModel.TotalStationIgnoreHor = collection4[index];
              break;
            case 5:
              surveyStaticPropertyModel.TotalStationIgnoreVert = collection4[index];
              break;
            case 6:
              surveyStaticPropertyModel.TotalStationExpand = collection4[index];
              break;
          }
        }
        // With fewer than six strings, none of the string properties are set.
        if (collection3.Count < 6)
          return surveyStaticPropertyModel;
        surveyStaticPropertyModel.FileNameLayer = collection3[0];
        surveyStaticPropertyModel.FileNameSymbol = collection3[1];
        surveyStaticPropertyModel.FileNameSchema = collection3[2];
        surveyStaticPropertyModel.FileNameCodes = collection3[3];
        surveyStaticPropertyModel.FileNameSofCodes = collection3[4];
        surveyStaticPropertyModel.FileNameTemplate = collection3[5];
        if (collection3.Count < 7)
          return surveyStaticPropertyModel;
        // A list of exactly seven strings carries the language at position 6, whereas a list of
        // ten or more carries point and line style names there and the language at 8.
        if (collection3.Count == 7)
        {
          surveyStaticPropertyModel.LocalLanguage = collection3[6];
          return surveyStaticPropertyModel;
        }
        if (collection3.Count < 10)
          return surveyStaticPropertyModel;
        surveyStaticPropertyModel.FileNamePointStyles = collection3[6];
        surveyStaticPropertyModel.FileNameLineStyles = collection3[7];
        surveyStaticPropertyModel.LocalLanguage = collection3[8];
        // index1 marks where the tail of mixed names and tagged entries starts: 10 when position 9
        // is a plain name, which is taken as the GIS display file, else 9, so a tagged entry at 9
        // is kept for the loop below.
        int index1 = 9;
        if (!this.IsGisFile(collection3[9]))
        {
          surveyStaticPropertyModel.FileNameGisDisplay = collection3[9];
          index1 = 10;
        }
        if (collection3.Count < 12)
          return surveyStaticPropertyModel;
        // Set from position 11 first, then replaced below by the second plain entry of the tail
        // when there is one; in the layout WriteSurveyStatics emits both are the same string.
        surveyStaticPropertyModel.FilenameLsgpl = collection3[11];
        List<string> list = ((IEnumerable<string>)collection3.GetRange(index1, collection3.Count - index1)).ToList<string>();
        // Plain entries keep their order, so for a written list the tail gives ValidTests, Lsgpl,
        // GisSearch. Empty strings written for null layer configs fail IsGisFile and also land
        // here, after those three.
        List<string> source = list.Where<string>(new System.Func<string, bool>(this.IsNotGisFile)).ToList<string>();
        if (source.Count > 0)
          surveyStaticPropertyModel.FileNameValidTests = source[0];
        if (source.Count > 1)
          surveyStaticPropertyModel.FilenameLsgpl = source[1];
        if (source.Count > 2)
          surveyStaticPropertyModel.FilenameGisSearch = source[2];
        foreach (string str in list.Where<string>(new System.Func<string, bool>(this.IsGisFile)).ToList<string>())
        {
          if (str.StartsWith("ini|HorizontalUnits", System.StringComparison.InvariantCultureIgnoreCase))
          {
            string[] strArray = str.Split('=');
            // The unit name is whatever follows the last '='; for "ini|HorizontalUnits=METRES"
            // that is "METRES".
            surveyStaticPropertyModel.HorizontalUnits = this.SafeToDistUnitType(strArray[strArray.Length - 1]);
          }
          else if (str.StartsWith("ini|VerticalUnits", System.StringComparison.InvariantCultureIgnoreCase))
          {
            string[] strArray = str.Split('=');
            surveyStaticPropertyModel.VerticalUnits = this.SafeToDistUnitType(strArray[strArray.Length - 1]);
          }
          else if (str.StartsWith("avg", System.StringComparison.InvariantCultureIgnoreCase))
          {
            string data = this.GetData(str);
            double result;
            // Commas are turned into dots before parsing, so "12,5" and "12.5" both give 12.5; if
            // parsing fails the property keeps its value.
            if (double.TryParse(data.Replace(",", "."), NumberStyles.Any, (IFormatProvider) new CultureInfo("en-GB"), out result))
              surveyStaticPropertyModel.AvgProjectionHeight = result;
          }
          else if (str.StartsWith("are", System.StringComparison.InvariantCultureIgnoreCase))
          {
            string data = this.GetData(str);
            // Any value other than "1" or "2", including a missing one, gives None.
            if (data == "1")
              surveyStaticPropertyModel.AreaHeightReductionType = AreaHeightReductionType.ReductionToMsl;
            else if (data == "2")
              surveyStaticPropertyModel.AreaHeightReductionType = AreaHeightReductionType.ProjectToAverageHeight;
            else
              surveyStaticPropertyModel.AreaHeightReductionType = AreaHeightReductionType.None;
          }
          else if (str.StartsWith("Raster", System.StringComparison.InvariantCultureIgnoreCase) || str.StartsWith("vec", System.StringComparison.InvariantCultureIgnoreCase) || str.StartsWith("wms", System.StringComparison.InvariantCultureIgnoreCase))
          {
            // GetTocConfig returns null when the type field doesn't parse as a TocType, and such
            // entries are skipped.
            TocConfig tocConfig = this.GetTocConfig(str);
            if (tocConfig != null)
            {
              if (str.StartsWith("Raster", System.StringComparison.InvariantCultureIgnoreCase))
                surveyStaticPropertyModel.RasterConfig = tocConfig;
              if (str.StartsWith("Vector", System.StringComparison.InvariantCultureIgnoreCase))
                surveyStaticPropertyModel.VectorConfig = tocConfig;
              if (str.StartsWith("WMS", System.StringComparison.InvariantCultureIgnoreCase))
                surveyStaticPropertyModel.WmsConfig = tocConfig;
            }
          }
        }
      }
      return surveyStaticPropertyModel;
    }

        private DistUnitType SafeToDistUnitType(string text)
    {
      DistUnitType result;
      // Enum.TryParse also accepts numeric strings, so "0" parses as well as a member name.
      if (System.Enum.TryParse<DistUnitType>(text, out result))
        return result;
      this.diagnostics.CommonDiagnostics("Cannot parse from " + text + " to enum of DistUnitType");
      return DistUnitType.METRES;
    }

        /// <summary>
        /// Parses "Type|Name|Visible|Colour|Opacity", where every field after Name is optional. For
        /// example "Raster|Ortho|True|0x80FF0000|1.7" gives type Raster, name "Ortho", Visible
        /// true, a transparent colour parsed from hex, and opacity clamped to 1.0.
        /// </summary>
        private TocConfig GetTocConfig(string text)
    {
      List<string> list = ((IEnumerable<string>) text.Split('|')).ToList<string>();
      if (list.Count < 2)
        return null;
      TocType tocType;
      // The type field must match a TocType member as Enum.TryParse compares it by default, which
      // is case-sensitive.
      if (!System.Enum.TryParse<TocType>(list[0], out tocType))
        return null;
      TocConfig tocConfig = new TocConfig()
      {
        TOCType = tocType,
        TOCItemName = list[1].Trim()
      };
      if (list.Count < 3)
        return tocConfig;
      bool result;
      // An unparseable visibility reads as true, but it is only stored once a fourth field exists;
      // with exactly three fields Visible keeps the value TocConfig starts with.
      if (!bool.TryParse(list[2], out result))
        result = true;
      if (list.Count < 4)
        return tocConfig;
      tocConfig.Visible = result;
      // An empty colour field turns transparency off. A non-hex colour does the same below, and
      // the colour is then stored as 0.
      if (string.IsNullOrEmpty(list[3].Trim()))
        tocConfig.UseTransparentColor = false;
      else
        tocConfig.UseTransparentColor = true;
      if (list[3].StartsWith("0x", System.StringComparison.InvariantCultureIgnoreCase))
        list[3] = list[3].Substring(2);
      uint result1;
      if (!uint.TryParse(list[3], NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture, out result1))
      {
        result1 = 0U;
        tocConfig.UseTransparentColor = false;
      }
      tocConfig.TransparentColor = result1;
      if (list.Count < 5)
        return tocConfig;
      double result2;
      // A missing or unparseable opacity becomes 1.0, and any value is clamped into the range 0 to
      // 1.
      if (!double.TryParse(list[4], NumberStyles.Any, (IFormatProvider) CultureInfo.InvariantCulture, out result2))
        result2 = 1.0;
      if (result2 < 0.0)
        result2 = 0.0;
      else if (result2 > 1.0)
        result2 = 1.0;
      tocConfig.Opacity = result2;
      return tocConfig;
    }

        /// <summary>
        /// Builds the format GetTocConfig reads; a null config or an unknown type yields an empty
        /// string. Without transparency the colour field is left empty, for example
        /// "WMS|layer|True||1.00".
        /// </summary>
        private string GetTocConfigString(TocConfig config)
    {
      string str = string.Empty;
      if (config != null)
      {
        switch (config.TOCType)
        {
          case TocType.Raster:
            str += "Raster|";
            break;
          case TocType.Vector:
            str += "Vector|";
            break;
          case TocType.WMS:
            str += "WMS|";
            break;
          default:
            return string.Empty;
        }
        str = str + config.TOCItemName + "|";
        str = str + config.Visible.ToString() + "|";
        // X8 always writes eight hex digits after "0x", which GetTocConfig strips before parsing.
        str += config.UseTransparentColor ? "0x" + config.TransparentColor.ToString("X8", (IFormatProvider) CultureInfo.InvariantCulture) + "|" : "|";
        str += config.Opacity.ToString("F2", CultureInfo.InvariantCulture);
      }
      return str;
    }

        public void WriteSurveyStatics(
      PdnBinaryWriter writeStream,
      SurveyStaticPropertyModel surveyStaticProperty,
      WmsModel wmsModel)
    {
      // A null model is replaced by a fresh one so the section is still written with default
      // values.
      if (surveyStaticProperty == null)
        surveyStaticProperty = new SurveyStaticPropertyModel();
      writeStream.Write(new List<double>()
      {
        surveyStaticProperty.Theoht,
        surveyStaticProperty.Staffht,
        surveyStaticProperty.Lroffset,
        surveyStaticProperty.Fboffset,
        surveyStaticProperty.Mapscale
      }, true, true);
      writeStream.Write(new List<int>()
      {
        surveyStaticProperty.TotalStationDisplayIndex,
        surveyStaticProperty.TotalStationTypeIndex,
        surveyStaticProperty.TotalStationOptionIndex
      }, true);
      // These thirteen names fill positions 0 to 12 in the layout ReadSurveyStatics expects, with
      // the GIS display name at 9 so that it is read as a plain name.
      List<string> collection = new List<string>()
      {
        surveyStaticProperty.FileNameLayer,
        surveyStaticProperty.FileNameSymbol,
        surveyStaticProperty.FileNameSchema,
        surveyStaticProperty.FileNameCodes,
        surveyStaticProperty.FileNameSofCodes,
        surveyStaticProperty.FileNameTemplate,
        surveyStaticProperty.FileNamePointStyles,
        surveyStaticProperty.FileNameLineStyles,
        surveyStaticProperty.LocalLanguage,
        surveyStaticProperty.FileNameGisDisplay,
        surveyStaticProperty.FileNameValidTests,
        surveyStaticProperty.FilenameLsgpl,
        surveyStaticProperty.FilenameGisSearch
      };
      // A WMS source replaces the model's WmsConfig with one carrying only the type and name. The
      // assignment is made on the passed model, so the caller sees the change.
      if (wmsModel != null && !string.IsNullOrEmpty(wmsModel.Source))
        surveyStaticProperty.WmsConfig = new TocConfig()
        {
          TOCType = TocType.WMS,
          TOCItemName = wmsModel.Source
        };
      // Units are written by enum name, which SafeToDistUnitType parses back after the '='.
      collection.Add("ini|HorizontalUnits=" + surveyStaticProperty.HorizontalUnits.ToString());
      collection.Add("ini|VerticalUnits=" + surveyStaticProperty.VerticalUnits.ToString());
      collection.Add(this.GetTocConfigString(surveyStaticProperty.RasterConfig));
      collection.Add(this.GetTocConfigString(surveyStaticProperty.VectorConfig));
      collection.Add(this.GetTocConfigString(surveyStaticProperty.WmsConfig));
      // F3 with the invariant culture gives three decimals and a dot, for example 12.5 becomes
      // "12.500".
      collection.Add("AvgProjectHeight|" + surveyStaticProperty.AvgProjectionHeight.ToString("F3", (IFormatProvider) CultureInfo.InvariantCulture));
      // Written as the enum's integer value; ReadSurveyStatics maps "1" and "2" back and treats
      // everything else as None.
      collection.Add("AreaHeightReductionType|" + ((int) surveyStaticProperty.AreaHeightReductionType).ToString());
      writeStream.Write(collection, true);
      // Bools go last, matching the order in which ReadSurveyStatics reads the blocks.
      writeStream.Write(new List<bool>()
      {
        surveyStaticProperty.TotalStationRemoteTrigger,
        surveyStaticProperty.TotalStationLock,
        surveyStaticProperty.TotalStationHoldOffsets,
        surveyStaticProperty.TotalStationKeepOnTop,
        surveyStaticProperty.TotalStationIgnoreHor,
        surveyStaticProperty.TotalStationIgnoreVert,
        surveyStaticProperty.TotalStationExpand
      }, true);
    }

        /// <summary>
        /// True only when the value has at least one '|' and its first field, lower-cased, equals
        /// one of gisPrefixes exactly. For example "vector|x" matches, but "vec|x" and "Layers.lyr"
        /// do not.
        /// </summary>
        private bool IsGisFile(string value)
    {
      if (string.IsNullOrEmpty(value))
        return false;
      string[] source = value.Split('|');
      if (source.Length < 2)
        return false;
      return this.gisPrefixes.Select<string, string>((System.Func<string, string>) (item => item)).Any<string>((System.Func<string, bool>) (prefix => string.Equals(source[0].ToLower(), prefix)));
    }

        /// <summary>
        /// Returns the text between the first and second '|', or null when there is no '|'. For
        /// example "AreaHeightReductionType|2" gives "2".
        /// </summary>
        private string GetData(string value)
    {
      if (string.IsNullOrEmpty(value))
        return (string) null;
      string[] strArray = value.Split('|');
      if (strArray.Length < 2)
        return (string) null;
      return strArray[1];
    }

        private bool IsNotGisFile(string value) => !this.IsGisFile(value);
    }
}
