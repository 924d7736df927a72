/*
 * Parses a comma-separated rules text file into a RulesModel. ReadRuleModelList walks the lines
 * once: it skips comment lines, sets option lines aside, routes the three xyz limit lines to their
 * own properties, and passes every other line to ReadRuleDataModel, which picks a reader by the
 * line's first field. Each reader starts from ReadRuleModel, which fills the code, owner and error
 * name from the first three fields, then adds the fields that follow in its own layout. Lines that
 * are too short or carry an unrecognised code become null and are left out. Option lines are
 * turned into a RuleOptionModel only after all lines are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Rules;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{

    /// <summary>
    /// Holds no fields, so one instance can read any number of files, and each call builds a fresh
    /// RulesModel.
    /// </summary>
    public class TemplateRulesFileWorker
    {
        /// <summary>
        /// Reads the whole file at rulesFilePath into memory and returns a new model. An empty file
        /// yields an empty rule list, leaves the limit properties as RulesModel constructs them,
        /// and gives an option model with its defaults. Exceptions from File.ReadAllLines, such as
        /// a missing file, are not caught here and reach the caller.
        /// </summary>
        public RulesModel ReadRuleModelList(string rulesFilePath)
        {
            RulesModel rulesModel = new RulesModel();

            // Created up front so callers get an empty list rather than no list when the file has
            // no rule lines.
            rulesModel.RuleDataModelList = new List<RuleDataModel>();

            var lines = File.ReadAllLines(rulesFilePath).ToList();

            List<string> ruleOptionStringList =
              new List<string>();

            foreach (var eachLine in lines)
            {
              string line = eachLine;

              // Only lines whose very first characters are // count as comments. A line with
              // spaces before // falls through and, having no known code, is dropped by
              // ReadRuleDataModel.
              if (line.StartsWith("//"))
              {
                continue;
              }

              // Option lines are only collected here and parsed after the loop, so they may appear
              // anywhere in the file. When the same option occurs twice the later line wins,
              // because ReadRuleOption applies them in file order.
              if (line.StartsWith("option_",StringComparison.InvariantCultureIgnoreCase))
              {
                ruleOptionStringList.Add(
                  line);
                continue;

              }

              // The limit prefixes are tested case-insensitively and before the general path, so a
              // matching line never lands in RuleDataModelList. A later matching line replaces an
              // earlier one. A line that passes this prefix test but that ReadRuleDataModel cannot
              // read, such as one written in lower case or one with fewer than four fields, sets
              // the property to null.
              if (line.StartsWith("xyz_x", StringComparison.InvariantCultureIgnoreCase))
              {
                rulesModel.RuleValidationLimitModelX =
                    ReadRuleDataModel(
                      line);
                continue;

              }

              // Same handling as the X limit, for lines beginning xyz_y.
              if (line.StartsWith("xyz_y", StringComparison.InvariantCultureIgnoreCase))
              {
                rulesModel.RuleValidationLimitModelY =
                    ReadRuleDataModel(
                      line);
                continue;

              }

              // Same handling as the X limit, for lines beginning xyz_z.
              if (line.StartsWith("xyz_z", StringComparison.InvariantCultureIgnoreCase))
              {
                rulesModel.RuleValidationLimitModelZ =
                    ReadRuleDataModel(
                      line);
                continue;

              }

              // Every other line, blank ones included, goes through the code dispatch. A null
              // result means the line was too short, had an unknown code or had a rejected compare
              // mode, and the line is skipped without notice.
              var ruleDataModel = ReadRuleDataModel(line);

              if (ruleDataModel != null)
              {
                rulesModel.RuleDataModelList.Add(ruleDataModel);
              }
            }

            // Built last so that every option line in the file has been collected; with no option
            // lines the model keeps its constructor defaults.
            rulesModel.RuleOptionModel = ReadRuleOption(ruleOptionStringList);
            return rulesModel;
        }

        /// <summary>
        /// Turns the collected option lines, each of the form name,flag, into one RuleOptionModel.
        /// </summary>
        private RuleOptionModel ReadRuleOption(List<string> optionList)
        {
          RuleOptionModel ruleOptionModel = new RuleOptionModel();

          foreach (var eachLine in optionList)
          {
            List<string> splitList = eachLine.Split(',').ToList();

            // A line with no comma has no flag to read and is skipped, leaving that option at its
            // default.
            if (splitList.Count < 2)
            {
              continue;
            }

            // Only the exact text t, in either case, means true. Because the field is not trimmed,
            // t with spaces around it, true or 1 all give false. For example, option_cl,T sets the
            // flag to true and option_cl,yes sets it to false.
            bool optionValue =
              string.Equals(splitList[1],
                "t",
                StringComparison.InvariantCultureIgnoreCase);

            // Names are lowered before matching, so Option_CL and option_cl set the same flag;
            // names not listed here are ignored.
            switch (splitList[0].ToLower())
            {
              case ("option_onc"):
                {
                  ruleOptionModel.OnlyNewChanged = optionValue;
                  break;
                }

              case ("option_cl"):
                {
                  ruleOptionModel.CheckLimits = optionValue;
                  break;
                }

              case ("option_f"):
                {
                  ruleOptionModel.Faster = optionValue;
                  break;
                }

              case ("option_s"):
                {
                  ruleOptionModel.Stoppable = optionValue;
                  break;
                }
            }
          }
          return ruleOptionModel;
        }

        /// <summary>
        /// Picks a reader by the line's first field and returns its model, or null when the line
        /// cannot be read. Fields come from a plain split on commas with no trimming or quoting, so
        /// a value cannot contain a comma and surrounding spaces stay part of the field.
        /// </summary>
        private RuleDataModel ReadRuleDataModel(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return null;
            }

            List<string> splitList = line.Split(',').ToList();

            // Every reader needs at least the code, owner and error name, which ReadRuleModel
            // indexes directly; this check keeps those reads in range.
            if (splitList.Count < 3)
            {
                return null;
            }

            // The match is exact and case-sensitive, unlike the prefix tests in ReadRuleModelList.
            // A code not listed falls through to the null return at the end.
            switch (splitList[0])
            {
                case "OGC_ST":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "OGC_VT":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GEO_PT":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GEO_LN":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GEO_PG":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GEO_KB":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GEO_SK":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GEO_OL":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GEO_DL":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GIS_MA":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GIS_FI":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GIS_NN":
                    {
                        return ReadRuleDataAttributeModel(splitList);
                    }

                case "GIS_NA":
                    {
                        return ReadRuleDataAttributeModel(splitList);
                    }

                case "SOE_OL":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SOE_OS":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SOE_01":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SOE_02":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SOE_03":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SOE_04":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SOE_05":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SOE_06":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SOE_07":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SOE_08":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SOE_09":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SOE_10":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SOE_11":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SOE_12":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SOE_13":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SOE_14":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SOE_15":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "GIS_UE":
                    {
                        return ReadRuleCompareAndAttributeModel(splitList);
                    }

                case "GIS_GU":
                    {
                        return ReadRuleDataAttributeModel(splitList);
                    }

                case "SPL_01":
                    {
                        return ReadRuleCompareModel(splitList);
                    }

                case "SPL_02":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SPL_03":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SPL_04":
                    {
                        return ReadRuleGisTypeListDataModel(splitList);
                    }

                case "SPL_05":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SPL_06":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SPL_07":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SPL_08":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SPL_09":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SPL_10":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SPL_11":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SPL_12":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SPL_13":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SPL_14":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SPL_15":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SPL_16":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SPL_17":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "SPL_18":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SPL_19":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "SPL_20":
                    {
                        return ReadRuleMultiGisDataModel(splitList);
                    }

                case "XYZ_X":
                    {
                        return ReadRuleCompareModel(splitList);
                    }

                case "XYZ_JF":
                    {
                        return ReadRuleModel<RuleDataModel>(splitList);
                    }

                case "XYZ_Y":
                    {
                        return ReadRuleCompareModel(splitList);
                    }

                case "XYZ_Z":
                    {
                        return ReadRuleCompareModel(splitList);
                    }

                case "GIS_CV":
                    {
                        return ReadRuleAttributeAndBadTextDataModel(splitList);
                    }

                case "GIS_NC":
                    {
                        return ReadRuleAttributeAndBadTextDataModel(splitList);
                    }

                case "GIS_NL":
                    {
                        return ReadRuleCompareAndAttributeModel(splitList);
                    }

                case "GIS_NW":
                    {
                        return ReadRuleDataAttributeModel(splitList);
                    }

                case "GIS_SS":
                    {
                        return ReadRuleDataAttributeModel(splitList);
                    }

                case "GIS_ZO":
                    {
                        return ReadRuleCompareModel(splitList);
                    }

                case "GEO_DV":
                    {
                        return ReadRuleCompareModel(splitList);
                    }

                case "GEO_LL":
                    {
                        return ReadRuleCompareModel(splitList);
                    }

                case "GEO_PA":
                    {
                        return ReadRuleCompareModel(splitList);
                    }
            }

            return null;
        }

        /// <summary>
        /// Reads a line laid out as code, owner, error name, then a fourth field that is not read,
        /// then three counted lists of integers around a name. In order: a source count and its
        /// codes, a comp type count and its codes, the GisName, then a compare count and its codes.
        /// For example, SPL_04,o,e,x,2,10,20,1,5,name,1,3 gives source codes 10 and 20, comp type
        /// code 5, GisName name and compare code 3.
        /// </summary>
        private RuleGisTypeListDataModel ReadRuleGisTypeListDataModel(List<string> splitList)
        {
            RuleGisTypeListDataModel ruleModel = ReadRuleModel<RuleGisTypeListDataModel>(splitList);

            // Drops the three header fields and the fourth field, so the source count now sits at
            // index zero. The line must reach at least its last count field, or one of the indexed
            // reads below throws ArgumentOutOfRangeException.
            splitList = splitList.Skip(4).ToList();

            int count;

            // A count that is not a number is taken as zero, so the list stays empty and no items
            // are consumed.
            if (int.TryParse(splitList[0], out count) == false)
            {
              count = 0;
            }

            splitList = splitList.Skip(1).ToList();

            ruleModel.SourceCodeTypeList = new List<int>();

            // Each pass reads splitList[index] directly, so at least count items must follow the
            // count, or the read throws ArgumentOutOfRangeException.
            for (int index = 0; (index < count); index++)
            {
                int number;

                // A non-numeric item is left out of the list but still uses up one of the declared
                // slots, because the Skip below advances by count, not by how many codes were
                // added. With count 2 and items 10,x, only 10 is kept, and the field after x is
                // still read as the comp type count.
                if (int.TryParse(splitList[index], out number) == false)
                {
                    continue;
                }

                ruleModel.SourceCodeTypeList.Add(number);
            }

            // After this skip the comp type count sits at index zero.
            splitList = splitList.Skip(count).ToList();

            int countOfCompType;

            if (int.TryParse(splitList[0], out countOfCompType) == false)
            {
              countOfCompType = 0;
            }

            splitList = splitList.Skip(1).ToList();
        
            ruleModel.CompTypeCodeList = new List<int>();

            for (int index = 0; (index < countOfCompType); index++)
            {
              int number;

              if (int.TryParse(splitList[index], out number) == false)
              {
                continue;
              }

              ruleModel.CompTypeCodeList.Add(number);
            }

            splitList = splitList.Skip(countOfCompType).ToList();

            // The name is taken as written, with no trimming, and may be empty.
            ruleModel.GisName = splitList[0];

            splitList = splitList.Skip(1).ToList();

            int compareCount;

            // The compare list follows the same rule as the two lists above: an unreadable count
            // means no codes.
            if (int.TryParse(splitList[0], out compareCount) == false)
            {
              compareCount = 0;
            }

            splitList = splitList.Skip(1).ToList();

            ruleModel.CompareTypeCodeList = new List<int>();

            for (int index = 0; (index < compareCount); index++)
            {
              int number;

              if (int.TryParse(splitList[index], out number) == false)
              {
                continue;
              }

              ruleModel.CompareTypeCodeList.Add(number);
            }

            return ruleModel;
        }

        /// <summary>
        /// Reads a line as code, owner, error name, one attribute and one bad text, putting each
        /// into a one-item list. For example, GIS_CV,o,e,name,xx gives attribute list [name] and
        /// bad string list [xx]. Fields after the fifth are ignored.
        /// </summary>
        private RuleAttributeAndBadTextDataModel ReadRuleAttributeAndBadTextDataModel(List<string> splitList)
        {
            RuleAttributeAndBadTextDataModel ruleModel =
                ReadRuleModel<RuleAttributeAndBadTextDataModel>(
                    splitList);

            // A missing attribute or bad text field leaves that list as the model created it.
            if (splitList.Count > 3)
            {
                ruleModel.AttributeList = new List<string>()
                                         {
                                             splitList[3]
                                         };
            }

            if (splitList.Count > 4)
            {
                ruleModel.BadStringList = new List<string>()
                                         {
                                             splitList[4]
                                         };
            }

            return ruleModel;
        }

        /// <summary>
        /// Takes every field after the error name, in order and including empty ones, as the list
        /// of GIS names, so a line with exactly three fields gives an empty list. For example,
        /// SOE_01,o,e,a,,b gives a, an empty string and b.
        /// </summary>
        private RuleMultiGisDataModel ReadRuleMultiGisDataModel(List<string> splitList)
        {
            RuleMultiGisDataModel ruleModel = ReadRuleModel<RuleMultiGisDataModel>(splitList);
            ruleModel.GisName = splitList.Skip(3).ToList();

            return ruleModel;
        }

        /// <summary>
        /// Works like the multi-GIS reader but drops empty fields, so a trailing or doubled comma
        /// adds no blank attribute name. For example, GIS_NN,o,e,a,,b gives a and b.
        /// </summary>
        private RuleAttributeDataModel ReadRuleDataAttributeModel(List<string> splitList)
        {
            RuleAttributeDataModel ruleModel = ReadRuleModel<RuleAttributeDataModel>(splitList);
            ruleModel.AttributeNameList = splitList.Skip(3).Where(x => (string.IsNullOrEmpty(x) == false)).ToList();
            return ruleModel;
        }

        /// <summary>
        /// Reads code, owner, error name, attribute and compare mode, then one value or, for
        /// IsInRange, two values. The whole line is rejected with null when it has fewer than five
        /// fields or the mode is not recognised.
        /// </summary>
        private RuleCompareAndAttributeDataModel ReadRuleCompareAndAttributeModel(List<string> splitList)
        {
            // The header is read before the length check; this works because ReadRuleDataModel has
            // already ensured three fields, and a rejected line simply discards this model.
            RuleCompareAndAttributeDataModel ruleModel = ReadRuleModel<RuleCompareAndAttributeDataModel>(splitList);

            if (splitList.Count < 5)
            {
              return null;
            }

            ruleModel.Attribute = splitList[3];
            ruleModel.CompareMode = ConvertToCompareMode(splitList[4]);

            if (ruleModel.CompareMode == CompareMode.Unknown)
            {
              return null;
            }

            // A missing value field comes back null from ElementAtOrDefault and becomes 0. So
            // GIS_UE,o,e,height,IsInRange is not rejected; it yields 0 for both Value1 and Value2.
            ruleModel.Value1 = ConvertToDouble(splitList.ElementAtOrDefault(5));

            // Value2 is read only for IsInRange; for any other mode it keeps the value the model
            // was created with.
            if (ruleModel.CompareMode == CompareMode.IsInRange)
            {
                ruleModel.Value2 = ConvertToDouble(splitList.ElementAtOrDefault(6));
            }

            return ruleModel;
        }

        /// <summary>
        /// Uses the same layout as ReadRuleCompareAndAttributeModel but without the attribute
        /// field: code, owner, error name, mode at index 3, then the values. For
        /// XYZ_X,o,e,IsInRange,1,5, if the string extension parses the numbers, Value1 is 1 and
        /// Value2 is 5.
        /// </summary>
        private RuleCompareDataModel ReadRuleCompareModel(List<string> splitList)
        {
            RuleCompareDataModel ruleModel = ReadRuleModel<RuleCompareDataModel>(splitList);

            // Four fields are the minimum because the mode is required; the values may be absent
            // and then read as 0.
            if (splitList.Count < 4)
            {
                return null;
            }
               
          
            ruleModel.CompareMode = ConvertToCompareMode(splitList[3]);

            if (ruleModel.CompareMode == CompareMode.Unknown)
            {
              return null;
            }

            ruleModel.Value1 = ConvertToDouble(splitList.ElementAtOrDefault(4));

            if (ruleModel.CompareMode == CompareMode.IsInRange)
            {
                ruleModel.Value2 = ConvertToDouble(splitList.ElementAtOrDefault(5));
            }

            return ruleModel;
        }

        /// <summary>
        /// The compare mode is written by name or number; anything else is Unknown.
        /// </summary>
        private CompareMode ConvertToCompareMode(string valueString)
        {
            // Enum.TryParse also accepts any number and returns it as a CompareMode even when no
            // member has that value, so IsDefined is what turns an input such as 99 into Unknown.
            // Trim and the ignoreCase flag let text such as " isinrange " match IsInRange. Writing
            // Unknown itself also returns Unknown, which the callers reject.
            if (!string.IsNullOrEmpty(valueString)
                && Enum.TryParse(valueString.Trim(), true, out CompareMode compareMode)
                && Enum.IsDefined(typeof(CompareMode), compareMode))
            {
                return compareMode;
            }

            return CompareMode.Unknown;
        }

        /// <summary>
        /// Fills the three header fields shared by every rule type. The new() constraint lets each
        /// reader create its own model type with these fields set before it adds its own. Callers
        /// must pass at least three fields, which ReadRuleDataModel checks.
        /// </summary>
        private T ReadRuleModel<T>(List<string> splitList) where T : RuleDataModel, new()
        {
            T ruleModel = new T
            {
                TestCode = splitList[0],
                OwnerGisName = splitList[1],
                ErrorName = splitList[2]
            };

            return ruleModel;
        }

        /// <summary>
        /// Returns 0 for a missing, empty or unparsable value, so a written 0 cannot be told apart
        /// from an absent or bad one. The parsing itself is done by the ConvertToDouble string
        /// extension.
        /// </summary>
        private double ConvertToDouble(string valueString)
        {
            if (string.IsNullOrEmpty(valueString))
            {
                return 0;
            }

            if (valueString.ConvertToDouble(out double result))
            {
                return result;
            }

            return 0;
        }
    }
}
