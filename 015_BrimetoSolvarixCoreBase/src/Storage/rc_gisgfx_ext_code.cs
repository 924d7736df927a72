/*
 * Serializes GIS graphics and pairs of GIS rows to and from a survey stream. compact_GISGFX holds
 * a graphic type as one byte plus a list of compact coordinates. It writes the byte, the node
 * count, then each node, and its reading constructor consumes them in that same order.
 * compact_GISrowTWIN writes an old row and then a new row, and reads them back in that order.
 */
using System.Collections.Generic;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{

    public class compact_GISGFX
    {
        /// <summary>
        /// Starts as the byte for GraphicType.None, and every constructor overwrites it.
        /// </summary>
        public byte gfxtype = graphicconv.ToByte(GraphicType.None); // converted to byte
        public List<compact_coord> nodelist = new List<compact_coord>(0);

        public compact_GISGFX(GraphicType grtype, List<coord> nodepositions)
        {
            gfxtype = graphicconv.ToByte(grtype);
            foreach (coord p in nodepositions)
            {
                nodelist.Add(new compact_coord(p));
            }
        }

        public compact_GISGFX(GISgraphic GISgfx)
        {
            gfxtype = graphicconv.ToByte(GISgfx.grtype);
            foreach (coord p in GISgfx.nodes)
            {
                nodelist.Add(new compact_coord(p));
            }
        }

        public compact_GISGFX(surveyreader sr)
        {
            int nodecound = 0;
            gfxtype = sr.ReadByte();
            // The count is read once, and the loop then reads exactly that many coordinates. For
            // count 3 it reads three compact coords and returns; a count of 0 or less reads none.
            for (int count = sr.ReadInteger(); ; )
            {
                if (nodecound >= count)
                    return;
                nodelist.Add(sr.ReadCompactCoord());
                ++nodecound;
            }
        }

        public void Write(surveywriter sw)
        {
            sw.Write(gfxtype);
            sw.Write(nodelist.Count);
            foreach (compact_coord node in nodelist)
                sw.WriteCompactCoord(node);
        }
    }

    public class compact_GISrowTWIN
    {
        public compact_GISrow oldGISrow;
        public compact_GISrow newGISrow;

        public compact_GISrowTWIN(compact_GISrow cgrold, compact_GISrow cgrnew)
        {
            oldGISrow = cgrold;
            newGISrow = cgrnew;
        }

        public compact_GISrowTWIN(surveyreader sr)
        {
            oldGISrow = new compact_GISrow(sr);
            newGISrow = new compact_GISrow(sr);
        }

        public void Write(surveywriter sw)
        {
            // Null rows are replaced by empty rows, which are kept on this object. The stream
            // therefore holds two rows for the reading constructor to consume.
            if (oldGISrow == null)
                oldGISrow = new compact_GISrow();
            if (newGISrow == null)
                newGISrow = new compact_GISrow();
            oldGISrow.Write(sw);
            newGISrow.Write(sw);
        }
    }
}
