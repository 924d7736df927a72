/*
 * Parses a line-based template file into a list of search definition models. ReadAll splits the
 * file's lines into blocks at each line that begins with "s1=" and hands each block to
 * ConvertToSearchModel. That method reads a three-character key from each line and fills one model
 * plus its query specification. An empty file yields an empty list.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.GisSearch;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    public class TemplateSearchFileWorker
    {
        /// <summary>
        /// Reads the search definitions of a template file. Each definition starts at its "s1="
        /// line and runs to the next one.
        /// </summary>
        public List<GisSearchDefinitionModel> ReadAll(string fileName)
        {
            var definitions = new List<GisSearchDefinitionModel>();
            var block = new List<string>();
            // The whole file is read into memory at once, and every line, including blank ones,
            // joins the current block.
            foreach (string line in System.IO.File.ReadAllLines(fileName))
            {
                // The prefix test ignores case, so "S1=" also opens a definition. Any lines before
                // the first such line form a block of their own, which is flushed here as a
                // definition whose name is never set.
                if (line.StartsWith("s1=", StringComparison.OrdinalIgnoreCase) && block.Count > 0)
                {
                    definitions.Add(ConvertToSearchModel(block));
                    block = new List<string>();
                }
                block.Add(line);
            }
            // Flushes the last block, which has no following "s1=" line to trigger it.
            if (block.Count > 0)
            {
                definitions.Add(ConvertToSearchModel(block));
            }
            return definitions;
        }

        /// <summary>
        /// Each call builds a fresh model with a new specification and attribute list. When a key
        /// repeats within a block, the later line wins, except "at=" lines, which accumulate.
        /// </summary>
        GisSearchDefinitionModel ConvertToSearchModel(List<string> strList)
        {
            GisSearchDefinitionModel TargeModel = new GisSearchDefinitionModel();
            TargeModel.GisSerachQuerySpecificationModel = new GisSerachQuerySpecificationModel();
            TargeModel.AttributeList = new List<string>();
            foreach(string ss in strList)
            {
                string str = ss;
                // Lines of three characters or fewer are skipped, so a bare "s1=" still opens a
                // block in ReadAll but leaves the name unset.
                if (str.Length > 3)
                {
                    string SourceStr = str.Substring(0, 3);
                    // The key is lowercased to match the case-insensitive split in ReadAll.
                    string result = SourceStr.ToLower();
                    // The value is everything after the key and is not trimmed, so surrounding
                    // spaces are kept.
                    string value = str.Substring(3);
                    switch (result)
                    {
                        case "s1=":
                            TargeModel.DefinitionName = value;
                            break;
                        case "s2=":
                            TargeModel.GisSerachQuerySpecificationModel.TableName = value;
                            break;
                        case "s3=":
                            TargeModel.GisSerachQuerySpecificationModel.AttributeName = value;
                            break;
                        case "s4=":
                            // The length check above guarantees at least one character here. Only
                            // the first digit counts: "s4=3" gives GreatThan, while "s4=9" or
                            // "s4=x" falls through to Equals.
                            string value2 = value.Substring(0, 1);
                            if (value2 == "1")
                            {
                                TargeModel.GisSerachQuerySpecificationModel.GisSearchQueryMode = GisSearchQueryMode.Equals;
                            }
                            else
                            {
                                if (value2 == "2")
                                {
                                    TargeModel.GisSerachQuerySpecificationModel.GisSearchQueryMode = GisSearchQueryMode.NotEqual;
                                }
                                else
                                {
                                    if (value2 == "3")
                                    {
                                        TargeModel.GisSerachQuerySpecificationModel.GisSearchQueryMode = GisSearchQueryMode.GreatThan;
                                    }
                                    else
                                    {
                                        if (value2 == "4")
                                        {
                                            TargeModel.GisSerachQuerySpecificationModel.GisSearchQueryMode = GisSearchQueryMode.LessThan;
                                        }
                                        else
                                        {
                                            if (value2 == "5")
                                            {
                                                TargeModel.GisSerachQuerySpecificationModel.GisSearchQueryMode = GisSearchQueryMode.SQLmode;
                                            }
                                            else
                                            {
                                                TargeModel.GisSerachQuerySpecificationModel.GisSearchQueryMode = GisSearchQueryMode.Equals;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "s5=":
                            // This is true when the value starts with "t" in any case, for example
                            // "True" or "t". Any other value gives false.
                            TargeModel.GisSerachQuerySpecificationModel.SearchViewOnly = (value.ToLower().StartsWith("t"));
                            break;
                        case "s6=":
                            TargeModel.GisSerachQuerySpecificationModel.QueryString = value;
                            break;
                        case "s7=":
                            TargeModel.DtFormat = value;
                            break;
                        case "at=":
                            TargeModel.AttributeList.Add(value);
                            break;
                        default:
                            break;
                    }
                }
            }
            // With no "at=" lines, the list falls back to the single attribute from "s3=". That
            // value is whatever the property holds if no "s3=" line was present.
            if (TargeModel.AttributeList.Count < 1)
            {
                TargeModel.AttributeList.Add(TargeModel.GisSerachQuerySpecificationModel.AttributeName);
            }
            return TargeModel;
        }
    }
}
