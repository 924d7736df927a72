using System.Collections.Generic;
using Android.Graphics;
using OpenTK;
using OpenTK.Graphics.ES30;
using Brimeto.Solvarix.MapView.Core;
using Point = System.Drawing.Point;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// Used for VBO (Vertex Buffer Objects) 
    /// Contains all infos about vbo and visualisation 
    /// https://en.wikipedia.org/wiki/Vertex_buffer_object
    /// </summary>
    public class VBOObject
    {

        #region Constructor

        /// <summary>
        /// Contructor of VBOObject
        /// </summary> 
        public VBOObject()
        {
            // Only lineWidth is set here; every other field keeps its declared initializer, so a
            // new object starts black, fully opaque, rotating with the map and drawn with indices.
            lineWidth = 1.0f;
        }

        /// <summary>
        /// Releases the arrays of the VBOObject
        /// </summary>
        ~VBOObject()
        {
            // The finalizer only drops the managed array references; the GL ids in vaoID,
            // VertexId, IndicsId, TextureId and TextureCoordId are not deleted here, so their
            // owner must release them on the GL thread.
            verticesArray = null;
            texturesArray = null;
            indicesArray = null;
            // offsetPointList has a private setter, so outside this class the list can be filled
            // or cleared but not replaced; after finalization it is null.
            offsetPointList = null;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        ///  // contains the color of the element to render
        /// </summary> 
        public Color color = Color.Black;

        /// <summary>
        /// contains the linewidth of the element to render
        /// </summary> 
        public float lineWidth;

        /// <summary>
        /// Defines, if the element should rotate independent to the current map rotation.
        /// </summary>
        public bool rotateObject = true;

        /// <summary>
        /// Defines, if the element should be drawn with drawArray or drawElements
        /// </summary>
        public bool useDrawArray = false;

        /// <summary>
        /// Defines, if the element should be drawn opaque
        /// </summary>
        public bool drawOpaque = false;

        /// <summary>
        /// contains the opacity of the element to render
        /// </summary> 
        public float opacity = 1.0f;

        /// <summary>
        /// Defines, if the size is fixed or should grow with zoom level.
        /// </summary>
        public bool drawfixedSize = false;

        /// <summary>
        /// Defines, if vertexarrays are enabled or not. (Old devices doesnt always support vbo)
        /// </summary>
        public bool addedVertexAttributs;

        /// <summary>
        /// contains the vaoID element of the element to render
        /// Openn GL Vertex Array Object (can contain vboID, indicsID, textureId etc.)
        /// </summary>
        public uint vaoID = 0;

        /// <summary>
        /// contains the IndicsId element of the element to render
        /// </summary> 
        public uint IndicsId = 0;

        /// <summary>
        /// contains the IndicsLength element of the element to render
        /// </summary> 
        public int IndicsLength = 0;

        /// <summary>
        /// contains the VertexId element of the element to render
        /// </summary> 
        public uint VertexId;

        /// <summary>
        /// contains the TextureId element of the element to render
        /// </summary> 
        public uint TextureId = 0;

        /// <summary>
        /// contains the TextureCoordId element of the element to render
        /// </summary> 
        public uint TextureCoordId = 0;

        /// <summary>
        /// contains the opengTypeArg element of the element to render
        /// </summary> 
        public BeginMode openGLType;

        /// <summary>
        /// contains the graphic element of the element to render
        /// should be '<see langword="string.Empty"/> for all elements wo are not graphic elements
        /// </summary> 
        public string graphicElement = string.Empty;

        /// <summary>
        /// contains the rotation matrix (PointTransformCenter)
        /// </summary> 
        public Matrix4 rotationMatrix = Matrix4.Identity;

        /// <summary>
        /// contains the offsetpoints of the element to render
        /// </summary> 
        public List<Point> offsetPointList { get; private set; } = new List<Point>();

        /// <summary>
        /// Defines, if the element to rendered should use floats instead of ushorts and set the Vertices.
        /// </summary> 
        public bool useFloatVertexElements;

        /// <summary>
        /// Defines, the zoom level of the vbo
        /// </summary>
        public int zoomLevel;

        /// <summary>
        /// original centroid (only used for graphic elements to render, to catch centroid feature
        /// </summary>
        public PlaneCoordinate centroidOriginal;

        /// <summary>
        /// Contains the verticesarray of the vertex (x,y)(x,y)(x,y)...
        /// </summary> 
        public float[] verticesArray;

        /// <summary>
        /// Contains the texturearray of the vertex (x,y)(x,y)(x,y)...
        /// </summary> 
        public ushort[] texturesArray;

        /// <summary>
        /// contains the indicesArray of the element to render (which vertex first)
        /// </summary> 
        public uint[] indicesArray;
        #endregion Properties
    }
}
