namespace Brimeto.Solvarix.Core.Model.TypesAndEnums;


/// <summary>
/// Holds the three off-diagonal terms and the three diagonal ones the receiver driver copies; reset
/// zeroes them, and being a struct it is copied on assignment.
/// </summary>
public struct covar
	{
		public double xy;
		public double xz;
		public double yz;
		public double xx;
		public double yy;
		public double zz;

		public covar(double xy, double xz, double yz)
		{
			this.xy = xy;
			this.xz = xz;
			this.yz = yz;
		}

		public void reset()
		{
			xy = 0.0;
			xz = 0.0;
			yz = 0.0;
			xx = 0.0;
			yy = 0.0;
			zz = 0.0;
		}
	}
