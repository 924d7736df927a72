using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Storage.FileLogging
{
	/// <summary>
	/// Reads back the project saves the diagnostics left unfinished: the marker file in the log folder
	/// holds the name of the project being saved (first line) and the caller (second line).
	/// </summary>
	public class ProjectFileLogWorker
	{
		private const string UnfinishedProjectFile = "SaveProject.unfinished";

		public Task<List<ProjectFileLogModel>> LoadLogFilesFromDiagnostics()
		{
			return Task.Run(() =>
			{
				var models = new List<ProjectFileLogModel>();
				string logDir = DependencyManager.Get<IFolderProvider.IFolderProvider>()?.LogFileDir;
				if (string.IsNullOrEmpty(logDir))
				{
					return models;
				}

				string path = Path.Combine(logDir, UnfinishedProjectFile);
				if (!File.Exists(path))
				{
					return models;
				}

				string[] lines = File.ReadAllLines(path);
				models.Add(new ProjectFileLogModel
				{
					ProjectName = lines.Length > 0 ? lines[0].Trim() : null,
					StartTime = File.GetCreationTime(path),
					LastUpdate = File.GetLastWriteTime(path),
					Status = ProjectFileStatus.Running
				});
				return models;
			});
		}
	}
}
