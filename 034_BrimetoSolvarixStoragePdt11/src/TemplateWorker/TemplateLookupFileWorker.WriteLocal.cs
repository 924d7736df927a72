using System.Collections.Generic;
using System.IO;
using Brimeto.Solvarix.Storage.Pdt11.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    public partial class TemplateLookupFileWorker
    {
        /// <summary>
        /// Copies the files of the global template into rootPath, named after the project with
        /// the local extensions (.xsd, .xtt, .cod, .sdn, .lsg, ...), and gives the local lookup
        /// model, which also becomes TemplateFileLookupModel. Returns the local files the project
        /// package takes: the copies and the project's .tem, but not the .lsg, which the caller
        /// adds for templates that carry one. An unknown or invalid global template gives a null
        /// model and no files.
        /// </summary>
        public List<string> WriteGlobalToLocal(string projectName, string templateName, string rootPath,
            out TemplateFileLookupModel templateFileLookupModel)
        {
            var localFiles = new List<string>();
            var globalTemplateFileLookupModel = ReadGlobalTemplateFileLookupModel(_folderProvider.ConfigFilesDir, templateName);
            if (globalTemplateFileLookupModel == null)
            {
                templateFileLookupModel = null;
                return localFiles;
            }

            templateFileLookupModel = new TemplateFileLookupModel
            {
                TemplateVersion = globalTemplateFileLookupModel.TemplateVersion,
                Name = Path.Combine(rootPath, projectName + TemplateDataExtension.Tem),
                Gis = CopyToLocal(globalTemplateFileLookupModel.Gis, rootPath, projectName, TemplateDataExtension.Xsd, localFiles),
                Xtt = CopyToLocal(globalTemplateFileLookupModel.Xtt, rootPath, projectName, TemplateDataExtension.Xtt, localFiles),
                Layer = CopyToLocal(globalTemplateFileLookupModel.Layer, rootPath, projectName, TemplateDataExtension.Lay, localFiles),
                Feature = CopyToLocal(globalTemplateFileLookupModel.Feature, rootPath, projectName, TemplateDataExtension.Cod, localFiles),
                Symbol = CopyToLocal(globalTemplateFileLookupModel.Symbol, rootPath, projectName, TemplateDataExtension.Sdn, localFiles),
                Lsg = CopyToLocal(globalTemplateFileLookupModel.Lsg, rootPath, projectName, TemplateDataExtension.Lsg, null),
                Sof = CopyToLocal(globalTemplateFileLookupModel.Sof, rootPath, projectName, TemplateDataExtension.Sof, localFiles),
                Rules = CopyToLocal(globalTemplateFileLookupModel.Rules, rootPath, projectName, TemplateDataExtension.Rul, localFiles),
                GisSearch = CopyToLocal(globalTemplateFileLookupModel.GisSearch, rootPath, projectName, TemplateDataExtension.Gsl, localFiles),
                GisDisplay = CopyToLocal(globalTemplateFileLookupModel.GisDisplay, rootPath, projectName, TemplateDataExtension.Gdl, localFiles),
                Point = CopyToLocal(globalTemplateFileLookupModel.Point, rootPath, projectName, TemplateDataExtension.Ps, localFiles),
                Line = CopyToLocal(globalTemplateFileLookupModel.Line, rootPath, projectName, TemplateDataExtension.Ls, localFiles),
                LanguageLocal = globalTemplateFileLookupModel.LanguageLocal
            };
            localFiles.Add(templateFileLookupModel.Name);

            TemplateFileLookupModel = templateFileLookupModel;
            return localFiles;
        }

        private string CopyToLocal(string globalFile, string rootPath, string projectName, string extension, List<string> localFiles)
        {
            if (string.IsNullOrEmpty(globalFile))
                return null;

            var localFile = Path.Combine(rootPath, projectName + extension);
            if (!CopyFile(globalFile, localFile))
                return null;

            localFiles?.Add(localFile);
            return localFile;
        }

        /// <summary>
        /// Writes the project's local lookup (.tem) for the given, possibly upgraded, model.
        /// </summary>
        public void UpgradeLocalTemplateLookupModel(string projectName, string templateName, TemplateFileLookupModel templateFileLookupModel)
        {
            TemplateFileLookupModel = templateFileLookupModel;
            WriteLocalTemplateFileLookupModel(projectName);
        }

        /// <summary>
        /// Writes TemplateFileLookupModel as the project's .tem in MySolvarixDir, with the keys of
        /// the global lookup files; ReadLocalTemplateFileLookupModel takes the version from it.
        /// </summary>
        public void WriteLocalTemplateFileLookupModel(string projectName)
        {
            var localTemplateFileNameFull = Path.Combine(_folderProvider.MySolvarixDir, projectName + TemplateDataExtension.Tem);
            var lines = new List<string>
            {
                $"V={(int)TemplateFileLookupModel.TemplateVersion}",
                string.Concat("F=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Feature)),
                string.Concat("LSG=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Lsg)),
                string.Concat("S=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Symbol)),
                string.Concat("G=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Gis)),
                string.Concat("GD=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.GisDisplay)),
                string.Concat("R=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Rules)),
                string.Concat("GS=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.GisSearch)),
                string.Concat("SOF=", Path.GetFileNameWithoutExtension(TemplateFileLookupModel.Sof))
            };

            File.WriteAllLines(localTemplateFileNameFull, lines);
        }
    }
}
