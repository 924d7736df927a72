/*
 * Wraps a graphics item with coords BC and EC and an optional RP coord whose validity IsArc
 * reports. The second constructor keeps RP only when both distances exceed a small tolerance in
 * magnitude. Otherwise RP stays coord.Invalid.
 */
using System;
using Brimeto.Solvarix.Core.Model.Storage;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class simpleGraphicsNode
    {
        public graphics graphicsNode;
        public coord BC;
        public coord EC;
        public coord RP = coord.Invalid;

        public simpleGraphicsNode(graphics Node,
                                  coord bc,
                                  coord ec)
        {
            graphicsNode = Node;
            BC = bc;
            EC = ec;
        }

        public simpleGraphicsNode(graphics Node,
                                  coord bc,
                                  coord rp,
                                  coord ec,
                                  double distance1,
                                  double distance2)
        {
            const double eps = 1e-7;

            graphicsNode = Node;
            BC = bc;
            EC = ec;

            // For example, distance1 0.5 with distance2 5e-8 fails this check, so RP keeps its
            // coord.Invalid default. Negative distances pass the check because their absolute
            // value is tested.
            if (Math.Abs(distance1) > eps && Math.Abs(distance2) > eps)
            {
                RP = rp;
            }
        }

        public bool IsArc()
        {
            return RP.IsValid();
        }
    }
}
