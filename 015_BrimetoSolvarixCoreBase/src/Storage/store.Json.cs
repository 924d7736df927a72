/*
 * Loads a saved survey project from its packed archive into the store and reports each stage
 * through a DeserializeDataResult. It resets state, unpacks the archive and reads the project
 * info, then moves the project's map config into place. It then deserializes the project data,
 * template and GIS records, parses the projection, validates geodata and reads the survey. An
 * unpack with no files, a missing data container or an unset load flag attaches a backup path and
 * returns early. Recording then either starts at once, or, when a repair archive exists and the
 * survey is repaired, begins after the repaired survey is saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Model;

using Brimeto.Solvarix.IDiagnostics.Types;

using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Base.Storage {
	public partial class store {

		/// <summary>
		/// Callers must handle a null return, which most cancellation checks produce; a missing
		/// archive instead gives a result holding only a backup path.
		/// </summary>
		public async Task<DeserializeDataResult> LoadSurvey(SolvarixProjectModel d, string repairArchiveFilename, bool doStart, CancellationToken cancellationToken) {
			DeserializeDataResult result = new DeserializeDataResult();
			// Store state is cleared before the project name and startup flag are set, so nothing
			// from a previous project survives into this load.
			Clear();
			iface.ProjectName = d.Name;
			iface.IsProjectStartup = true;
			iface.Stakeout.ClearAll();
			string pdtfilename = SolvarixConversion.PDTfilename(folderProvider.MySolvarixDir, d.Name);
			iface.SendLoadingTextUpdate("_messx242");
			if (File.Exists(pdtfilename)) {
				if (Constants.REAdiag2) {
					diagnostics.tpdiagwriteClocked("LoadSurveyB ***PDT Exists***");
					diagnostics.tpdiagwriteClocked("   pdtfilename=" + pdtfilename);
				}
				result.ProjectData = true;
				diagnostics.LaunchpadDiagnostics("Decompressing");
				OneFile oneFile = new OneFile(this.diagnostics);
				List<string> files = null;
				try {
					// Unpack errors are only logged, so a failed unpack falls through to the
					// empty-list check below with files still null.
					files = oneFile.One2Many(pdtfilename, SolvarixConversion.SurveyFileExtensionList(true), null, null, cancellationToken);
				} catch (Exception e) {
					diagnostics.LaunchpadDiagnostics(e, "");
				}
				if (cancellationToken.IsCancellationRequested) {
					return null;
				}
				// An archive that unpacks to nothing is reported through the backup path rather
				// than as an exception.
				if (files == null || !files.Any()) {
					result.BackupPath = getbackuppath();
					return result;
				}
				result.Unpack = true;

				diagnostics.LaunchpadDiagnostics("load current MapView config");
				string projectConfigFile = Path.Combine(folderProvider.MySolvarixDir, d.Name + "_MapConfig");

				InfoXmlFileWorker fileInfo = new InfoXmlFileWorker(diagnostics, Path.Combine(folderProvider.MySolvarixDir, d.Name + "_INFO.xml"));
				result.ProjectInfo = fileInfo.ReadProjectInfoModel(out ProjectInfoModel projectInfo);
				ProjectInfoModel = projectInfo;


				// The project's saved map config replaces the shared WMS config; the old file is
				// deleted first because File.Move fails when the destination exists.
				if (File.Exists(projectConfigFile + ".ini")) {
					string mapViewConfigFile = Path.Combine(folderProvider.MySolvarixDir, "Solvarix WMS", "MapConfig");
					File.Delete(mapViewConfigFile + ".ini");
					File.Move(projectConfigFile + ".ini", mapViewConfigFile + ".ini");
				}




				string pdnfilename = SolvarixConversion.PDNfilename(folderProvider.MySolvarixDir, d.Name);

				if (File.Exists(pdnfilename)) {
					var pdnWorker = new PdnFileWorker(this.diagnostics, folderProvider, pdnfilename);
					result = await DeSerializeData(pdnWorker, result, cancellationToken, false);
					// DeSerializeData fills ProjectDataContainer, so a null container here means
					// the project data could not be read.
					if (ProjectDataContainer == null) {
						result.BackupPath = getbackuppath();
						return result;
					}
					result.ProjectData = true;
					if (cancellationToken.IsCancellationRequested) {
						return null;
					}
					// The template step reads its file name from ProjectDataContainer, so it must
					// run after the data has been deserialized.
					result = await DeserializeTemplate(d.Name, result, cancellationToken);
					if (cancellationToken.IsCancellationRequested) {
						return null;
					}
					// The GIS records are the unpacked _DATA.xml.
					result.GisRecord = LoadGis(files.Where(f => f.EndsWith(Brimeto.Solvarix.Storage.Pdt11.Types.ProjectDataExtension.DataXml)).ToList());
					if (Constants.REAdiag2) {
						diagnostics.tpdiagwriteClocked("Deserialize Start " + pdnfilename);
					}


					if (cancellationToken.IsCancellationRequested) {
						return null;
					}
					// Projection parsing depends on the format version reported by the PDN worker,
					// so the same worker is used here and for the survey read.
					ParseProjection(ProjectDataContainer.ProjectionProperty, pdnWorker.PdnVersion);
					if (ValidateBrimetoGeodata()) {
						result.Crs = true;
					}
					if (ValidateGeodataFiles()) {
						result.Tgl = true;
					}
					SetProjectNameAndResetExtents(d.Name);

					ReadSurveyFromStorage(pdnfilename, pdnWorker.PdnVersion, cancellationToken);
					if (cancellationToken.IsCancellationRequested) {
						return null;
					}
					// A load flag left unset after the survey read attaches a backup path and
					// skips the stakeout, template and modified-flag updates below.
					if (!result.LoadResult) {
						result.BackupPath = getbackuppath();
						return result;
					}
					if (ProjectDataContainer != null) {
						iface.LastTemplateName = ProjectDataContainer.SurveyStaticProperty.FileNameTemplate;
						csMgr.areaHeightReductionType = ProjectDataContainer.SurveyStaticProperty.AreaHeightReductionType;
						csMgr.areaReductionHeight = ProjectDataContainer.SurveyStaticProperty.AvgProjectionHeight;
					}
					if (result.LoadResult) {
						iface.Stakeout.Prepare();
					}
					if (Constants.REAdiag2) {
						diagnostics.tpdiagwriteClocked("Deserialize End " + pdnfilename);
					}

					if (result.LoadResult) {
						// Clearing the modified flag keeps a freshly loaded project from counting
						// as unsaved changes.
						Model.Model.Instance.ApplicationManager.modified = false;
					}

					pdnWorker = null;
				} else {
					// Without a PDN file the flag records NotFound, but the method still continues
					// to the recording and repair steps.
					result.PdnProjectFile = FileReadStatusType.NotFound;
				}

				// Cancellation from here on returns the partial result rather than null.
				if (cancellationToken.IsCancellationRequested) {
					return result;
				}
				if (result.LoadedWithWarning) {
					result.BackupPath = getbackuppath();
				}

				// When doStart is false, recording starts under the plain project name and the
				// repair path is skipped entirely.
				if (!doStart) {
					WRAP.StartRecording(d.Name);
					return result;
				}
				if (!File.Exists(repairArchiveFilename)) {
					return result;
				}
				var retRepairedData = RepairSurvey(repairArchiveFilename, iface.EscodeWorker.Escodes);
				result.RepairDataResult = retRepairedData;
				if (!retRepairedData.Repaired) {
					return result;
				}

				// The loading animation is shown before the save because SaveAndCombine runs
				// synchronously here.
				DependencyManager.Get<INavigationManager>().ShowDialog(DialogType.LoadingAnimation, null, null, true, null, true);
				retRepairedData.SerializeDataResult = SaveAndCombine(d.Name, SaveSurveyCaller.Repair, false, true);
				if (retRepairedData.SerializeDataResult.SaveResult) {
					WRAP.StartRecording(SolvarixConversion.PDTfilename(folderProvider.MySolvarixDir, d.Name), true);
					if (Constants.REAdiag6) {
						diagnostics.tpdiagwriteClocked("---IN RepairSurvey, after StartRecording---");
					}

					// Backups are deleted only after a successful save; a failed delete is logged
					// and does not affect the result.
					try {
						if (File.Exists(retRepairedData.BackupPdt)) {
							File.Delete(retRepairedData.BackupPdt);
						}
						if (File.Exists(retRepairedData.BackupRec)) {
							File.Delete(retRepairedData.BackupRec);
						}
					} catch (Exception e) {
						diagnostics.LaunchpadDiagnostics(e, "");
					}
				}
				// Each escode is re-added to the recorder as an added feature after any successful
				// repair, whether or not the save succeeded.
				foreach (var escode in iface.EscodeWorker.Escodes) {
					var ce = new compact_escode(escode);
					Recorder_FeatAdd(recorderitemtype.feat_addfeat, ce, -1);
				}
				iface.EscodeWorker.ESCODE_restore_tempgfx();

				if (Constants.REAdiag2) {
					diagnostics.tpdiagwriteClocked("LoadSurveyB End");
				}
			} else {
				result.BackupPath = getbackuppath();
				return result;
			}

			return result;
		}
		/// <summary>
		/// Reads the template named in the project's static properties, copies its settings back
		/// into them, loads GIS definitions from the project's _SCHEMA.xml and merges the template
		/// data into the project container. A failed template read returns before
		/// templateController is set, and an undefined template version returns before the schema
		/// and merge steps. Any exception is logged and the result is returned as it stood.
		/// </summary>
		[Obsolete]
		private async Task<DeserializeDataResult> DeserializeTemplate(string projectName, DeserializeDataResult result, CancellationToken cancellationToken) {
			try {
				var fileNameTemplate = ProjectDataContainer.SurveyStaticProperty.FileNameTemplate;

				var templateWorker = new TemplateFileWorker(diagnostics, folderProvider, projectName, fileNameTemplate);
				result = await templateWorker.ReadAll(result);
				if (!result.LoadTemplateResult) {
					diagnostics.CommonDiagnostics("ReadSurvey", "abort reading because of template issue", DiagnosticsLevel.s4_errors);
					return result;
				}
				templateController = templateWorker;
				templateWorker.UpdateSurveyStaticProperties(ProjectDataContainer.SurveyStaticProperty);
				templateWorker.WriteLocalTemplateFileLookupModel(ProjectDataContainer.SurveyStaticProperty);
				if (templateWorker.TemplateVersion == TemplateVersion.NotDefined) {
					return result;
				}

				var solvarixSchemaFilePath = Path.Combine(folderProvider.MySolvarixDir, projectName + "_SCHEMA.xml");
				if (!string.IsNullOrEmpty(solvarixSchemaFilePath) && File.Exists(solvarixSchemaFilePath)) {
					var gisData = new TemplateGisFileWorker(diagnostics, solvarixSchemaFilePath).ReadAllGisModelList();
					// An empty schema list leaves the existing GIS definitions in place instead of
					// clearing them.
					if (gisData.Any()) {
						TemplateDataContainer.GisDefinitionModelList.Clear();
						TemplateDataContainer.GisDefinitionModelList.AddRange(gisData);
					}
				}
				ProjectDataContainer.AddTemplateData(templateWorker.TemplateDataContainer);
				return result;
			} catch (Exception e) {
				diagnostics.CommonDiagnostics(e, e.Message, DiagnosticsLevel.s4_errors);
				return result;
			}
		}
	}
}
