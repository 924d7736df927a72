/*
 * Holds one calibration observation: its WGS84 and local coordinates, plane coordinates,
 * adjustment results, residual, weight and quality values. Two static tests decide whether an
 * observation takes part in a plane adjustment or an affine fit. The default constructor reads the
 * rover antenna height from the GNSS driver model fetched through the dependency manager, so that
 * service must be registered before any record is built. The copy constructor builds new coord and
 * earthcoord values from the source.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public partial class calibobsrec
	{
		public string name = "";

		public earthcoord wgs84ell;

		public coord wgs84geo;

		public CalibrationType ctype = CalibrationType.Solve;

		public earthcoord localell;

		public coord localgeo;

		public coord planecoord;

		public coord planecoordcal;

		public int planecoordindex = -1;

		public double antht;

		public double[] wgs84qual = new double[5];

		public coord adjustcoord;

		public coord adjustcoordcal;

		public coord residual;

		public int measuredcoordindex = -1;

		public double wt;

		public double E;

		public double RtxEpoch = -1.0;

		public int idtype;

		public calibobsrec()
		{
			name = "";
			// The driver model is read only for its total rover antenna height, which becomes the
			// default antht.
			IGNSSDriverModel iGNSSDriverModel = DependencyManager.Get<IGNSSDriverModel>();
			idtype = 3;
			planecoordindex = -1;
			ctype = CalibrationType.Solve;
			antht = iGNSSDriverModel.TotalRoverAntennaHeight;
			wgs84qual = new double[5];
			residual = default(coord);
			measuredcoordindex = -1;
			RtxEpoch = -1.0;
			adjustcoord = default(coord);
			wgs84ell = default(earthcoord);
			planecoord = default(coord);
			adjustcoordcal = default(coord);
			localell = default(earthcoord);
			E = 0.0;
			localgeo = default(coord);
			planecoordcal = default(coord);
			wgs84geo = default(coord);
			wt = 1.0;
		}

		public calibobsrec(calibobsrec c)
		{
			name = c.name;
			adjustcoord = new coord(c.adjustcoord);
			localgeo = new coord(c.localgeo);
			ctype = c.ctype;
			// The five-element wgs84qual array comes from the field initializer and is filled one
			// element at a time, so the source array needs at least five entries; the i >= 4 block
			// runs once, on the last pass.
			for (int i = 0; i < 5; i++)
			{
				wgs84geo = new coord(c.wgs84geo);
				wgs84qual[i] = c.wgs84qual[i];
				wgs84ell = new earthcoord(c.wgs84ell);
				if (i >= 4)
				{
					adjustcoordcal = new coord(c.adjustcoordcal);
					wt = c.wt;
					planecoordindex = c.planecoordindex;
					residual = new coord(c.residual);
					localell = new earthcoord(c.localell);
					E = c.E;
					idtype = c.idtype;
					planecoord = new coord(c.planecoord);
					measuredcoordindex = c.measuredcoordindex;
					antht = c.antht;
					planecoordcal = new coord(c.planecoordcal);
				}
			}
			measuredcoordindex = c.measuredcoordindex;
			RtxEpoch = c.RtxEpoch;
		}

		/// <summary>
		/// True only when planecoordindex &gt;= 0, idtype &gt;= 2 and wt &gt; 0; for example,
		/// idtype 1 with weight 1.0 still gives false.
		/// </summary>
		public static bool ValidIDadjustplane(calibobsrec ob)
		{
			int planecoordindex = ob.planecoordindex;
			if (planecoordindex >= 0)
			{
				if (ob.idtype < 2)
				{
					return false;
				}
				if (ob.wt > 0.0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Needs a plane index and a positive weight; idtype 3 passes the type test whatever
		/// usedefht is, while another idtype of 2 or more passes only when usedefht is true, so
		/// idtype 2 with usedefht false gives false.
		/// </summary>
		public static bool ValidIDaffinepoint(calibobsrec ob, bool usedefht)
		{
			int planecoordindex = ob.planecoordindex;
			if (planecoordindex >= 0)
			{
				if (!(ob.idtype >= 2 & usedefht))
				{
					if (ob.idtype != 3)
					{
						return false;
					}
				}
				if (ob.wt > 0.0)
				{
					return true;
				}
			}
			return false;
		}
	}
}
