/*
 * Holds one DTM block as plain settable properties: a limiting box, the level range and step,
 * explicit level lists, and vertex and triangle lists with their counts. Nothing here computes or
 * checks any of them.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Block
{
    /// <summary>
    /// One DTM: its box, contour levels, vertices and triangles.
    /// </summary>
    public class NewDtmBlockModel : BaseBlockModel
    {
        public RectangleBoxModel Limits { get; set; }

        public double LevelMinimum { get; set; }

        public double LevelMaximum { get; set; }

        public double LevelStep { get; set; }

        public List<double> Levels { get; set; }

        public double IndexLevelInc { get; set; }

        public List<double> IndexLevels { get; set; }

        public int TPoints { get; set; }

        /// <summary>
        /// The counts are separate from the lists; nothing keeps TPoints or MaximalVertexStored
        /// equal to Vertex.Count, and the same holds for TTris and Triangle. All lists stay null
        /// until set.
        /// </summary>
        public int MaximalVertexStored { get; set; }

        public List<CoordinateModel> Vertex { get; set; }

        public int TTris { get; set; }

        public int MaximalTriangeleStored { get; set; }

        public List<VertexPointerModel> Triangle { get; set; }
    }
}
