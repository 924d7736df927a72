namespace Brimeto.Solvarix.Core.Base.Workflows
{
    /// <summary>
    /// Constraint used when moving a node; none means the move is free.
    /// </summary>
    public enum contype
    {
        /// <summary>
        /// Control type not set.
        /// </summary>
        none = 0,
        /// <summary>
        /// Line parallel to given.
        /// </summary>
        parallel = 1,
        /// <summary>
        /// Line normal to given.
        /// </summary>
        normal = 2,
        /// <summary>
        /// Line parallel or normal to given.
        /// </summary>
        oblique = 3,
        /// <summary>
        /// Circle defined by one point.
        /// </summary>
        circle1pt = 4,
        /// <summary>
        /// Circle defined by two points.
        /// </summary>
        circle2pt = 5,
        /// <summary>
        /// Circle defined by three points.
        /// </summary>
        circle3pt = 6,
        /// <summary>
        /// Line defined by my bearing.
        /// </summary>
        bearing = 7,
        /// <summary>
        /// Point on fixed position.
        /// </summary>
        point = 8,
        /// <summary>
        /// Concentric circle defined by center point.
        /// </summary>
        circleselect = 9
    }
}
