/*
 * Stores a text graphic tagged GRAPHIC3D instead of the plain text tag. Each constructor first
 * runs the matching graphicstext constructor, which sets the text tag, builds textspec and adds
 * any nodes. It then overwrites id, so the final id is always GRAPHIC3D. The number of nodes
 * needed to complete it follows the text mode the base constructor chose.
 */
using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Storage
{
    public class graphicspermstn : graphicstext
    {

        public graphicspermstn()
        {
            // This runs after the base constructor's own id assignment, so this value is the one
            // kept.
            id = GraphicType.GRAPHIC3D;
        }

        public graphicspermstn(IGraphicWrapper graphicWrapper)
            : base(graphicWrapper)
        {
            id = GraphicType.GRAPHIC3D;
        }

        public graphicspermstn(IGraphicWrapper graphicWrapper, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            id = GraphicType.GRAPHIC3D;
        }

        /// <summary>
        /// The base constructor reads m in TEXTBYHEIGHT mode and adds the single node i, matching a
        /// completion count of 1.
        /// </summary>
        public graphicspermstn(IGraphicWrapper graphicWrapper, int i, int layerIndex, int lineStyleIndex, int areaStyleIndex, TypesAndEnums.macrorec m)
            : base(graphicWrapper, i, layerIndex, lineStyleIndex, areaStyleIndex, m)
        {
            id = GraphicType.GRAPHIC3D;
        }

        /// <summary>
        /// The base constructor reads m in TEXTBYHEIGHTANDWIDTH mode and adds nodes i1 and i2,
        /// matching a count of 2.
        /// </summary>
        public graphicspermstn(IGraphicWrapper graphicWrapper, int i1, int i2, int layerIndex, int lineStyleIndex, int areaStyleIndex, TypesAndEnums.macrorec m)
            : base(graphicWrapper, i1, i2, layerIndex, lineStyleIndex, areaStyleIndex, m)
        {
            id = GraphicType.GRAPHIC3D;
        }

        public graphicspermstn(IGraphicWrapper graphicWrapper, int i, int layerIndex, int lineStyleIndex, int areaStyleIndex, TextSpecification tspec)
            : base(graphicWrapper, i, layerIndex, lineStyleIndex, areaStyleIndex, tspec)
        {
            id = GraphicType.GRAPHIC3D;
        }

        /// <summary>
        /// The base constructor reads m in TEXTBYHEIGHTPOSITION mode and adds three nodes, matching
        /// a count of 3.
        /// </summary>
        public graphicspermstn(IGraphicWrapper graphicWrapper, int i1, int i2, int i3, int layerIndex, int lineStyleIndex, int areaStyleIndex, TypesAndEnums.macrorec m)
            : base(graphicWrapper, i1, i2, i3, layerIndex, lineStyleIndex, areaStyleIndex, m)
        {
            id = GraphicType.GRAPHIC3D;
        }

        public override int MinNodesToComplete
        {
            get
            {
                // For example, a spec built from a two-node macrorec has mode
                // TEXTBYHEIGHTANDWIDTH, so this returns 2. Any other mode falls through to 0.
                switch (textspec.Mode)
                {
                    case TextMode.TEXTBYHEIGHT:
                        return 1;
                    case TextMode.TEXTBYHEIGHTANDWIDTH:
                        return 2;
                    case TextMode.TEXTBYHEIGHTPOSITION:
                        return 3;
                }
                return 0;
            }
        }
    }
}
