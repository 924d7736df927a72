using System;

namespace Brimeto.Solvarix.Mathematics
{
    /// <summary>
    /// See the reference document for the Fresnel integral calculation.
    /// Document Name: Object-Oriented Approach Fresnel integrals
    /// </summary>
    public class fresnelobject
    {
        /// <summary>
        /// Returns the cosine integrand cos(pi*u^2/2); at u = 1 that is cos(pi/2), about 0.
        /// </summary>
        public double c(double u)
        {
          var input = ((Math.PI * u * u ) / 2);
          return Math.Cos(input);
        }
        public double s (double u)
        {
          var input = ((Math.PI * u * u) / 2);
          return Math.Sin(input);
        }
    }
}
