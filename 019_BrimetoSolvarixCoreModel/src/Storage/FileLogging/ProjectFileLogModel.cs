/*
 * Gathers a project-level log record: a name, start and last-update times, an overall status and a
 * notification id. It also holds four pairs, each a ProjectFileStatus and a list of FileLogModel
 * entries. Each status is a plain field with no link to its list, so callers must keep the two
 * consistent themselves. The lists are created with the object and exposed without setters, so
 * entries are added by changing the returned list.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Storage.FileLogging
{

	public class ProjectFileLogModel
	{
		private string projectName;

		private DateTime startTime;

		private DateTime lastUpdate;

		private ProjectFileStatus status;

		private int notificationId;

		private ProjectFileStatus pngFileStatus;

		/// <summary>
		/// This list and the three like it are readonly and initialised here, so none of them is
		/// ever null. The property returns this same instance each time, so Add or Clear on it
		/// changes the model directly.
		/// </summary>
		private readonly List<FileLogModel> pngFileLogModelList = new List<FileLogModel>();

		private ProjectFileStatus pdnFileStatus;

		private readonly List<FileLogModel> pdnFileLogModelList = new List<FileLogModel>();

		private ProjectFileStatus dataXmlFileStatus;

		private readonly List<FileLogModel> dataXmlFileLogModelList = new List<FileLogModel>();

		private ProjectFileStatus infoXmlFileStatus;

		private readonly List<FileLogModel> infoXmlFileLogModelList = new List<FileLogModel>();

		public string ProjectName
		{
			get
			{
				return projectName;
			}
			set
			{
				projectName = value;
			}
		}

		public DateTime StartTime
		{
			get
			{
				return startTime;
			}
			set
			{
				startTime = value;
			}
		}

		public DateTime LastUpdate
		{
			get
			{
				return lastUpdate;
			}
			set
			{
				lastUpdate = value;
			}
		}

		public ProjectFileStatus Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		public int NotificationId
		{
			get
			{
				return notificationId;
			}
			set
			{
				notificationId = value;
			}
		}

		public ProjectFileStatus PngFileStatus
		{
			get
			{
				return pngFileStatus;
			}
			set
			{
				pngFileStatus = value;
			}
		}

		public List<FileLogModel> PngFileLogModelList => pngFileLogModelList;

		public ProjectFileStatus PdnFileStatus
		{
			get
			{
				return pdnFileStatus;
			}
			set
			{
				pdnFileStatus = value;
			}
		}

		public List<FileLogModel> PdnFileLogModelList => pdnFileLogModelList;

		public ProjectFileStatus DataXmlFileStatus
		{
			get
			{
				return dataXmlFileStatus;
			}
			set
			{
				dataXmlFileStatus = value;
			}
		}

		public List<FileLogModel> DataXmlFileLogModelList => dataXmlFileLogModelList;

		public ProjectFileStatus InfoXmlFileStatus
		{
			get
			{
				return infoXmlFileStatus;
			}
			set
			{
				infoXmlFileStatus = value;
			}
		}

		public List<FileLogModel> InfoXmlFileLogModelList => infoXmlFileLogModelList;
	}
}
