/*
 * Holds a point as x, y, z doubles plus an integer point type, and offers checks, copies,
 * comparisons and text output for it. NaN in any axis marks the point invalid, and Invalid builds
 * such a point on purpose. Comparisons come in two kinds: exact (Double.Equals) and a per-axis
 * tolerance. Text output always uses the invariant culture, so the decimal separator is a dot
 * whatever the machine locale.
 */
using Brimeto.Solvarix.Storage.Core.Types;
using System.Globalization;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public partial struct coord
	{
        /// <summary>
        /// Double.Equals treats NaN as equal to NaN, so IdenticalCoord still returns true for two
        /// Invalid points.
        /// </summary>
        public static coord Invalid
        {
            get
            {
                return new coord(System.Double.NaN, System.Double.NaN, System.Double.NaN);
            }
        }

        public static coord Zero
        {
            get
            {
                return new coord(0, 0, 0);
            }
        }

		public double x;
		public double y;
		public double z;
		public int type;

        public bool HasNonZeroLevel
        {
            get
            {
                // Levels within ±0.001 count as zero, so z = 0.0005 gives false and z = 0.002
                // gives true.
                return this.z < -0.001 || this.z > 0.001;
            }
        }

        public bool IsNonZero()
        {
            // Only x and y are tested, so (0, 0, 5) is not non-zero; -0.0 also equals 0.0 here.
            return IsValid() && (!(x.Equals(0.0)) || !(y.Equals(0.0)));
        }

        public bool IsValid()
        {
            return !(System.Double.IsNaN(this.x) || System.Double.IsNaN(this.y) || System.Double.IsNaN(this.z));
        }

        public string xformatted()
		{
			return x.ToString("F3",NumberFormatInfo.InvariantInfo);
		}
		public string yformatted()
		{
			return y.ToString("F3",NumberFormatInfo.InvariantInfo);
		}
		public string zformatted()
		{
			return z.ToString("F3",NumberFormatInfo.InvariantInfo);
		}

		// it is a deep copy, not a shallow copy.
		public void copyfrom(compact_coord c1)
		{
			this.x = c1.x;
			this.y = c1.y;
			this.type = (int) pointconv.FromByte(c1.type);
			this.z = c1.z;
		}
		/// <summary>
		/// The type field is left unchanged.
		/// </summary>
		public void copyXYZfrom(coord c1)
		{
			this.x = c1.x;
			this.y = c1.y;
			this.z = c1.z;			
		}
		public void setto(double e, double n, double lv, int ctype)
		{
			x = e;
			y = n;
			z = lv;
			type = ctype;		
		}

		public bool IdenticalCoord(coord ccc)
		{
			return (this.x.Equals(ccc.x) && this.y.Equals(ccc.y) && this.z.Equals(ccc.z)) ;
		}

		public bool IdenticalCoordAndType(coord ccc)
		{
			return (this.x.Equals(ccc.x) && this.y.Equals(ccc.y) && this.z.Equals(ccc.z)&& this.type == ccc.type) ;
		}

		public bool VirtuallyIdenticalCoord(coord ccc)
		{
			double dx = x - ccc.x ;
			double dy = y - ccc.y ;
			double dz = z - ccc.z ;
			double d = System.Math.Abs(dx) ;
			// Each axis must differ by strictly less than 0.0005, so dx = 0.0004 passes and dx =
			// 0.0005 fails; any NaN makes the comparison false.
			double e = 0.0005 ;
			if(d < e)
			{
				if(System.Math.Abs(dy) < e)
				{
					if(System.Math.Abs(dz) < e)
					{
						return true ;
					}
				}
			}
			return false ;
		}

		public override string ToString()
		{
			string s2 ="";
			// A type value with no named PointType member prints as its number.
			PointType pt = (PointType) this.type;
			s2 = pt.ToString();
			return this.xformatted() + "," +  this.yformatted() + "," + this.zformatted() + "," + s2;
		}

		public string ToShortString(string formatstring, string separator)
		{
			// Only x and y are written; z and type are dropped.
			return x.ToString(formatstring,NumberFormatInfo.InvariantInfo) + separator + y.ToString(formatstring,NumberFormatInfo.InvariantInfo);
		}

        public string ToENLstring(string formatstring, string ee, string nn, string ll)
        {
            return ee + x.ToString(formatstring, NumberFormatInfo.InvariantInfo) + " " + nn + y.ToString(formatstring, NumberFormatInfo.InvariantInfo) + " " + ll + z.ToString(formatstring, NumberFormatInfo.InvariantInfo);
        }

        public double E { set { x = value; } get { return x; } }
        public double N { set { y = value; } get { return y; }}
        public double L { set { z = value; }  get { return z; }}
	}
}
