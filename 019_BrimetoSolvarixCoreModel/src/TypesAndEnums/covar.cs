namespace Brimeto.Solvarix.Core.Model.TypesAndEnums;


/// <summary>
/// Holds only the three off-diagonal terms; reset zeroes them, and being a struct it is copied on
/// assignment.
/// </summary>
public struct covar
	{
		public double xy;
		public double xz;
		public double yz;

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
		}
	}
