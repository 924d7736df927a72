namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    using Brimeto.Solvarix.Storage.Core.Types;
	using System.Collections.Generic;

	/// <summary>
	/// Represents a datum RTCM sparse grid.
	/// </summary>
	public class DatumRTCMSparseGrid
	{
		/// <summary>
		/// The RTCM sparse grid maximum rows.
		/// </summary>
		public const int RTCMSparseGrid_MAXROWS = 1000;

		/// <summary>
		/// The number of latitude rows in use.
		/// </summary>
		private int rowCount;

		/// <summary>
		/// The number of longitude columns in use.
		/// </summary>
		private int columnCount;

		/// <summary>
		/// The rows of grid values.
		/// </summary>
		private List<double>[] rows = new List<double>[RTCMSparseGrid_MAXROWS];



		/// <summary>
		/// Initialises a new instance of the <see cref="DatumRTCMSparseGrid"/> class.
		/// </summary>
		public DatumRTCMSparseGrid()
		{
			// Rows start as null and are only allocated by SetValue, so a grid that is never
			// written holds no value storage.
			for (int i = 0; i < RTCMSparseGrid_MAXROWS; i++)
			{
				this.rows[i] = null;
			}

			this.columnCount = 0;
			this.rowCount = 0;
		}

		/// <summary>
		/// Finalises an instance of the <see cref="DatumRTCMSparseGrid"/> class.
		/// </summary>
		~DatumRTCMSparseGrid()
		{
			// Empties every allocated row list when the object is finalised.
			this.Initialise(0, 0);
		}

		/// <summary>
		/// Initialises the datum RTCM sparse grid.
		/// </summary>
		/// <param name="lat"> The number of latitude rows.</param>
		/// <param name="lon"> The number of longitude columns.</param>
		///<returns>True if the sizes are within range.</returns>
		public bool Initialise(int lat, int lon)
		{
			// Existing row lists are emptied rather than dropped. An empty list counts as unset,
			// just like a null row.
			for (int i = 0; i < RTCMSparseGrid_MAXROWS; i++)
			{
				List<double> r = this.rows[i];
				if (r != null)
				{
					r.Clear();
				}
			}

			// The counts are reset before validation. A rejected size therefore leaves a grid with
			// no usable cells, not the previous dimensions.
			this.rowCount = 0;
			this.columnCount = 0;

			// Both dimensions are capped by the same limit, because the row array has a fixed
			// length of RTCMSparseGrid_MAXROWS.
			if (lat < 0 || lat > RTCMSparseGrid_MAXROWS)
			{
				return false;
			}

			if (lon < 0 || lon > RTCMSparseGrid_MAXROWS)
			{
				return false;
			}

			this.rowCount = lat;
			this.columnCount = lon;

			return true;
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="lat"> The latitude row.</param>
		/// <param name="lon"> The longitude column.</param>
		///<returns>The double.</returns>
		public double GetValue(int lat, int lon)
		{
			// Out-of-range indices give the same -9999.0 marker as an unset cell, so callers
			// cannot tell the two cases apart.
			if (lat < 0 || lat >= this.rowCount)
			{
				return -9999.0;
			}

			if (lon < 0 || lon >= this.columnCount)
			{
				return -9999.0;
			}

			// A null row and a row emptied by Initialise both read back as unset.
			List<double> r = this.rows[lat];
			if (r == null || r.Count == 0)
			{
				return -9999.0;
			}

			return this.rows[lat][lon];
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="lat"> The latitude row.</param>
		/// <param name="lon"> The longitude column.</param>
		/// <param name="v"> The v.</param>
		public void SetValue(int lat, int lon, double v)
		{
			if (lat < 0 || lat >= this.rowCount)
			{
				return;
			}

			if (lon < 0 || lon >= this.columnCount)
			{
				return;
			}

			List<double> r = this.rows[lat];
			if (r == null || r.Count == 0)
			{
				// The row is sized to the current column count when it is first written. A later
				// Initialise with more columns empties it, and the next write here allocates it
				// again at the new size.
				try
				{
					this.rows[lat] = new List<double>(this.columnCount);
				}
				catch
				{
					// If allocation fails, the value is dropped without any signal to the caller.
					return;
				}
				// Every cell is filled with the null marker, so cells in this row that are never
				// set read back as unset. For example, with 5 columns, setting column 2 leaves
				// columns 0, 1, 3 and 4 at -9999.0.
				for (int i = 0; i < this.columnCount; i++)
				{
					this.rows[lat].Add(-9999.0);
				}
			}

			this.rows[lat][lon] = v;
		}

		/// <summary>
		/// Gets the row using the specified lat.
		/// </summary>
		/// <param name="lat"> The latitude row.</param>
		///<returns>The value.</returns>
		public List<double> GetRow(int lat)
		{
			// The index is not range-checked. The result may be null or empty for an unset row,
			// and it is the stored list itself, so changes made through it affect the grid.
			return this.rows[lat];
		}
	}

	/// <summary>
	/// Defines the <see cref="RTCMOnlineTransformationConstants"/>.
	/// </summary>
	public class RTCMOnlineTransformationConstants
	{
		/// <summary>
		/// The RTCMCoordSys_AxisTolerance.
		/// </summary>
		public const double RTCMCoordSys_AxisTolerance = 0.1;

		/// <summary>
		/// The RTCMCoordSys_GridPointTolerance.
		/// </summary>
		public const double RTCMCoordSys_GridPointTolerance = 1e-10;

		/// <summary>
		/// The RTCM_NULL_VALUE.
		/// </summary>
		public const double RTCM_NULL_VALUE = -9999.0;

		/// <summary>
		/// The RTCMCoordSys_GridMissing.
		/// </summary>
		public const double RTCMCoordSys_GridMissing = 9999.0;

		/// <summary>
		/// The WGS84_A.
		/// </summary>
		public const double WGS84_A = 6378137.0;

		/// <summary>
		/// The WGS84_B.
		/// </summary>
		public const double WGS84_B = 6356752.3142;

	}

	public class ConstructionType
	{
		public ConstructionType(coord cx, consdata cn1, consdata cn2, bool suppressPN)
		{
			this.c = cx;
			this.cd1 = cn1;
			this.cd2 = cn2;
			this.suppressPn = suppressPN;
		}

		public coord c;

		public consdata cd1;

		public consdata cd2;

		public bool suppressPn;
	}

	public class ChainAndOffsetType
	{
		public ChainAndOffsetType(coord Cint, int P1, int P2, double Memchain, double Memoff, bool Sense, bool SuppressPN)
		{
			this.cint = Cint;
			this.p1 = P1;
			this.p2 = P2;
			this.memchain = Memchain;
			this.memoff = Memoff;
			this.sense = Sense;
			this.suppressPN = SuppressPN;
		}

		public coord cint;

		public int p1;

		public double memchain;

		public int p2;

		public double memoff;

		public bool sense;

		public bool suppressPN;
	}

	public class consdata
	{
		public consdata(Brimeto.Solvarix.Storage.Core.Types.ConstructType ctype, int n1, int n2, int n3, coord cd1, coord cd2, coord cd3, coord caa, coord cbb, double off, double rad, double ang, int sc, bool mp)
		{
			this.contype = ctype;
			this.nodeindex1 = n1;
			this.nodeindex2 = n2;
			this.nodeindex3 = n3;
			this.c1 = cd1;
			this.c2 = cd2;
			this.c3 = cd3;
			this.ca = caa;
			this.cb = cbb;
			this.offset = off;
			this.radius = rad;
			this.angle = ang;
			this.sensecount = sc;
			this.midpoint = mp;
		}

		public Brimeto.Solvarix.Storage.Core.Types.ConstructType contype;

		public int nodeindex1;

		public int nodeindex2;

		public int nodeindex3;

		public coord c1;

		public coord c2;

		public coord c3;

		public coord ca;

		public coord cb;

		public double offset;

		public double radius;

		public double angle;

		public int sensecount;

		public bool midpoint;
	}

	public class verifyaddrec
	{
		public bool incpin = true;

		public int targetpos = -1;

		public int verpos = -1;

		public int activecount;

		public Brimeto.Solvarix.Storage.Core.Types.VerifyType flagtype;

		public bool hassetouts;

		public int OKA;

		public int OKB;

		public int OKnormal;

		public int OKsetout;

		public int setoutcount;

		public bool settingout;

		public int vercount;
	}

	public class verifycheckrec
	{
		public int nodeindex = -1;

		public bool include = true;

		public int a1;

		public int a2;

		public int b;

		public int c;

		public Brimeto.Solvarix.Storage.Core.Types.VerifyAcceptMode acceptmode = Brimeto.Solvarix.Storage.Core.Types.VerifyAcceptMode.NODE_ACCEPT_SWAP_PN;

		public Brimeto.Solvarix.Storage.Core.Types.VerifyType flagtype;

		public verifycheckrec(int nodeindex, Brimeto.Solvarix.Storage.Core.Types.VerifyAcceptMode acceptmode, Brimeto.Solvarix.Storage.Core.Types.VerifyType flagtype)
		{
			this.nodeindex = nodeindex;
			this.acceptmode = acceptmode;
			this.flagtype = flagtype;
			// Include is derived from the accept mode and is true only for the forward and
			// backward 3D modes.
			this.include = this.IsIncludeNewMode();
		}

		public verifycheckrec(int nodeindex, bool include, Brimeto.Solvarix.Storage.Core.Types.VerifyType flagtype)
		{
			this.nodeindex = nodeindex;
			this.include = include;
			this.flagtype = flagtype;
		}

		public verifycheckrec(int nodeindex)
		{
			this.nodeindex = nodeindex;
		}

		/// <summary>
		/// Leaves the field defaults in place: include true, the swap accept mode and node index
		/// -1.
		/// </summary>
		public verifycheckrec()
		{
		}

		public bool IsIncludeNewMode()
		{
			return this.acceptmode == Brimeto.Solvarix.Storage.Core.Types.VerifyAcceptMode.NODE_ACCEPT_FORWARD_3D || this.acceptmode == Brimeto.Solvarix.Storage.Core.Types.VerifyAcceptMode.NODE_ACCEPT_BACKWARD_3D;
		}
	}
}
