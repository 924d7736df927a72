/*
 * Builds project file paths by joining a folder and a base name and then appending an extension
 * constant, and assembles the list of extensions that a project package holds.
 */
using System.Collections.Generic;
using System.IO;
using Brimeto.Solvarix.Storage.Pdt11.Types;

namespace Brimeto.Solvarix.Storage.Pdt11
{
    public static class SolvarixConversion
    {
        public static string PDTfilename(string folder, string filename)
        {
            // The extension is appended, not swapped in, so "b.pdt" comes back as "b.pdt.pdt".
            return Path.Combine(folder, filename) + ProjectDataExtension.Pdt;
        }

        public static string PDNfilename(string folder, string filename)
        {
            return Path.Combine(folder, filename) + ProjectDataExtension.Pdn;
        }

        public static string RECfilename(string folder, string filename)
        {
            return Path.Combine(folder, filename) + ProjectDataExtension.Rec;
        }

        /// <summary>
        /// Extensions of the files a project package holds; with includeInfo also the info file and
        /// the thumbnail.
        /// </summary>
        public static List<string> SurveyFileExtensionList(bool includeInfo)
        {
            // Copying matters because AddRange below would otherwise grow the shared static list
            // for every caller.
            List<string> extensions = new List<string>(ProjectDataExtension.SurveyFileExtension);
            if (includeInfo)
            {
                // The info entries land after the survey entries.
                extensions.AddRange(ProjectDataExtension.SurveyInfoFileExtension);
            }
            return extensions;
        }
    }
}
