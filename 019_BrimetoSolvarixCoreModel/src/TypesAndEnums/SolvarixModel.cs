/*
 * Holds compact in-memory records for survey coordinates, resection observations and resection
 * results, plus carrier objects for load outcomes and GNSS observation queries. compact_coord
 * stores a coord with its height narrowed to float and its point type narrowed to a byte through
 * pointconv, and AsCoord widens them back. compact_resobstype and compact_resec pack their boolean
 * states into a private byte, with each property owning one bit. LoadResult and
 * GNSSObservationReturnObject carry no logic beyond holding what callers put in them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public class compact_coord
	{
		public double x = 0;
		public double y = 0;
		public float z = 0;
		public byte type = 0;

		public compact_coord()
		{
		}

		public compact_coord(double xx, double yy, double zz, int pointtype)
		{
			x = xx;
			y = yy;
			// Narrowing to float keeps about seven significant digits, so a height that goes
			// through AsCoord may not come back exactly as it was stored.
			z = (float)zz;
			type = pointconv.ToByte(pointtype);
		}

		public compact_coord(coord c1)
		{
			x = c1.x;
			y = c1.y;
			z = ((float)c1.z);
			type = pointconv.ToByte(c1.type);
		}

		public void CopyFrom(coord c1)
		{
			x = c1.x;
			y = c1.y;
			z = ((float)c1.z);
			type = (pointconv.ToByte(c1.type));
		}

		public override string ToString()
		{
			// Unlike the other string methods, this formats with the current culture, e.g. x =
			// 1234.56 gives "E:1234.6", and the decimal mark may vary by locale.
			return "E:" + x.ToString("F1") + " N:" + y.ToString("F1") + " L:" + z.ToString("F0");
		}

		/// <summary>
		/// Compares x, y and z only, so two points that differ only in type count as equal. A null
		/// argument passes the cast, then throws on field access and lands in the catch, so null
		/// and any non-compact_coord give false.
		/// </summary>
		public bool IsEqual(object obj)
		{
			try
			{
				compact_coord coord = (compact_coord)obj;
				// The double negation means all three fields must match. Double.Equals treats NaN
				// as equal to NaN, unlike ==.
				return !(!coord.x.Equals(x) || !coord.y.Equals(y) || !coord.z.Equals(z));
			}
			catch
			{
				return false;
			}
		}

		public string ToShortString(string formatstring)
		{
			return x.ToString(formatstring, NumberFormatInfo.InvariantInfo) + "," + y.ToString(formatstring, NumberFormatInfo.InvariantInfo);
		}

		public string ToShortString(string formatstring, string separator)
		{
			return x.ToString(formatstring, NumberFormatInfo.InvariantInfo) + separator + y.ToString(formatstring, NumberFormatInfo.InvariantInfo);
		}

		public string ToENLstring(string formatstring, string ee, string nn, string ll)
		{
			return ee + x.ToString(formatstring, NumberFormatInfo.InvariantInfo) + " " + nn + y.ToString(formatstring, NumberFormatInfo.InvariantInfo) + " " + ll + z.ToString(formatstring, NumberFormatInfo.InvariantInfo);
		}

		public coord AsCoord
		{
			get
			{
				return new coord(x, y, z, (int)pointconv.FromByte(type));
			}
		}

		public static int SizeOf
		{
			get
			{
				// 21 bytes is the sum of the field sizes: 8 for x, 8 for y, 4 for z and 1 for
				// type.
				return 21;
			}
		}
	}

	public class compact_resobstype
	{
		public int target_number = 0;
		public float Hz_Ang = 0;
		public float V_Ang = 0;
		public double Dist = 0;
		public float Staffht = 0;
		public float lroffset = 0;
		public float fboffset = 0;
		public int flags = 0;

		/// <summary>
		/// Bit map: 1 Hz_Frozen, 2 Level_Frozen, 4 valid, 8 dxystatus, 16 dignore, 32 dzstatus.
		/// Each setter ORs its bit in or ANDs with the complement mask, e.g. clearing valid uses
		/// 0xfb, which keeps every bit except 4.
		/// </summary>
		private byte flagBits = 0;

		public int obsextra_index = -1;
		public compact_coord c = new compact_coord();
		public compact_coord d = new compact_coord();
		public compact_coord nach = new compact_coord();
		public int mainindex = 0;

		public bool Hz_Frozen
		{
			get
			{
				return (flagBits & 1) == 1;
			}

			set
			{
				if (value == true)
					flagBits |= 1;
				else
					flagBits = (byte)(flagBits & 0xfe);
			}
		}

		public bool Level_Frozen
		{
			get
			{
				return (flagBits & 2) == 2;
			}

			set
			{
				if (value == true)
					flagBits |= 2;
				else
					flagBits = (byte)(flagBits & 0xfd);
			}
		}

		public bool valid
		{
			get
			{
				return (flagBits & 4) == 4;
			}

			set
			{
				if (value == true)
					flagBits |= 4;
				else
					flagBits = (byte)(flagBits & 0xfb);
			}
		}

		public bool dxystatus
		{
			get
			{
				return (flagBits & 8) == 8;
			}

			set
			{
				if (value == true)
					flagBits |= 8;
				else
					flagBits = (byte)(flagBits & 0xf7);
			}
		}

		public bool dignore
		{
			get
			{
				return (flagBits & 16) == 16;
			}

			set
			{
				if (value == true)
					flagBits |= 16;
				else
					flagBits = (byte)(flagBits & 0xef);
			}
		}

		public bool dzstatus
		{
			get
			{
				return (flagBits & 32) == 32;
			}

			set
			{
				if (value == true)
					flagBits |= 32;
				else
					flagBits = (byte)(flagBits & 0xdf);
			}
		}
	}

	public class compact_resec
	{
		public int Version = 0;
		public StationCalcs calctype;

		/// <summary>
		/// Bit map: 1 freescale, 2 Isplacement, 4 coordvalid; the upper bits are not touched by
		/// this class.
		/// </summary>
		private byte flagBits = 0;

		public double theoht = 0.0;
		/// <summary>
		/// Unlike in compact_resobstype, c and c_sd start as null, so they must be assigned before
		/// they are read.
		/// </summary>
		public compact_coord c;
		public compact_coord c_sd;

		public List<compact_resobstype> resobs = new List<compact_resobstype>();

		public string algname;
		public double scale_factor = 0.0;
		public double orientation = 0.0;
		public float scale_factor_sd = 0.0f;
		public float orientation_sd = 0.0f;

		public bool freescale
		{
			get
			{
				return (flagBits & 0x1) == 0x1;
			}

			set
			{
				if (value == true)
					flagBits |= 1;
				else
					flagBits = (byte)(flagBits & 0xfe);

			}
		}

		public bool Isplacement
		{
			get
			{
				return (flagBits & 0x2) == 0x2;
			}

			set
			{
				if (value == true)
					flagBits |= 0x2;
				else
					flagBits = (byte)(flagBits & 0xfd);
			}
		}

		public bool coordvalid
		{
			get
			{
				return (flagBits & 0x4) == 0x4;
			}

			set
			{
				if (value == true)
					flagBits |= 0x4;
				else
					flagBits = (byte)(flagBits & 0xfb);
			}
		}
	}

	public class LoadResult
	{
		public bool success = false;

		/// <summary>
		/// Starts as NoError while success starts false, so the two fields are set independently.
		/// </summary>
		private LoadingError m_ErrorCode = LoadingError.NoError;

		/// <summary>
		/// In case that there is no TemplateFile associated to PDT file
		/// </summary>
		public bool noTemplate = false;

		/// <summary>
		/// In case that there is no UserCRS file to rebuild the CSSystem
		/// </summary>
		public bool noUserCRSFound = false;

		/// <summary>
		/// In case that loading needed a repair
		/// </summary>
		public bool repaired = false;

		/// <summary>
		/// Backup path for PDT file
		/// </summary>
		public string backupPDT = ""; // Path for corrupted PDT backup

		/// <summary>
		/// Backup path for REC file
		/// </summary>
		public string backupREC = ""; // Path for corrupted REC backup

		public LoadingError ErrorCode
		{
			set
			{
				m_ErrorCode = value;
			}
			get
			{
				return m_ErrorCode;
			}
		}
	}

	public class GNSSObservationReturnObject
	{
		public DimValue dimValue;
		public List<GNSS_obblock> items = new List<GNSS_obblock>();

		public GNSSObservationReturnObject(DimValue dim, List<GNSS_obblock> list)
		{
			dimValue = dim;
			// The elements are copied into this object's own list, so later changes to the
			// caller's list do not affect items, but the GNSS_obblock objects themselves are
			// shared. A null list makes AddRange throw.
			items.AddRange(list);
		}
	}
}
