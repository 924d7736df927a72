using System.Collections.Generic;
using System.Drawing;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// Class that wraps the vbo buffer objects that are generated when the map
    /// graphics are being packaged.  Each instance of this object is a
    /// single VBO object buffer.
    /// </summary>
    public class VBOImageObject : VBOObject
    {
        public int imagePosX;
        public int imagePosY;
        public int imageOffsetX;
        public int imageOffsetY;
        public int imageWidth;
        public int imageHeight;

        public VBOImageObject()
            : base()
        {

            // int.MaxValue marks position and size as not yet set, while offsets start at 0 so
            // they shift nothing.
            imagePosX = int.MaxValue;
            imagePosY = int.MaxValue;
            imageOffsetX = 0;
            imageOffsetY = 0;
            imageWidth = int.MaxValue;
            imageHeight = int.MaxValue;
        }

    };

    /// <summary>
    /// Class that wraps the vbo buffer objects that are generated when the map
    /// graphics are being packaged.  Each instance of this object is a
    /// single VBO object buffer.
    /// </summary>
    public class VBOTextObject : VBOObject
    {
        public string textValue;
        public float textWidth;
        public float textHeight;
        public int textSize;
        public DrawingTextStyles textStyle;
        public double textScale;

        public VBOTextObject()
            : base()
        {
            textValue = string.Empty;
            // The float fields receive int.MaxValue converted, which rounds to 2147483648f.
            textWidth = int.MaxValue;
            textHeight = int.MaxValue;
            textSize = int.MaxValue;
            textStyle = DrawingTextStyles.None;
            // A scale of 1.0 leaves text sizes unchanged until another scale is set.
            textScale = 1.0;
        }

    };

    /// <summary>
    /// Class that wraps the vbo buffer objects that are generated when the map
    /// graphicsinformation is being packaged.
    /// </summary>
    public class VBOBufferObject
    {
        public string SolvarixID;
        public string Name;
        public int ListIndex;
        public int ObjectLength;
        public double CentroidX;
        public double CentroidY;
        public double CentroidZ;

        public VBOBufferObject()
        {
            SolvarixID = string.Empty;
            // -1 in ListIndex and ObjectLength marks a buffer not yet placed, since 0 is a valid
            // index.
            ListIndex = -1;
            Name = string.Empty;
            ObjectLength = -1;
            CentroidX = 0;
            CentroidY = 0;
            CentroidZ = 0;
        }

    };


    public class VBONodeObject : VBOBufferObject
    {
        public int Nodetype;
        public int NodeTextListIndex;

        public VBONodeObject()
            : base()
        {
            SolvarixID = string.Empty;
            ListIndex = -1;
            Name = string.Empty;
            ObjectLength = -1;
            NodeTextListIndex = -1;
            // A new node starts with Nodetype 1 and no linked text entry (-1).
            Nodetype = 1;
            CentroidX = 0;
            CentroidY = 0;
        }

    };



    /// <summary>
    /// Class that wraps the vbo buffer objects that are generated when the map
    /// graphics are being packaged.  Each instance of this object is a
    /// single VBO object buffer.
    /// </summary>
    public class VBOPointWithGraphicObject : VBOBufferObject
    {
        public List<Point> Pointlist;
        public double Width;
        public double Weight;
        public bool IsEllipse;
        public VBOPointWithGraphicObject()
        {
            SolvarixID = string.Empty;
            ListIndex = -1;
            Name = string.Empty;
            ObjectLength = -1;
            Width = 0;
            Weight = 0;
            CentroidX = 0;
            CentroidY = 0;
            // Starts with an empty list, not null, so this form can be filled by adding points.
            Pointlist = new List<Point>();
            IsEllipse = false;
            CentroidZ = 0;
            Weight = 0;
        }

        ~VBOPointWithGraphicObject()
        {

            Pointlist = null;

        }

        public VBOPointWithGraphicObject(double centroidX, double centroidY, double centroidZ, List<Point> pointlist)
        {
            SolvarixID = string.Empty;
            ListIndex = -1;
            Name = string.Empty;
            ObjectLength = -1;
            Width = 0;
            Weight = 0;
            CentroidX = centroidX;
            CentroidY = centroidY;
            // The caller's list is kept by reference, not copied, so later changes to it show up
            // here.
            Pointlist = pointlist;
            IsEllipse = false;
            CentroidZ = centroidZ;
            Weight = 0;
            Weight = 0;
        }


        /// <summary>
        /// Ellipse form: stores a size instead of points, and ListIndex and ObjectLength start at
        /// -1.
        /// </summary>
        public VBOPointWithGraphicObject(double centroidX, double centroidY, double centroidZ, double width, double height)
        {
            SolvarixID = string.Empty;
            ListIndex = -1;
            Name = string.Empty;
            ObjectLength = -1;
            Width = width;
            CentroidX = centroidX;
            IsEllipse = true;
            CentroidY = centroidY;
            // For an ellipse, Weight holds the height passed in and Pointlist stays null, so check
            // IsEllipse before reading Pointlist.
            Weight = height;
            Pointlist = null;
            CentroidZ = centroidZ;
        }



    };

    /// <summary>
    /// Class that wraps the vbo buffer objects that are generated when the map
    /// graphicsinformation is being packaged. This object is used to identify
    /// a group of vbo buffers that together, form a single Solvarix graphic.
    /// </summary>
    public class VBOGraphicObject
    {
        /// <summary>
        /// The setter is private, so the list instance stays fixed after construction and callers
        /// add to it rather than replace it.
        /// </summary>
        public List<VBOObject> vboGraphicElements { get; private set; }
        public string SolvarixID;
        public string Name;
        /// <summary>Only shown graphics are drawn.</summary>
        public bool Show = true;
        public VBOGraphicObject()
        {
            vboGraphicElements = new List<VBOObject>();
            SolvarixID = string.Empty;
            Name = string.Empty;
        }

        ~VBOGraphicObject()
        {
            vboGraphicElements = null;
        }
    }
}
