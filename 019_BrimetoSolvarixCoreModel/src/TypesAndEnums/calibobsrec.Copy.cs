namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public partial class calibobsrec
	{
		/// <summary>
		/// Takes every value of c, as the copy constructor does.
		/// </summary>
		public void CopyFrom(calibobsrec c)
		{
			name = c.name;
			adjustcoord = new coord(c.adjustcoord);
			localgeo = new coord(c.localgeo);
			ctype = c.ctype;
			wgs84geo = new coord(c.wgs84geo);
			for (int i = 0; i < 5; i++)
			{
				wgs84qual[i] = c.wgs84qual[i];
			}
			wgs84ell = new earthcoord(c.wgs84ell);
			adjustcoordcal = new coord(c.adjustcoordcal);
			wt = c.wt;
			planecoordindex = c.planecoordindex;
			residual = new coord(c.residual);
			localell = new earthcoord(c.localell);
			E = c.E;
			idtype = c.idtype;
			planecoord = new coord(c.planecoord);
			antht = c.antht;
			planecoordcal = new coord(c.planecoordcal);
			measuredcoordindex = c.measuredcoordindex;
			RtxEpoch = c.RtxEpoch;
		}

		/// <summary>
		/// Accepted for the height fit only with a linked grid point, an idtype carrying height (1 or
		/// 3) and a positive weight.
		/// </summary>
		public static bool ValidIDadjustheight(calibobsrec ob)
		{
			if (ob.planecoordindex >= 0)
			{
				if (ob.idtype != 1 && ob.idtype != 3)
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
	}
}
