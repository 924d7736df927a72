namespace Brimeto.Solvarix.Core.Model.Storage
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimeto.Solvarix.Core.Model.TypesAndEnums;


    /// <summary>
    /// dtm object
    /// </summary>
    public partial class dtm0
    {
        /// <summary>
        /// Epsilon value for calculation.
        /// </summary>
        public double eps = 0.000001;

        /// <summary>
        /// This is the absolute minimum interval that DynamicIndexLevels will use.
        /// </summary>
        public double absoluteminimuminterval = 0.001;

        /// <summary>
        /// New mode is enabled.
        /// </summary>
        public bool NewStyle = false;

        public int dV = 10000;
        public int dT = 20000;
        public double tol = 0.0001;

        /// <summary>
        /// max triangles in DTM.
        /// </summary>
        public int maxTriStored = 0;

        /// <summary>
        /// max vertices in DTM.
        /// </summary>
        public int maxVertStored = 0;

        /// <summary>
        /// starting position for vertexes in DTM.
        /// </summary>
        public int StartVertices = 0;

        /// <summary>
        /// starting position for triangles in DTM.
        /// </summary>
        public int StartTriangles = 0;

        /// <summary>
        /// max vertices in DTM.
        /// </summary>
        public int MaxVertices = 0;

        /// <summary>
        /// max triangles in DTM.
        /// </summary>
        public int MaxTriangles = 0;

        /// <summary>
        /// Vertex array.
        /// </summary>
        public coord[] Vertex = null;

        /// <summary>
        /// Triangle array.
        /// </summary>
        public dTriangle[] Triangle=null;

        /// <summary>
        /// Minimum level.
        /// </summary>
        public double levelmin;
     
        /// <summary>
        /// if true draws nodes.
        /// </summary>
        public  bool drawnodes=false;
        
        /// <summary>
        /// Represents the Node indices.
        /// </summary>
        public List<int> NodeIndices = new List<int>(0);

        /// <summary>
        /// Represents the levels.
        /// </summary>
        public List<double> levels = new List<double>();
        public double IndexLevelInc = 1.0;
        public List<double> Indexlevels = new List<double>();
        public double levelmax = 1.0;
        public double levelstep = 0.01;
        public int tr = 255;
        public int br;
        public int bg;
        public int bb;
        public int tb = 255;
        public int tg;
        public bool refresh = true;
        public bool loadrefresh = false;
        public bool userandom = false;

        public bool partbuildmode= true;
        public Random rand = new Random();
        public rboxrec limits;

        /// <summary>
        /// Number of triangles.
        /// </summary>
        public int tTris;

        /// <summary>
        /// Number of vertices.
        /// </summary>
        public int tPoints;

        public void Modernise()
        {
            // This statement initiates the conversion of older styled patches.
            if (NewStyle == false)
            {
                // The thresholds carry a small margin such as 0.11 or 1.01, so a stored contour
                // step like 0.1 or 1.0 that has slight rounding error still picks its intended
                // index step.
                if (levelstep < 0.11)
                {
                    CreateIndexLevels(1.0);
                }
                else if (levelstep < 0.51)
                {
                    CreateIndexLevels(5.0);
                }
                else if (levelstep < 1.01)
                {
                    CreateIndexLevels(10.0);
                }
                else if (levelstep < 5.01)
                {
                    CreateIndexLevels(50.0);
                }
                else if (levelstep < 11.01)
                {
                    CreateIndexLevels(100.0);
                }
                else if (levelstep < 50.01)
                {
                    CreateIndexLevels(500.0);
                }
                else if (levelstep < 100.01)
                {
                    CreateIndexLevels(1000.0);
                }
                else if (levelstep < 500.01)
                {
                    CreateIndexLevels(5000.0);
                }
                else if (levelstep < 1000.01)
                {
                    CreateIndexLevels(10000.0);
                }
                else
                {
                    CreateIndexLevels(100000.0);
                }
                // Set only after the levels are rebuilt, so the conversion runs once for each
                // object.
                NewStyle = true;
            }
        }

        /// <summary>
        /// Creates the index levels from the DTM.
        /// </summary>
        /// <param name="indexstep"></param>
        public void CreateIndexLevels(double indexstep)
        {
            double level = 0.0; // 'used for looping
            double maxlevel;
            double minlevel;
            // Any earlier levels are always discarded, even when the limits give an empty range.
            Indexlevels.Clear();
            double lv;
            // A step of 0.05 or less, or NaN, falls back to IndexLevelInc. The next line then
            // raises any result below 0.1 to 0.1, so the loop always moves forward.
            if (!(indexstep > 0.05)) { indexstep = IndexLevelInc; }
            if (indexstep < 0.1) { indexstep = 0.1; }
            // Casting to int truncates toward zero, so for positive heights this rounds down to a
            // whole number of steps and for negative heights it rounds up. With step 5, min z 12.3
            // gives 10 and min z -12.3 gives -10.
            lv = (int)(limits.mincoord.z / indexstep) * indexstep; //make it an integer number of steps
            // One step is added after truncation so the top level sits above the highest point.
            // With step 5 and max z 47.9 this gives (9 + 1) * 5 = 50.
            maxlevel = ((int)(limits.maxcoord.z / indexstep) + 1) * indexstep;
            minlevel = lv;
            // Levels are built by repeated addition, so floating rounding can build up and the
            // last level may be dropped when it lands just above maxlevel.
            for (level = minlevel; level <= maxlevel; level += indexstep)
            {
                Indexlevels.Add(level);
            }
        }

        /// <summary>
        /// Smallest value..
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        private double Smallest(double first, double second)
        {
            if (first < second) return first;
            return second;
        }

        /// <summary>
        /// Greatest value.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        private double Greatest(double first, double second)
        {
            if (first > second) return first;
            return second;
        }

        /// <summary>
        /// Returns the horizontal area.
        /// </summary>
        /// <param name="P1"></param>
        /// <param name="P2"></param>
        /// <param name="P3"></param>
        /// <returns></returns>
        public double CalcHorizontalArea2(coord P1, coord P2, coord P3)
        {
            double area;
            // This is half the absolute cross product, so it does not depend on vertex order. For
            // (0,0), (2,0), (0,2) it gives 2.
            area = Math.Abs((P1.x * (P2.y - P3.y) + P2.x * (P3.y - P1.y) + P3.x * (P1.y - P2.y)) / 2.0);

            return area;
        }

        /// <summary>
        /// Match the areas.
        /// </summary>
        /// <param name="tri1"></param>
        /// <param name="tri2"></param>
        /// <param name="tri3"></param>
        /// <param name="tp"></param>
        /// <returns></returns>
        public bool AreasMatch(coord tri1, coord tri2, coord tri3, coord tp)
        {
            double totalarea;
            double area23;
            double partarea;
            double area13;
            double area12;
            // A degenerate triangle with zero area matches any point that is collinear with its
            // edges.
            totalarea = CalcHorizontalArea2(tri1, tri2, tri3);

            #region calculate area of 3 constituent triangles with tp as the vertex
            area23 = CalcHorizontalArea2(tri1, tri2, tp);
            area13 = CalcHorizontalArea2(tri1, tri3, tp);
            area12 = CalcHorizontalArea2(tri2, tri3, tp);
            #endregion calculate area of 3 constituent triangles with tp as the vertex

            partarea = area23 + area13 + area12;
            // The three sub-areas add up to the full area only when tp lies inside the triangle or
            // on its edge. A point outside gives a larger sum. The tolerance is absolute, so it
            // behaves differently for very large and very small triangles.
            return Math.Abs(partarea - totalarea) < 1e-07;
        }
        

        #region Geometry_Methods
        /// <summary>
        /// Index of the first triangle whose horizontal area holds testpoint (AreasMatch), or -1.
        /// Triangles are counted from 1 up to tTris.
        /// </summary>
        public int GetEnclosingTriangleIndex(coord testpoint)
        {
            if (Triangle == null || Vertex == null)
            {
                return -1;
            }
            for (int i = 1; i <= tTris && i < Triangle.Length; i++)
            {
                if (AreasMatch(Vertex[Triangle[i].vv0], Vertex[Triangle[i].vv1], Vertex[Triangle[i].vv2], testpoint))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Gets a list of coordinates of the DTM Triangle.
        /// </summary>
        /// <param name="testpoint"></param>
        /// <returns></returns>
        public List<coord> GetCoordsOfDTMtriangle(coord testpoint)
        {
            int i; // .. used globally a handful of times, generally as a temporary value
            List<coord> cpoints = new List<coord>(); //store points from triangle
            i = GetEnclosingTriangleIndex(testpoint);
            // An index of 0 is treated like no match, so triangle 0 is never returned and the list
            // stays empty.
            if (i > 0) //add to list of points
            {
                cpoints.Add(Vertex[Triangle[i].vv0]);
                cpoints.Add(Vertex[Triangle[i].vv1]);
                cpoints.Add(Vertex[Triangle[i].vv2]);
            }
            return cpoints;
        }

        /// <summary>
        /// Calculates the level.
        /// </summary>
        /// <param name="P1"></param>
        /// <param name="P2"></param>
        /// <param name="P3"></param>
        /// <param name="TP"></param>
        /// <returns></returns>
        public double CalcLevel(coord P1, coord P2, coord P3, coord TP) 
        {
            double x1, x2, x3; //local values
            double y1, y2, y3; //local values
            double z1, z2, z3; //local values

            #region setup values
            x1 = P1.x;
            x2 = P2.x;
            x3 = P3.x;
            y1 = P1.y;
            y2 = P2.y;
            y3 = P3.y;
            z1 = P1.z;
            z2 = P2.z;
            z3 = P3.z;
            #endregion

            double a2, b2, c2, dd;
            double result;

            // a2, b2 and c2 are the normal of the plane through the three points, and dd is its
            // offset. The height comes from solving a2*x + b2*y + c2*z + dd = 0 for z.
            a2 = y1 * (z2 - z3) + y2 * (z3 - z1) + y3 * (z1 - z2);
            b2 = z1 * (x2 - x3) + z2 * (x3 - x1) + z3 * (x1 - x2);
            c2 = x1 * (y2 - y3) + x2 * (y3 - y1) + x3 * (y1 - y2);

            dd = -(x1 * (y2 * z3 - y3 * z2) + x2 * (y3 * z1 - y1 * z3) + x3 * (y1 * z2 - y2 * z1));
            // c2 is twice the signed horizontal area, so a triangle that is vertical or degenerate
            // in plan divides by zero and gives infinity or NaN.
            result = (0.0 - a2 * TP.x - b2 * TP.y - dd) / c2;
            return result;
        }
        #endregion
    }
}
