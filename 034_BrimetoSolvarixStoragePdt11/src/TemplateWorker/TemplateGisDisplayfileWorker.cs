/*
 * Parses a text file of colon-separated lines into display entries, each holding a table name, a
 * checked flag and a list of column names. The constructor only stores the path.
 * ReadAllGisDisplayModelList reads the whole file on every call and walks its lines in order,
 * building one pending entry at a time. Entries with no table name or no column are dropped.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Model.GisDisplay;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    public class TemplateGisDisplayFileWorker
    {
        private readonly string gisDisplayFile;

        public TemplateGisDisplayFileWorker(string gisDisplayfilePath)
        {
            gisDisplayFile = gisDisplayfilePath;
        }

        public List<GisDisplayModel> ReadAllGisDisplayModelList()
        {
            var allText = File.ReadAllLines(gisDisplayFile).ToList();
            GisDisplayModel gisDisplay = new GisDisplayModel();
            gisDisplay.AttributeNameList = new List<string>();
            List<GisDisplayModel> gisDisplayList = new List<GisDisplayModel>();
            foreach (var strline in allText)
            {
                // The value is the last colon-separated field, so "TT:Roads" gives table "Roads"
                // with IsChecked true.
                List<string> data = strline.Split(':').ToList();

                // A TT or TF line closes the pending entry only if it has a name and at least one
                // column; otherwise its table name is simply overwritten.
                if ((data.First().StartsWith("TT", System.StringComparison.InvariantCultureIgnoreCase) || data.First().StartsWith("TF", System.StringComparison.InvariantCultureIgnoreCase))
                    && !string.IsNullOrEmpty(gisDisplay.TableName) && gisDisplay.AttributeNameList.Any())
                {
                    gisDisplayList.Add(gisDisplay);
                    gisDisplay = new GisDisplayModel();
                    gisDisplay.AttributeNameList = new List<string>();
                }
                if (data.First().StartsWith("TT", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    gisDisplay.TableName = data.LastOrDefault();
                    gisDisplay.IsChecked = true;
                }
                if (data.First().StartsWith("TF", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    gisDisplay.TableName = data.LastOrDefault();
                    gisDisplay.IsChecked = false;
                }
                // Unlike the TT/TF tests, this match is case-sensitive.
                if (data.First().StartsWith("C"))
                {
                    var columnName = data.LastOrDefault();
                    // A line such as "C:" yields an empty name and is skipped.
                    if (string.IsNullOrEmpty(columnName))
                    {
                        continue;
                    }
                    gisDisplay.AttributeNameList.Add(columnName);
                }
            }
            // Adds the last entry, which no later table line closes.
            if (!string.IsNullOrEmpty(gisDisplay.TableName) && gisDisplay.AttributeNameList.Any())
            {
                gisDisplayList.Add(gisDisplay);
            }
            return gisDisplayList;
        }
    }
}
