/*
 * Holds one log entry as plain mutable data: a timestamp, an action string, a ProjectFileStatus, a
 * string-to-string dictionary of extra details and an exception. Nothing is validated or computed.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Storage.FileLogging
{

	public class FileLogModel
	{
		private DateTime logTime;

		private string action;

		private ProjectFileStatus status;

		/// <summary>
		/// Null until a caller assigns a dictionary. The setter stores the given instance itself.
		/// </summary>
		private Dictionary<string, string> info;

		private Exception exception;

		public DateTime LogTime
		{
			get
			{
				return logTime;
			}
			set
			{
				logTime = value;
			}
		}

		public string Action
		{
			get
			{
				return action;
			}
			set
			{
				action = value;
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

		public Dictionary<string, string> Info
		{
			get
			{
				return info;
			}
			set
			{
				info = value;
			}
		}

		public Exception Exception
		{
			get
			{
				return exception;
			}
			set
			{
				exception = value;
			}
		}
	}
}
