namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The kind of an element of a polymix graphic. Members are the names the code reads.
    /// </summary>
    public enum PolymixType
    {
        ELEMENT = 0,
        POINT = 1,
        Arc = 2,
        Hotspot = 3,
        SimpleArc = 4,
        Cradle = 5,
        line = 6,
        joint = 7,
        spline = 8,
        polymix_polygon = 9,
        POLYMIX_POLYLINE = 10,
        polymix_point = 11,
        Vertex = 12,
        POLY0 = 13,
        POLY1 = 14,
        lpoly = 15,
        ppoly = 16,
        apoly = 17,
        PolyLine = 18,
        SolidPolygon = 19,
        PolyCurve = 20,
        plus = 21,
        circle = 22,
        pmtSquareoff = 23,
        pmtHalfcircle = 24,
        pmtNone = 25,
        POLYMIX_ARC = 26,
        INST2 = 27,
        INST1 = 28,
        Break = 29,
        Polygon = 30,
    }
}
