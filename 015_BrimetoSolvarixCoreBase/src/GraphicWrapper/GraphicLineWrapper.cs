/*
 * Wraps a graphics line so that its bounding box can be rebuilt from the positions of the free
 * nodes that the base wrapper tracks. RecalcBounds reads each node through the base class's store
 * and writes the result into the line's own bound.
 */
using System.Reflection.Emit;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Tools;


using LineType = Brimeto.Solvarix.Core.Model.Storage.graphicsline;



namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public class GraphicLineWrapper : BaseGraphicsWrapper
    {
        private graphicsline _line;

        #region ctors

        public GraphicLineWrapper()
        {
            WT = WrapperType.Line;
        }

        /// <summary>
        /// The explicit cast throws if the graphics object is not a graphicsline, while null passes
        /// through and leaves _line null.
        /// </summary>
        public GraphicLineWrapper(graphics lineObject)
            : base(lineObject)
        {
            WT = WrapperType.Line;
            _line = (graphicsline)lineObject;
        }
        #endregion

        #region properties

        public override graphics GraphicElement
        {
            set
            {
                // Setting null clears _line but skips the base setter, so the base keeps its
                // previous element.
                _line = (graphicsline)value;
                if (_line != null)
                {
                    base.GraphicElement = value;
                }
            }
        }

        #endregion

        #region overrides


        /// <summary>
        /// If no node resolves to a free node, the existing bound is left untouched.
        /// </summary>
        public override void RecalcBounds()
        {
            bool first = true;
            foreach (int item in _nodes)
            {
                freenode node = (freenode)_store.NODE_GetData(item, PointType.FreeNode);
                if (node != null)
                {
                    // The first node found seeds both min and max with its coordinates, so the box
                    // starts from a real point and not from an old value. Every later node is
                    // passed to update.
                    if (first)
                    {
                        first = false;
                        _line.bound.setmin(node.c.x, node.c.y, node.c.z);
                        _line.bound.setmax(node.c.x, node.c.y, node.c.z);
                    }
                    else
                    {
                        _line.bound.update(node.c);
                    }
                }
            }
        }

        #endregion

    }



}
