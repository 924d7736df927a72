/*
 * Looks up styles, symbols, feature groups and observation extras held by the store and edits
 * them. The typed style getters index into StyleModelList, check the entry's runtime type and
 * report mismatches through diagnostics. The point, line and text getters then return a default
 * style, while the area getter returns null. The name-based style lookups return list indexes
 * instead of models. Feature groups are found by name or Guid, ignoring case, and a group is
 * dropped once its last feature is removed. New extras are appended to
 * ObservationExtraPropertyModelList and, when WRAP.AllowThisAdd is set, also written to
 * WRAP.Recorder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        #region Style

        /// <summary>
        /// An in-range entry of the wrong type logs the wrong-type error and then also falls
        /// through to the undefined error, so it yields two messages before DefaultPointStyle is
        /// returned.
        /// </summary>
        public StylePointModel GetPointStyleModel(int index)
        {
            if (index > -1 && index < StyleModelList.Count)
            {
                StyleModel? style = StyleModelList[index];
                if (style is StylePointModel point)
                {
                    return point;
                }

                diagnostics.CommonDiagnostics(nameof(store), $"PointStyle wrong type: {index}", DiagnosticsLevel.Error);
            }

            diagnostics.CommonDiagnostics(nameof(store), $"PointStyle undefined: {index}", DiagnosticsLevel.Error);
            return DefaultPointStyle;
        }

        /// <summary>
        /// Same flow as the point getter: a wrong-typed entry logs two errors, and any failure
        /// returns DefaultLineStyle.
        /// </summary>
        public StylePolyLineModel GetLineStyleModel(int index)
        {
            if (index > -1 && index < StyleModelList.Count)
            {
                StyleModel? style = StyleModelList[index];
                if (style is StylePolyLineModel line)
                {
                    return line;
                }

                diagnostics.CommonDiagnostics(nameof(store), $"LineStyle wrong type: {index}", DiagnosticsLevel.Error);
            }

            diagnostics.CommonDiagnostics(nameof(store), $"LineStyle undefined: {index}", DiagnosticsLevel.Error);
            return DefaultLineStyle;
        }

        /// <summary>
        /// Unlike the other getters, a failed lookup returns null instead of a default. An
        /// out-of-range index returns null without any diagnostic, and a wrong type logs only a
        /// warning, so callers must handle null.
        /// </summary>
        public StyleAreaModel GetAreaStyleModel(int index)
        {
            if (index > -1 && index < StyleModelList.Count)
            {
                StyleModel? style = StyleModelList[index];
                if (style is StyleAreaModel area)
                {
                    return area;
                }

                diagnostics.CommonDiagnostics(nameof(store), $"AreaStyle wrong type: {index}", DiagnosticsLevel.Warning);
            }

            return null;
        }

        /// <summary>
        /// Failures are reported at Warning level rather than Error, and DefaultTextStyle is
        /// returned. A wrong-typed entry gets both the wrong-type and the undefined warnings.
        /// </summary>
        public StyleTextModel GetTextStyleModel(int index)
        {
            if (index > -1 && index < StyleModelList.Count)
            {
                StyleModel? style = StyleModelList[index];
                if (style is StyleTextModel text)
                {
                    return text;
                }

                diagnostics.CommonDiagnostics(nameof(store), $"TextStyle wrong type: {index}", DiagnosticsLevel.Warning);
            }

            diagnostics.CommonDiagnostics(nameof(store), $"TextStyle undefined: {index}", DiagnosticsLevel.Warning);
            return DefaultTextStyle;
        }

        public int GetPointStyleModelFromString(string styleName)
        {
            return FindStyleIndexFromString(styleName, DefaultPointStyle);
        }

        public int GetLineStyleModelFromString(string styleName)
        {
            return FindStyleIndexFromString(styleName, DefaultLineStyle);
        }

        public int GetAreaStyleModelFromString(string styleName)
        {
            return FindStyleIndexFromString(styleName, DefaultAreaStyle);
        }

        private int FindStyleIndexFromString(string to, StyleModel tp)
        {
            to = to.Replace("@@", "");
            // Matching on the style name is case-insensitive and returns the first match, so with duplicate
            // names the earlier style wins.
            int index = StyleModelList.FindIndex(a => a.Name.Equals(to, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                index = StyleModelList.IndexOf(tp);
            }

            return index;
        }
        #endregion Style

        #region Layer

        /// <summary>
        /// Resets the layer list to exactly one new LayerModel added through AddLayer. A null list
        /// is left as it is.
        /// </summary>
        private void AddLayerFolder()
        {
            if (LayerModelList == null)
            {
                return;
            }

            LayerModelList.Clear();
            AddLayer(new LayerModel());
        }
        #endregion Layer

        #region Feature code

        public int GetIndexOfStylePointDrawModelList(string symbolname)

        {
            // Matching is exact and case-sensitive, unlike the style and symbol lookups, and -1
            // means no draw model has that name.
            return StylePointDrawModelList.FindIndex(a => a.Name == symbolname);
        }

        public BaseSymbolModel GetSymbol(string name)
        {
            foreach (var symbol in SymbolModelList)
            {
                // The current culture is used here, with case ignored. The first matching symbol
                // wins, and null is returned when none matches.
                if (string.Equals(symbol.Name, name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return symbol;
                }
            }

            return null;
        }

        public void LoadNamedESDEFS(string leafname, string pathname)
        {
            // Clearing comes first, so a missing file leaves the code bank empty and FileNameCodes
            // empty.
            ClearESDEFS();
            var fullname = Path.Combine(pathname, leafname);
            if (!File.Exists(fullname))
            {
                return;
            }

            try
            {
                // Only the leaf name is stored, not the combined path. An exception from this
                // assignment is logged as a warning and not rethrown.
                SurveyStaticPropertyModel.FileNameCodes = leafname;
            }
            catch (Exception e)
            {
                diagnostics.CommonDiagnostics(e, "", DiagnosticsLevel.Warning);
            }
        }

        public void ClearESDEFS()
        {
            // CodeBank may be null, in which case only the file name is reset.
            if (CodeBank != null)
            {
                CodeBank.Bank.Clear();
            }
            SurveyStaticPropertyModel.FileNameCodes = string.Empty;
        }
        #endregion Feature code

        #region Features

        public void AddFeatureModel(string groupName, FeatureModel newFeatureModel)
        {
            // The group key matches either the group's Name or its Guid, ignoring case, and the
            // first match is used.
            FeatureGroupModel featureGroupModel = FeatureGroupModelList.FirstOrDefault(a => a.Name.Equals(groupName, StringComparison.OrdinalIgnoreCase) || a.Guid.Equals(groupName, StringComparison.OrdinalIgnoreCase));
            if (featureGroupModel == null)
            {
                return;
            }

            // Feature names must be unique across all groups, compared case-sensitively. A
            // duplicate name, like an unknown group, is ignored without any diagnostic.
            if (FeatureGroupModelList.SelectMany(a => a.FeatureModelList).Any(b => b.Name.Equals(newFeatureModel.Name)))
            {
                return;
            }

            featureGroupModel.FeatureModelList.Add(newFeatureModel);
        }

        public void AddFeatureGroupModel(string groupName)
        {
            // Uniqueness is checked by name only, ignoring case, and null or empty names are
            // rejected. No Guid is set here.
            if (string.IsNullOrEmpty(groupName) || FeatureGroupModelList.Any(a => a.Name.Equals(groupName, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            FeatureGroupModelList.Add(new FeatureGroupModel()
            {
                Name = groupName,
                FeatureModelList = new List<FeatureModel>()
            });
        }

        public void RemoveFeatureModel(string groupName, FeatureModel featureModel)
        {
            if (featureModel == null)
            {
                return;
            }

            FeatureGroupModel featureGroupModel = FeatureGroupModelList.FirstOrDefault(a => a.Name.Equals(groupName, StringComparison.OrdinalIgnoreCase) || a.Guid.Equals(groupName, StringComparison.OrdinalIgnoreCase));
            if (featureGroupModel == null)
            {
                return;
            }

            // Every feature in the group with the same Guid is removed, so identity is by Guid
            // rather than by name or reference.
            featureGroupModel.FeatureModelList.RemoveAll(b => b.Guid.Equals(featureModel.Guid));

            // The group is dropped whenever its list ends up empty, even if nothing was removed
            // because the group was already empty.
            if (!featureGroupModel.FeatureModelList.Any())
            {
                FeatureGroupModelList.Remove(featureGroupModel);
            }
        }

        public void RestoreFeatureGroupModelList()
        {
            // Restoring and saving the feature group list are handled entirely by
            // templateController.
            templateController.RestoreFeatureGroupModelList();
        }

        public ProcessFeatureSaveResult SaveFeatureGroupModelList(string newName = null)
        {
            return templateController.SaveFeatureGroupModelList(newName);
        }

        public void AddExtra(ObservationExtraPropertyModel observationExtraPropertyModel)
        {
            // setobsextra is applied before the extra is appended, so the append and its recorder
            // entry come after that step.
            setobsextra(observationExtraPropertyModel);
            AddExtraToSource(observationExtraPropertyModel);
        }

        /// <summary>
        /// For an out-of-range index, the ref argument is left unchanged and false is returned.
        /// Otherwise it is replaced with the stored instance.
        /// </summary>
        public bool GetExtra(ref ObservationExtraPropertyModel observationExtraPropertyModel, int index)
        {
            if (index < 0)
            {
                return false;
            }

            if (index >= ObservationExtraPropertyModelList.Count)
            {
                return false;
            }

            observationExtraPropertyModel = ObservationExtraPropertyModelList[index];
            return true;
        }

        public bool ReplaceExtra(ref ObservationExtraPropertyModel observationExtraPropertyModel, int index)
        {
            if (index < 0)
            {
                return false;
            }

            if (index >= ObservationExtraPropertyModelList.Count)
            {
                return false;
            }

            // After the same bounds check, the extra is passed with the index to
            // add_observation_extra and then to setobsextra. This is the reverse order from
            // AddExtra, where setobsextra runs before the append.
            add_observation_extra(observationExtraPropertyModel, index);
            setobsextra(observationExtraPropertyModel);
            return true;
        }

        /// <summary>
        /// Returns the new extra's position, which is Count - 1 after the append. For example, with
        /// 3 extras stored, the new one gets index 3 and the recorder entry is given 3. A null
        /// extra returns -1 and nothing is added or recorded.
        /// </summary>
        private int AddExtraToSource(ObservationExtraPropertyModel extra)
        {
            if (extra == null)
            {
                return -1;
            }

            ObservationExtraPropertyModelList.Add(extra);
            // The parsed obsextra is what gets recorded, not the property model itself.
            obsextra bextra = Parser.Parse(extra);
            if (WRAP.AllowThisAdd)
            {
                WRAP.Recorder.Add(recorderitemtype.extra_add, bextra, ObservationExtraPropertyModelList.Count - 1);
            }

            return ObservationExtraPropertyModelList.Count - 1;
        }
        #endregion Extra
    }
}
