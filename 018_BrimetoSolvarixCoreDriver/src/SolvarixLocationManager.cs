/*
 * Keeps one point's plane, geographic, topocentric and polar positions relative to a reference
 * location. It converts geographic coordinates into local values through a cartesian offset and a
 * 3×3 rotation. Setting Geographic runs ToTopocentric, and reading Polar derives azimuth, slope
 * distance and vertical angle from the reference plane position to the topocentric point.
 * Backsights added through AddBackside build a running mean azimuth offset, which Polar subtracts
 * from its azimuth. Until the reference is set, ToTopocentric returns NaN coordinates.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Mathematics;

namespace Brimeto.Solvarix.Core.Driver
{
    public class SolvarixLocationManager : ISolvarixLocationManager
    {
        private SolvarixLocation referencePlane = new SolvarixLocation();
        private SolvarixLocation referenceGeographic = new SolvarixLocation();
        private SolvarixLocation referenceCartesian = new SolvarixLocation();
        /// <summary>
        /// AddBackside appends to all three backside lists together and ResetBackside clears them
        /// together, so index i in each list refers to the same backsight.
        /// </summary>
        private List<int> backsideIds = new List<int>();
        private List<SolvarixLocation> backsidePlanes = new List<SolvarixLocation>();
        private List<SolvarixLocation> backsideGeographics = new List<SolvarixLocation>();
        private bool referenceSet = false;

        private SolvarixLocation plane = new SolvarixLocation();
        private SolvarixLocation geographic = new SolvarixLocation();
        private SolvarixLocation topocentric = new SolvarixLocation();
        private LocationQuality quality;
        private SolvarixLocation polar = new SolvarixLocation();
        private double referenceColatitude;
        private double backsightColatitude;
        private double backsightAzimuth;
        private double unbiasedDrift;
        private double orientation;
        /// <summary>
        /// Mean azimuth difference between measured and plane backsights, in radians, as wrapped by
        /// IEEERemainder with 2π. Polar subtracts it from every azimuth it reports.
        /// </summary>
        private double backsideOffset;
        //The rotation matrix for turning dx dy dz into NEZ at the base location
        private double[,] rotation = new double[3, 3];

        public SolvarixLocationManager()
        {
        }

        public SolvarixLocation Plane
        {
            get
            {
                return this.plane;
            }
            set
            {
                this.plane = value;
            }
        }

        public SolvarixLocation Geographic
        {
            get
            {
                return this.geographic;
            }
            set
            {
                this.geographic = value;
                // Before the reference is set, the topocentric location is left as it was instead
                // of being filled with NaN.
                if (this.referenceSet)
                {
                    //convert from lat/lon to NEZ in a plane projected system
                    this.topocentric.Coordinates = this.ToTopocentric(this.geographic.Coordinates);
                    this.topocentric.Type = LocationType.topocentric;
                }
            }
        }

        public SolvarixLocation Topocentric
        {
            get
            {
                return this.topocentric;
            }
            set
            {
                this.topocentric = value;
            }
        }

        public SolvarixLocation Polar
        {
            get
            {
                // Recomputed on every read from the reference plane position and the current
                // topocentric point. x holds the azimuth, z the slope distance, and y the vertical
                // angle shifted by π/2.
                this.polar.Coordinates.x = SolvarixCogo.FindAngle(this.referencePlane.Coordinates.y, this.referencePlane.Coordinates.x, this.topocentric.Coordinates.y, this.topocentric.Coordinates.x);
                this.polar.Coordinates.z = SolvarixCogo.Distancexyz(Parser.Parse(this.referencePlane.Coordinates), Parser.Parse(this.topocentric.Coordinates));
                this.polar.Coordinates.y = Math.PI / 2 + SolvarixCogo.FindVertAngleBetween(Parser.Parse(this.referencePlane.Coordinates), Parser.Parse(this.referencePlane.Coordinates), Parser.Parse(this.referencePlane.Coordinates), Parser.Parse(this.topocentric.Coordinates));
                // Applies the averaged backsight offset. For example, an azimuth of 1.00 rad with
                // an offset of 0.02 gives 0.98.
                this.polar.Coordinates.x = this.polar.Coordinates.x - this.backsideOffset;
                this.polar.Quality = this.referencePlane.Quality;
                this.polar.Type = LocationType.polar;
                return this.polar;
            }
            set
            {
                this.polar = value;
            }
        }

        public LocationQuality Quality
        {
            get
            {
                return this.quality;
            }
            set
            {
                this.quality = value;
            }
        }

        public bool ReferenceSet
        {
            get
            {
                return this.referenceSet;
            }
        }

        public double Orientation
        {
            get { return this.orientation; }
            set { this.orientation = value; }
        }

        public void GetReference(out SolvarixLocation plane, out SolvarixLocation geographic)
        {
            plane = this.referencePlane;
            geographic = referenceGeographic;
        }

        /// <summary>
        /// Records one backsight. The known plane position and the position measured from its
        /// geographic coordinates each give an azimuth from the reference, and their difference is
        /// folded into backsideOffset.
        /// </summary>
        public void AddBackside(int id, SolvarixLocation plane, SolvarixLocation geographic)
        {

            // the new observation if for backside information that is used to derive orientation and ensure consistency

            int count;
            double azimuthOffset;
            this.backsideIds.Add(id);
            // The count already includes the backsight just added, so it is at least 1 when the
            // mean is updated below.
            count = this.backsideIds.Count;

            coord measured;
            this.backsideGeographics.Add(geographic);

            // If the reference is not set, measured comes back as NaN and the NaN passes into the
            // running mean, so add backsights only after the reference is set.
            measured = this.ToTopocentric(geographic.Coordinates);

            double planeAzimuth = SolvarixCogo.FindAngle(this.referencePlane.Coordinates.y, this.referencePlane.Coordinates.x, plane.Coordinates.y, plane.Coordinates.x);
            azimuthOffset = SolvarixCogo.FindAngle(this.referencePlane.Coordinates.y, this.referencePlane.Coordinates.x, measured.y, measured.x) - planeAzimuth;
            // Wraps the difference into roughly −π..π, so an offset of 6.2 rad counts as about
            // −0.083 rad instead of pulling the mean far off.
            azimuthOffset = Math.IEEERemainder(azimuthOffset, 2.0 * Math.PI);
            this.backsidePlanes.Add(plane);

            // Incremental mean. With one earlier offset of 0.02 and a new offset of 0.04, count is
            // 2 and the result is (1×0.02 + 0.04)/2 = 0.03.
            this.backsideOffset = ((double)(count - 1) * this.backsideOffset + azimuthOffset) / count;
        }

        public void ResetBackside()
        {
            // Zeroing the offset along with the lists lets the next AddBackside, with count 1,
            // take its own offset as the whole mean.
            this.backsideIds.Clear();
            this.backsideGeographics.Clear();
            this.backsidePlanes.Clear();
            this.backsideOffset = 0.0;
        }

        public int BacksideCount()
        {
            return this.backsideIds.Count;
        }

        /// <summary>
        /// Raises the height by the squared 3D distance divided by twice 6370000. A point 1000 m
        /// away horizontally at zero height gains about 0.0785 m. ToTopocentric ignores the
        /// returned value and uses only the changed point.
        /// </summary>
        private double AddCurvatureCorrection(ref coord point)
        {
            double correction = (point.x * point.x + point.y * point.y + point.z * point.z) / 2.0 / 6370000.0;

            point.z = point.z + correction;
            return correction;
        }

        private coord ToTopocentric(coord latLonAlt)
        {
            double scale;

            coord dxyz = new coord();


            coord dllz = new coord();
            //z
            dllz.x = double.NaN;
            //y
            dllz.y = double.NaN;
            //x
            dllz.z = double.NaN;

            if (!referenceSet)
                return dllz;

            // A scale of 1.0 applies the horizontal offsets unchanged.
            scale = 1.0;

            //convert into true cartesian
            Brimeto.Solvarix.Tools.datum7pt.GetXYZFromLatLonAlt(ref dxyz.x, ref dxyz.y, ref dxyz.z, latLonAlt.x, latLonAlt.y, latLonAlt.z);

            //remove the reference offset
            double[] delta = { (dxyz.x - referenceCartesian.Coordinates.x), (dxyz.y - referenceCartesian.Coordinates.y), (dxyz.z - referenceCartesian.Coordinates.z) };

            // Row 1 of the rotation matrix produces x, row 0 produces y and row 2 produces z from
            // the cartesian difference.
            dllz.x = delta[0] * rotation[1, 0] + delta[1] * rotation[1, 1] + delta[2] * rotation[1, 2];
            dllz.y = delta[0] * rotation[0, 0] + delta[1] * rotation[0, 1] + delta[2] * rotation[0, 2];
            dllz.z = delta[0] * rotation[2, 0] + delta[1] * rotation[2, 1] + delta[2] * rotation[2, 2];

            this.AddCurvatureCorrection(ref dllz);

            // Moves the local offsets onto the reference plane. x is added to E, y is negated
            // before it is added to N, and z is added to the reference height.
            dllz.x = scale * dllz.x + referencePlane.Coordinates.E;
            dllz.y = -scale * dllz.y + referencePlane.Coordinates.N;
            dllz.z = dllz.z + referencePlane.Coordinates.z;

            return dllz;
        }
    }
}
