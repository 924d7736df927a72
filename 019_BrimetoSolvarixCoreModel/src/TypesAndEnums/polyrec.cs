using Brimeto.Solvarix.Storage.Core.Types;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// polyrec - record structure used to define a polyline for the GIS layer.
    /// </summary>
    [XmlRootAttribute("polyrec")]
    public partial class polyrec
    {
        /// <summary>
        /// mode - May be pmStraight, pmCentre or pmOffset
        /// </summary>
        [XmlElement("mode")]
        public PolyMode mode;
        /// <summary>
        /// leftoffset - left offset (mode PolyMode.pmOffset only)
        /// </summary>
        [XmlElement("leftoffset")]
        public double leftoffset;
        /// <summary>
        /// rightoffset - right offset (mode PolyMode.pmOffset only)
        /// </summary>
        [XmlElement("rightoffset")]
        public double rightoffset;
        /// <summary>
        /// reflist - list of points that define this polyline. Contains the raw definition points only
        /// </summary>
        [XmlElement("reflist")]
        public List<coord> reflist = new List<coord>();
        /// <summary>
        /// left - List of points offset to the left for each reflist point (mode PolyMode.pmOffset only)
        /// </summary>
        [XmlElement("left")]
        public List<coord> left = new List<coord>();
        /// <summary>
        /// right - List of points offset to the right for each reflist point (mode PolyMode.pmOffset only)
        /// </summary>
        [XmlElement("right")]
        public List<coord> right = new List<coord>();
        /// <summary>
        /// spine - middle line list of points. (mode PolyMode.pmOffset only). Computed from average of left and right
        /// </summary>
        [XmlElement("spine")]
        public List<coord> spine = new List<coord>();
        /// <summary>
        /// align - Alignment - pmlLeft, pmlRight or pmlCentre
        /// </summary>
        [XmlElement("align")]
        public PolyAlign align;
        /// <summary>
        /// Vertical offsets are copied by both constructors like the horizontal ones.
        /// </summary>
        [XmlElement("leftvertoffset")]
        public double leftvertoffset;
        [XmlElement("rightvertoffset")]
        public double rightvertoffset;

        public polyrec()
        {
        }

        /// <summary>
        /// Only the scalar settings are taken from the compact record; all four point lists start
        /// empty and must be filled separately.
        /// </summary>
        public polyrec(compact_polyrec from)
        {
            reflist = new List<coord>();
            left = new List<coord>();
            right = new List<coord>();
            spine = new List<coord>();
            // The casts assume the compact numeric codes match the PolyMode and PolyAlign enum
            // values; an unmatched code gives an unnamed enum value, not an error.
            mode = (PolyMode)from.mode;
            leftoffset = from.leftoffset;
            rightoffset = from.rightoffset;
            align = (PolyAlign)from.align;
            leftvertoffset = from.leftvertoffset;
            rightvertoffset = from.rightvertoffset;
        }

        /// <summary>
        /// Deep copy: every coord is duplicated with new coord(c), so editing points of the copy
        /// leaves the source untouched.
        /// </summary>
        public polyrec(polyrec from)
        {
            mode = from.mode;
            leftoffset = from.leftoffset;
            rightoffset = from.rightoffset;
            align = from.align;
            leftvertoffset = from.leftvertoffset;
            rightvertoffset = from.rightvertoffset;
            // The lists are already created by their field initializers, so Add appends to empty
            // lists; a null list in the source throws here.
            foreach (coord c in from.reflist) this.reflist.Add(new coord(c));
            foreach (coord c in from.left) this.left.Add(new coord(c));
            foreach (coord c in from.right) this.right.Add(new coord(c));
            foreach (coord c in from.spine) this.spine.Add(new coord(c));
        }
    }

    public partial class polyelementrec
    {
        /// <summary>
        /// elementsize - size of element for ruler type elements
        /// </summary>
        public double elementsize = 1.0;

        /// <summary>
        /// style - type of element at this location - PolyelementStyle eADS, eTestStop, etc
        /// </summary>
        [XmlElement("style")]
        public PolyelementStyle style;
        /// <summary>
        /// autoradius - if true use composition fom surrounding polyline's rightrffset, leftoffset
        ///  to compute the left and right display arcs
        /// </summary>
        [XmlElement("autoradius")]
        public bool autoradius;
        /// <summary>
        /// radius - radius for pie on left (mode PolyMode.pmOffset only)
        /// </summary>
        [XmlElement("radius")]
        public double radius = 100;
        /// <summary>
        /// scale - scale for this piewedge
        /// </summary>
        [XmlElement("scale")]
        public double scale = 1.0;
        /// <summary>
        /// theta1 - Angle scaled as a portion of 360 degrees (theta1 = 1/3 (120 degrees) - used by pieArrow
        /// </summary>
        [XmlElement("theta1")]
        public double theta1 = 1.0 / 3.0;
        /// <summary>
        /// theta2 - Angle scaled as a portion of 360 degrees (theta2 = 2/3 (240 degrees) - used by pieArrow
        /// </summary>
        [XmlElement("theta2")]
        public double theta2 = 2.0 / 3.0;

        /// <summary>
        /// Defaults come from the field initializers: radius 100, scale 1, theta1 1/3 and theta2
        /// 2/3 of a full turn.
        /// </summary>
        public polyelementrec()
        {
        }
        /// <summary>
        /// Every field is overwritten, so the defaults from the initializers do not apply to
        /// records built from a compact record.
        /// </summary>
        public polyelementrec(compact_polyelementrec from)
        {
            style = (PolyelementStyle)from.style;
            autoradius = from.autoradius;
            radius = from.radius;
            scale = from.scale;
            theta1 = from.theta1;
            theta2 = from.theta2;
            elementsize = from.elementsize;
        }
        /// <summary>
        /// elementsize carries no XmlElement attribute but is still copied here, so it survives
        /// cloning.
        /// </summary>
        public polyelementrec(polyelementrec from)
        {
            style = from.style;
            autoradius = from.autoradius;
            radius = from.radius;
            scale = from.scale;
            theta1 = from.theta1;
            theta2 = from.theta2;
            elementsize = from.elementsize;
        }
    }
}
