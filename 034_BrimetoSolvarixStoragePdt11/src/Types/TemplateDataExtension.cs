using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Pdt11.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.Types
{
    /// <summary>
    /// Definitions for Brimeto Solvarix Template files
    /// </summary>
    public static class TemplateDataExtension
    {
        /// <summary>
        /// PenTemplate.ptz (V1.0 template zip format)
        /// </summary>
        public const string TemplateZipExtensionV10 = ".ptz";
        /// <summary>
        /// Template zip format
        /// </summary>
        public const string TemplateZipExtensionV11 = ".tzp";
        /// <summary>
        /// Code file
        /// </summary>
        public const string Txt = ".txt";
        /// <summary>
        /// Schema XML
        /// </summary>
        public const string SchemaXml = "_SCHEMA.xml";
        /// <summary>
        /// Schema XTT
        /// </summary>
        public const string SchemaXtt = "_SCHEMA.xtt";
        /// <summary>
        /// TEM file 
        /// </summary>
        public const string Tem = ".tem";
        /// <summary>
        /// Layer file 
        /// </summary>
        public const string Lay = ".lay";
        /// <summary>
        /// Point styles file 
        /// </summary>
        public const string Sdn = ".sdn";
        /// <summary>
        /// Code parameters file 
        /// </summary>
        public const string Cod = ".cod";
        /// <summary>
        /// XML Schemas file 
        /// </summary>
        public const string Xsd = ".xsd";
        /// <summary>
        /// XSLT Schemas Transforms file 
        /// </summary>
        public const string Xtt = ".xtt";
        /// <summary>
        /// Feature code definitions file 
        /// </summary>
        public const string Gdl = ".gdl";
        /// <summary>
        /// Feature rulebase file 
        /// </summary>
        public const string Rul = ".rul";
        /// <summary>
        /// GSI Code Schemas definition file 
        /// </summary>
        public const string Gsl = ".gsl";
        /// <summary>
        /// LSX Code Schemas definition file 
        /// </summary>
        public const string Lsg = ".lsg";
        /// <summary>
        /// Features Survey options file 
        /// </summary>
        public const string Sof = ".sof";
        /// <summary>
        /// Point Styles file 
        /// </summary>
        public const string Ps = ".ps";
        /// <summary>
        /// Line styles file 
        /// </summary>
        public const string Ls = ".ls";
        /// <summary>
        /// Template files V1.1 include template. prefix
        /// </summary>
        public const string TemplatePrefix = "template.";

        /// <summary>
        /// Template files to include in ZIP file
        /// </summary>
        public static readonly List<string> TemplateFileExtension = new List<string>
        {
            SchemaXml,
            SchemaXtt,
            Tem,
            Lay,
            Sdn,
            Cod,
            Xsd,
            Xtt,
            Gdl,
            Txt
        };

        /// <summary>
        /// The project's local copy of its template: files named after the project (see
        /// TemplateLookupFileWorker.WriteGlobalToLocal), packed into its .pdt.
        /// </summary>
        public static readonly List<string> LocalTemplateFileExtension = new List<string>
        {
            Tem, Xsd, Xtt, Cod, Sdn, Lsg, Sof, Rul, Gsl, Gdl, Lay, Ps, Ls
        };

        /// <summary>
        /// strip off extension
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        private static string RemoveEndOf(string templateName, string extension)
        {
            // The match ignores case, so "Site.TEM" is stripped as well as "Site.tem". Only a
            // trailing match is removed: "tem.txt" with Tem stays unchanged, because it does not
            // end in ".tem".
            if (templateName.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase))
                return templateName.Substring(0, templateName.LastIndexOf(extension, StringComparison.InvariantCultureIgnoreCase));
            return templateName;
        }
        /// <summary>
        /// Removes any extensions and/or prefix from a template name.
        /// </summary>
        /// <param name="templateName">Long template name</param>
        /// <returns>Short template name</returns>
        public static string GetShortTemplateName(this string templateName)
        {
            // strip off the TemplatePrefix for V1.1 templates
            if (templateName.StartsWith(TemplatePrefix, StringComparison.InvariantCultureIgnoreCase))
                templateName = templateName.Substring(TemplatePrefix.Length);
            // Now remove any extensions
            templateName = RemoveEndOf(templateName, Tem);
            // Tem is stripped before Txt, so "site.tem.txt" only loses ".txt" and becomes
            // "site.tem"; reversing the order would reduce it to "site". A null name throws on the
            // first StartsWith call.
            templateName = RemoveEndOf(templateName, Txt);
            // V1.0 Template files do not include a template. prefix
            return templateName;
        }

        /// <summary>
        /// Adds the template prefix to a template and removes its extensions
        /// </summary>
        /// <param name="templateName">short template name</param>
        /// <returns>Long template name</returns>
        public static string GetLongTemplateName(this string templateName)
        {
            // add the template prefix for V1.1 templates
            if (!templateName.StartsWith(TemplatePrefix, StringComparison.InvariantCultureIgnoreCase))
                templateName = TemplatePrefix + templateName;
            // remove any extensions
            templateName = RemoveEndOf(templateName, Tem);
            // The prefix is added before the extensions are removed, and the check ignores case,
            // so "Template.site.tem" keeps its own casing and becomes "Template.site" rather than
            // gaining a second prefix.
            templateName = RemoveEndOf(templateName, Txt);

            // An empty input returns "template.", and an input that is only an extension, such as
            // ".tem", also reduces to "template.".
            return templateName;
        }
    }
}
