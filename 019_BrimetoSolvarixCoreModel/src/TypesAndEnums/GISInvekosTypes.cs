/*
 * Holds area, LE, tolerance-factor, start/stop time and error-message values on top of
 * GISBaseTypes. Each value sits in its own field behind a plain get/set property, with no checks
 * or conversion. No property reads or updates another, so callers set and read each value on its
 * own. The constructor runs the base constructor and then InitData.
 */
using System;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public class GISInvekosTypes : GISBaseTypes
	{
		/// <summary>
		/// No setter checks ranges, so negative or non-finite areas are stored exactly as given.
		/// </summary>
		double pauschalArea;
		double requestedArea;
		double measuredLockedArea;
		double pauschalLockedArea;
		double attachedLE;
		double measuredLE;
		double pauschalLE;
		double toleranzfactor;
		/// <summary>
		/// Start and stop are stored independently; nothing here keeps them in order.
		/// </summary>
		DateTime dateTimeStart;
		DateTime dateTimeStop;
		string errorMessage;

		public double PauschalArea
		{
			get
			{
				return pauschalArea;
			}

			set
			{
                pauschalArea = value;
			}
		}

		public double RequestedArea
		{
			get
			{
				return requestedArea;
			}

			set
			{
				requestedArea = value;
			}
		}

		public double MeasuredLockedArea
		{
			get
			{
				return measuredLockedArea;
			}

			set
			{
				measuredLockedArea = value;
			}
		}

		public double PauschalLockedArea
		{
			get
			{
				return pauschalLockedArea;
			}

			set
			{
				pauschalLockedArea = value;
			}
		}

		public double AttachedLE
		{
			get
			{
				return attachedLE;
			}

			set
			{
				attachedLE = value;
			}
		}

		public double MeasuredLE
		{
			get
			{
				return measuredLE;
			}

			set
			{
				measuredLE = value;
			}
		}

		public double PauschalLE
		{
			get
			{
				return pauschalLE;
			}

			set
			{
				pauschalLE = value;
			}
		}

		public double Toleranzfactor
		{
			get
			{
				return toleranzfactor;
			}

			set
			{
				toleranzfactor = value;
			}
		}

		public DateTime DateTimeStart
		{
			get
			{
				return dateTimeStart;
			}

			set
			{
				dateTimeStart = value;
			}
		}

		public DateTime DateTimeStop
		{
			get
			{
				return dateTimeStop;
			}

			set
			{
				dateTimeStop = value;
			}
		}

		public string ErrorMessage
        {
            get
            {
				return errorMessage;
            }

            set
            {
				errorMessage = value;
            }
        }

        /// <summary>
        /// Field initializers and the base constructor run before InitData, so every field holds
        /// its type default (0, default DateTime, null) when InitData starts.
        /// </summary>
        public GISInvekosTypes() : base()
		{
			InitData();
		}
	}
}
