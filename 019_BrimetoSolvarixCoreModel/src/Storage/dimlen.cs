using System;

namespace Brimeto.Solvarix.Core.Model.Storage
{
    using System.Runtime.Serialization;
    using Brimeto.Solvarix.Core.Model.Interfaces;
    using Brimeto.Solvarix.Core.Model.Provider;
    using Brimeto.Solvarix.Storage.Core.Types;

    /// <summary>
    /// Summary description for dimlen.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class dimlen : graphicsline
    {
        /// <summary>
        /// How the dimension length is counted with respect to its arrows and other parts.
        /// </summary>
        public enum dimtype
        {
            normal,
            excludesarrows,
            excludesall
        }

        public dimlen() : base() => id = GraphicType.Distance;

        public double measuredlength;

        /// <summary>
        /// sdconst and sdrate both start at zero until the caller sets them.
        /// </summary>
        public double sdconst = 0.0;

        public double sdrate = 0.0;

        /// <summary>
        /// offset from measured line
        /// </summary>
        public double offset = 0;

        /// <summary>
        /// The offset is set before completeDimLen, so the completion step sees the final offset.
        /// </summary>
        public dimlen(IGraphicWrapper graphicWrapper, int i1, int i2, double offset) : base(graphicWrapper, i1, i2)
        {
            id = GraphicType.Distance;
            this.offset = offset;
            GraphicWrapper.completeDimLen();
        }

        public Core.Model.TypesAndEnums.coord ca = new();

        public Core.Model.TypesAndEnums.coord cb = new();

        /// <summary>
        /// Endpoints given as coordinates are turned into node indexes, reusing existing nodes or
        /// creating new ones through the store.
        /// </summary>
        public dimlen(IStore st, IGraphicWrapper graphicWrapper, Core.Model.TypesAndEnums.coord ca, Core.Model.TypesAndEnums.coord cb, double offset) : base(graphicWrapper)
        {
            id = GraphicType.Distance;

            int i1, i2;

            this.offset = offset;

            // get or create nodes for line endpoints - either link to an existing node..
            i1 = st.EnsureNodeExists(ca);
            i2 = st.EnsureNodeExists(cb);

            // now nodes exist with indexes i1 and i2

            this.nodes.Clear(); // clear old entries

            // now new, clear list add nodes in
            nodes.Add(i1);
            nodes.Add(i2);

            GraphicWrapper.completeDimLen();

            // ca and cb are copied so later changes to the caller's coords do not move the stored
            // endpoints; they are set after completeDimLen runs.
            this.ca = new Core.Model.TypesAndEnums.coord(ca);
            this.cb = new Core.Model.TypesAndEnums.coord(cb);
        }
    }
}
