/*
 * Builds the list of templates a user can choose from. It starts with optional fixed entries (no
 * selection, download, auto-create), whose labels come from the translation manager. These are
 * followed by one entry for each file named template.<name>.txt in the configuration files
 * directory. Two overloads do the same work: one returns TemplateModel objects, and the other
 * fills a caller's dictionary keyed by display name. Services are resolved in the constructor, and
 * only the directory read is wrapped in exception handling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;
    using IFolderProvider = Brimeto.Solvarix.IFolderProvider.IFolderProvider;
    public class TemplateTools
    {
        #region private members

        private const string TAG = "TemplateTools ";
        private readonly IDiagnostics _diag;
        private readonly ITranslationManager _translation;
        private readonly IFolderProvider _pm;

        /// <summary>
        /// Directory.GetFiles throws if the configuration directory is missing or unreadable; both
        /// callers catch this and log it at debug level.
        /// </summary>
        private string[] GetFiles(string searchPattern)
        {
            return Directory.GetFiles(_pm.ConfigFilesDir, searchPattern);
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Resolves all three services once from DependencyManager, so they must be registered
        /// before a TemplateTools is constructed.
        /// </summary>
        public TemplateTools()
        {
            _diag = DependencyManager.Get<IDiagnostics>();
            _translation = DependencyManager.Get<ITranslationManager>();
            _pm = DependencyManager.Get<IFolderProvider>();
        }

        #endregion

        /// <summary>
        /// Entries come in this order: no selection, then download (only when startWithCreate is
        /// also true), then auto-create, then existing files sorted by full path. Returns null, not
        /// an empty list, when the directory cannot be read.
        /// </summary>
        public List<TemplateModel> ListTemplateFiles(bool startWithCreate, bool noSelection, bool download)
        {
            List<string> files;
            try
            {
                files = GetFiles("template.*.txt").OrderBy(f => f).ToList();
            }
            catch (Exception ex)
            {
                _diag.CommonDiagnostics(TAG + "ListTemplateFiles, " + ex.Message, ex.StackTrace, DiagnosticsLevel.DebugOnly);
                return null;
            }
            List<TemplateModel> someList = new List<TemplateModel>();
            if (noSelection)
                someList.Add(new TemplateModel()
                {
                    Name = _translation.GetTranslationFromId("tm_NoSelection"),
                    TemplateType = TemplateTypes.noSelection
                });
            if (startWithCreate)
            {
                if (download)
                {
                    someList.Add(new TemplateModel()
                    {
                        Name = _translation.GetTranslationFromId("DownloadTemplate"),
                        TemplateType = TemplateTypes.download
                    });
                }
                someList.Add(new TemplateModel()
                {
                    Name = _translation.GetTranslationFromId("tm_AutoCreate"),
                    TemplateType = TemplateTypes.autoCreate
                });
            }

            foreach (string f in files)
            {
                // Cutting at the last "template." drops the directory part. For example,
                // "C:\cfg\template.basic.txt" gives result "template.basic.txt", start 8, last dot
                // 14 and length 14 - 9 = 5, so name is "basic". Inner dots are kept, so
                // "template.a.b.txt" gives "a.b".
                int k = f.LastIndexOf("template.", StringComparison.Ordinal);
                string result = f.Substring(k);
                int start = 0;
                int length = 0;
                string name = string.Empty;
                start = result.IndexOf('.');
                length = result.LastIndexOf('.') - (start + 1);
                // A file such as "template..txt" gives length 0 and is skipped.
                if (length > 0)
                    name = result.Substring(start + 1, length);
                if (name != string.Empty)
                    someList.Add(new TemplateModel() { Name = name, TemplateType = TemplateTypes.existing });
            }

            return someList;
        }

        /// <summary>
        /// Clears and refills the caller's dictionary and returns its new count. On a directory
        /// error it returns 0 and leaves the dictionary untouched, because Clear runs only after a
        /// successful read.
        /// </summary>
        public int ListTemplateFiles(ref Dictionary<string, TemplateTypes> names, bool startwithcreate, bool noSelection, bool download = false)
        {
            List<string> files;
            try
            {
                files = GetFiles("template.*.txt").OrderBy(f => f).ToList();
            }
            catch (Exception ex)
            {
                _diag.CommonDiagnostics(TAG + "ListTemplateFiles, " + ex.Message, ex.StackTrace, DiagnosticsLevel.DebugOnly);
                return 0;
            }
            names.Clear();
            if (noSelection)
                names.Add(_translation.GetTranslationFromId("tm_NoSelection"), TemplateTypes.noSelection);
            if(startwithcreate)
            {
                if (download)
                {
                    names.Add(_translation.GetTranslationFromId("DownloadTemplate"), TemplateTypes.download);
                }
                names.Add(_translation.GetTranslationFromId("tm_AutoCreate"), TemplateTypes.autoCreate);
            }

            foreach (string f in files)
            {
                int k = f.LastIndexOf("template.", StringComparison.Ordinal);
                string result = f.Substring(k);
                int start = 0;
                int length = 0;
                string name = string.Empty;
                start = result.IndexOf('.');
                length = result.LastIndexOf('.') - (start + 1);
                if (length > 0)
                    name = result.Substring(start + 1, length);
                // Dictionary.Add throws ArgumentException on a duplicate key, so a template name
                // equal to a translated label ends the call with an exception and leaves the
                // dictionary partly filled.
                if (name != string.Empty)
                    names.Add(name, TemplateTypes.existing);
            }

            return names.Count;
        }
    }
}
