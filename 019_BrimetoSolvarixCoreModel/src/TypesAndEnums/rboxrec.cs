/*
 * Holds an axis-aligned bounding box as a lower and an upper corner, and offers ways to build,
 * grow and query it. The inverted invalidhuge preset puts min at +HUGEVAL and max at -HUGEVAL in x
 * and y, so the first point passed to update sets both corners in x and y. isvalidrect reports
 * false until every x and y bound lies strictly inside ±HUGEVAL. Containment, overlap and equality
 * tests use x and y only and ignore z.
 */
using System;
using Brimeto.Solvarix.Mathematics;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public struct rboxrec
	{
		public coord mincoord;
		public coord maxcoord;
		public double Width() {
			// Gives a negative result while the box is still inverted, for example -2*HUGEVAL
			// straight after the invalidhuge preset.
			return (maxcoord.x-mincoord.x);
		}
		public double Height() {
			return (maxcoord.y-mincoord.y);
		}
		/// <summary>
		/// Same presets as SetAs, applied at construction. An unlisted value falls to default and
		/// gives an all-zero box.
		/// </summary>
		public rboxrec(rboxrecstart startas){
			switch (startas)
			{
			case rboxrecstart.zeroed:
				mincoord.x=0;
				mincoord.y=0;
				mincoord.z=0;
				mincoord.type=0;
				maxcoord.x=0;
				maxcoord.y=0;
				maxcoord.z=0;
				maxcoord.type=0;
				break;
			case rboxrecstart.nominal2k:
				mincoord.x=0;
				mincoord.y=0;
				mincoord.z=0;
				mincoord.type=0;
				maxcoord.x=2000;
				maxcoord.y=2000;
				maxcoord.z=0;
				maxcoord.type=0;
				break;
			case rboxrecstart.nominal20:
				mincoord.x=0;
				mincoord.y=0;
				mincoord.z=0;
				mincoord.type=0;
				maxcoord.x=20;
				maxcoord.y=20;
				maxcoord.z=0;
				maxcoord.type=0;
				break;
			case rboxrecstart.invalidhuge:
                mincoord.x = Mathematics.Constants.HUGEVAL;
                mincoord.y = Mathematics.Constants.HUGEVAL;
				mincoord.z=0;
				mincoord.type=0;
                maxcoord.x = -Mathematics.Constants.HUGEVAL;
                maxcoord.y = -Mathematics.Constants.HUGEVAL;
				maxcoord.z=0;
				maxcoord.type=0;
				break;
			default:
				mincoord.x=0;
				mincoord.y=0;
				mincoord.z=0;
				mincoord.type=0;
				maxcoord.x=0;
				maxcoord.y=0;
				maxcoord.z=0;
				maxcoord.type=0;
				break;
			}
		}
		/// <summary>
		/// The values are stored as given without reordering, so the caller must pass minx &lt;=
		/// maxx and miny &lt;= maxy. z and type are zeroed.
		/// </summary>
		public rboxrec(double minx,double miny,double maxx,double maxy){
			mincoord.x=minx ; mincoord.y=miny ; mincoord.z=0; mincoord.type=0;
			maxcoord.x=maxx ; maxcoord.y=maxy ; maxcoord.z=0; maxcoord.type=0;
		}
		/// <summary>
		/// The type is always reset to 0, whatever it held before.
		/// </summary>
		/// <summary>
		/// The lower corner; like setmax the type is reset to 0.
		/// </summary>
		public void setmin(double x, double y, double z) {
			mincoord.x = x;
			mincoord.y = y;
			mincoord.z = z;
			mincoord.type = 0;
		}
		public void setmax(double x, double y, double z) {
			maxcoord.x = x;
			maxcoord.y = y;
			maxcoord.z = z;
			maxcoord.type = 0;
		}
		/// <summary>
		/// Moves each x and y edge outward by d, so the width and height each grow by 2d. For
		/// example, x 0..10 with d=2 becomes -2..12. z is not changed.
		/// </summary>
		public void enlargeby(double d) {
			mincoord.x-=d;
			maxcoord.y+=d;
			mincoord.y -= d;
			maxcoord.x += d;
		}
		/// <summary>
		/// Moves each side outward by d percent of that axis's extent. For example, a width of 200
		/// with d=10 moves each side by 20, giving a width of 240.
		/// </summary>
		public void enlargebypercent(double d) {
			try {
				double w=maxcoord.x-mincoord.x;
				double m=1d;
				// An extent below 1 is treated as 1, so a flat or inverted box still grows. For
				// example, a width of 0.5 with d=10 moves each side by 0.1.
				if (w < m)
					w = 1d;
				w = w * d / 100d;
				mincoord.x-=w;
				maxcoord.x+=w;
				w = maxcoord.y-mincoord.y;
				if (w < m)
					w = 1d;
				w = w * d / 100d;
				mincoord.y-=w;
				maxcoord.y+=w;
			}
			catch{
			}
		}
		public void copyfrom(rboxrec rb1) {
			mincoord.copyfrom(rb1.mincoord);
			maxcoord.copyfrom(rb1.maxcoord);
		}
		public bool isvalidrect() {
            // Any x or y bound at or beyond ±HUGEVAL counts as invalid, which catches a box left
            // in the invalidhuge state. min <= max is not checked.
            if (mincoord.x >= Mathematics.Constants.HUGEVAL)
                return false;
            if (mincoord.x <= -Mathematics.Constants.HUGEVAL)
                return false;
            if (mincoord.y >= Mathematics.Constants.HUGEVAL)
                return false;
            if (mincoord.y <= -Mathematics.Constants.HUGEVAL)
                return false;
            if (maxcoord.x >= Mathematics.Constants.HUGEVAL)
                return false;
            if (maxcoord.x <= -Mathematics.Constants.HUGEVAL)
                return false;
            if (maxcoord.y >= Mathematics.Constants.HUGEVAL)
                return false;
            if (maxcoord.y <= -Mathematics.Constants.HUGEVAL)
                return false;
            return true;
		}
		public bool iszerorect(){
            // Uses exact equality on x and y only.
            return (mincoord.x.Equals(0) && 
                    maxcoord.x.Equals(0) &&
                    mincoord.y.Equals(0) && 
                    maxcoord.y.Equals(0));
		}
        /// <summary>
        /// Widens the box just enough to include cc in all three axes.
        /// </summary>
        public void update(coord cc)
		{
			if (cc.x < mincoord.x)
				mincoord.x = cc.x;
			if (cc.y < mincoord.y)
				mincoord.y = cc.y;
			if (cc.z < mincoord.z)
				mincoord.z = cc.z;
			if (cc.x > maxcoord.x)
				maxcoord.x = cc.x;
			if (cc.y > maxcoord.y)
				maxcoord.y = cc.y;
			if (cc.z > maxcoord.z)
				maxcoord.z = cc.z;
		}
		/// <summary>
		/// Edges are inclusive, so a box contains itself and any box sharing an edge with it.
		/// </summary>
		public bool contains(rboxrec box){
			if (box.mincoord.x < mincoord.x)	return false;
			if (box.mincoord.y < mincoord.y)	return false;
			if (box.maxcoord.x > maxcoord.x)	return false;
			if (box.maxcoord.y > maxcoord.y)	return false;
			return true;
		}
		/// <summary>
		/// Boxes that only touch at an edge or corner count as overlapping. The name reflects that
		/// only the extents are compared.
		/// </summary>
		public bool mayoverlap(rboxrec box) {
			if (box.maxcoord.x < mincoord.x)	return false;
			if (box.maxcoord.y < mincoord.y)	return false;
			if (box.mincoord.x > maxcoord.x)	return false;
			if (box.mincoord.y > maxcoord.y)	return false;
			return true;
		}
		/// <summary>
		/// Uses double.Equals, so NaN matches NaN, unlike ==.
		/// </summary>
		public bool identical(rboxrec box) {
			if (!box.mincoord.x.Equals(mincoord.x))	return false;
			if (!box.maxcoord.x.Equals(maxcoord.x))	return false;
			if (!box.mincoord.y.Equals(mincoord.y)) return false;
			if (!box.maxcoord.y.Equals(maxcoord.y)) return false;
			return true;
		}
		/// <summary>
		/// For an invalid box the coord is returned exactly as new coord() produced it. For
		/// example, x 0..20 gives a centre x of 10.
		/// </summary>
		public coord centrepoint() {
			coord cc = new coord();
			if (isvalidrect()) {

				cc.x = (mincoord.x+maxcoord.x)/2d;
				cc.y = (mincoord.y+maxcoord.y)/2d;
				cc.z = (mincoord.z+maxcoord.z)/2d;
			}
			return cc;
		}
		/// <summary>
		/// Resets an existing box to a preset, with the same values as the constructor.
		/// </summary>
		public void SetAs(rboxrecstart startas)
		{
			switch (startas)
			{
			case rboxrecstart.zeroed:
				mincoord.x = 0.0;
				mincoord.y = 0.0;
				mincoord.z = 0.0;
				mincoord.type = 0;
				maxcoord.x = 0.0;
				maxcoord.y = 0.0;
				maxcoord.z = 0.0;
				maxcoord.type = 0;
				break;
			case rboxrecstart.nominal2k:
				mincoord.x = 0.0;
				mincoord.y = 0.0;
				mincoord.z = 0.0;
				mincoord.type = 0;
				maxcoord.x = 2000.0;
				maxcoord.y = 2000.0;
				maxcoord.z = 0.0;
				maxcoord.type = 0;
				break;
			case rboxrecstart.nominal20:
				mincoord.x = 0.0;
				mincoord.y = 0.0;
				mincoord.z = 0.0;
				mincoord.type = 0;
				maxcoord.x = 20.0;
				maxcoord.y = 20.0;
				maxcoord.z = 0.0;
				maxcoord.type = 0;
				break;
			case rboxrecstart.invalidhuge:
                mincoord.x = Mathematics.Constants.HUGEVAL;
                mincoord.y = Mathematics.Constants.HUGEVAL;
				mincoord.z = 0.0;
				mincoord.type = 0;
                maxcoord.x = -Mathematics.Constants.HUGEVAL;
                maxcoord.y = -Mathematics.Constants.HUGEVAL;
				maxcoord.z = 0.0;
				maxcoord.type = 0;
				break;
			default:
				mincoord.x = 0.0;
				mincoord.y = 0.0;
				mincoord.z = 0.0;
				mincoord.type = 0;
				maxcoord.x = 0.0;
				maxcoord.y = 0.0;
				maxcoord.z = 0.0;
				maxcoord.type = 0;
				break;
			}
		}
		public override string ToString()
		{
			// Prints both corners with three decimals and a comma separator.
			return "min:" + mincoord.ToShortString("F3", ",") + " max:" + maxcoord.ToShortString("F3", ",");
		}
	}
}
