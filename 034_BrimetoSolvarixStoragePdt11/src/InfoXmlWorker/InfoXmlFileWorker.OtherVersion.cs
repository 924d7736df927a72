/*
 * Loads a folder of JSON-serialized info-file records into an InfoXmlFolder tree that is one level
 * deep. ReadInfoXmlFolder takes the root directory's name and calls ReadSubInfoXmlFolder for each
 * immediate subdirectory. That method deserializes every *.json file in the subdirectory into an
 * InfoXmlFile with Newtonsoft.Json. A file that fails to read or parse is logged as Critical and
 * skipped, so the rest of the files still load.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.InfoXmlWorker;

namespace Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker
{
    public class InfoXmlFileWorker
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private const string ClassName = nameof(InfoXmlFileWorker);

        public InfoXmlFileWorker(IDiagnostics.IDiagnostics diagnostics)
        {
            _diagnostics = diagnostics;
        }

        public InfoXmlFolder ReadInfoXmlFolder(string infoXmlFolderPath)
        {
            var infoXmlFolder = new InfoXmlFolder();

            var infoXmlRootDirectoryInfo = new DirectoryInfo(infoXmlFolderPath);
            infoXmlFolder.FolderName = infoXmlRootDirectoryInfo.Name;

            // Only direct subdirectories are visited, so deeper folders and any .json files in the
            // root itself are not read. A missing root path throws from GetDirectories and is not
            // logged.
            foreach (var subInfoXmlFolderDirectoryInfo in infoXmlRootDirectoryInfo.GetDirectories())
            {
                var subInfoXmlFolder = ReadSubInfoXmlFolder(subInfoXmlFolderDirectoryInfo.FullName);
                infoXmlFolder.SubInfoXmlFolderList.Add(subInfoXmlFolder);
            }

            return infoXmlFolder;
        }
        public SubInfoXmlFolder ReadSubInfoXmlFolder(string subInfoXmlFolderPath)
        {
            SubInfoXmlFolder subInfoXmlFolder = new SubInfoXmlFolder();

            // Directory.GetFiles sits outside the try, so an unreadable folder throws to the
            // caller. Only read and parse errors for single files are caught below.
            foreach (var filePath in Directory.GetFiles(subInfoXmlFolderPath, "*.json"))
            {
                var fileName = Path.GetFileName(filePath);
                try
                {
                    var infoXmlFile = JsonConvert.DeserializeObject<InfoXmlFile>(File.ReadAllText(filePath));
                    subInfoXmlFolder.InfoXmlFileList.Add(infoXmlFile);
                }
                catch (Exception e)
                {
                    _diagnostics.CommonDiagnostics(ClassName, $"ReadSubInfoXmlFolder: {fileName} error: {e.Message}", DiagnosticsLevel.Critical);
                }
            }

            return subInfoXmlFolder;
        }
    }
}
