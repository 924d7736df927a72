/*
 * Holds one row of the receiver info list: Type 0 marks a section header and any other value a
 * name/value row, with Name and Info as the texts. The copy constructor copies all three fields.
 */
using System;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	public class DeviceInfoItem
	{
		public DeviceInfoItem()
		{
			this.Type = 1;
			this.Name = "N?";
			this.Info = "I?";
		}

		public DeviceInfoItem(DeviceInfoItem other)
		{
			this.Type = other.Type;
			this.Name = other.Name;
			this.Info = other.Info;
		}

		public int Type
		{
			get
			{
				return this.mType;
			}
			set
			{
				this.mType = value;
			}
		}

		public string Name
		{
			get
			{
				return this.mName;
			}
			set
			{
				this.mName = value;
			}
		}

		public string Info
		{
			get
			{
				return this.mInfo;
			}
			set
			{
				this.mInfo = value;
			}
		}

		private int mType;

		private string mName;

		private string mInfo;
	}
}
