/*
 * Converts graphic element types to byte codes and back through two mirror switch tables.
 * ToGraphic covers the bytes 0 to 25 and 30 to 44, and ToByte maps each of those types back to the
 * same byte, so a listed type survives a round trip. Anything outside the tables collapses to
 * GraphPoint or to 0. Since 0 is also GraphPoint's own code, an unknown code and a real point
 * cannot be told apart once converted.
 */
using Brimeto.Solvarix.Storage.Core.Types;
using System;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public static class graphicconv
    {
        /// <summary>
        /// The byte selects the graphic type through a fixed table. A new type needs the same
        /// number here and in ToByte, or the round trip breaks.
        /// </summary>
        public static GraphicType ToGraphic(byte b)
        {
            switch (b)
            {
                // Code 0 is GraphPoint, which is also the default at the end of this switch.
                case 0: return GraphicType.GraphPoint;
                case 1: return GraphicType.ScaledPoint;
                case 2: return GraphicType.GraphPolyPolyline;
                case 3: return GraphicType.Areafillpolylin;
                case 4: return GraphicType.Areafillswitch;
                case 5: return GraphicType.Settext;
                case 6: return GraphicType.Magnifytext;
                case 7: return GraphicType.Settextstyle;
                case 8: return GraphicType.Rect;
                case 9: return GraphicType.Scalerect;
                case 10: return GraphicType.Scalerectxy;
                case 11: return GraphicType.Rotatextxy;
                case 12: return GraphicType.Scalerecttext;
                case 13: return GraphicType.Rotscrectxy;
                case 14: return GraphicType.Rotscrectxyonly;
                case 15: return GraphicType.Polyline2;
                case 16: return GraphicType.Drawlinestyle;
                case 17: return GraphicType.Drawpolylinestyle;
                case 18: return GraphicType.Areafillbitmap;
                case 19: return GraphicType.Setpenwidth;
                case 20: return GraphicType.Setpenwidthpolyline;
                case 21: return GraphicType.Setpenclolour;
                case 22: return GraphicType.Setpenclolourlinestyle;
                case 23: return GraphicType.SetBackColour;
                case 24: return GraphicType.SetBackColourlinestyle;
                // The codes jump from 25 to 30, so bytes 26 to 29 have no case and read as
                // GraphPoint.
                case 25: return GraphicType.SetFonttype;
                case 30: return GraphicType.GraphCircle;
                case 31: return GraphicType.Sector;
                case 32: return GraphicType.Tunnelleft;
                case 33: return GraphicType.Tunnelright;
                case 34: return GraphicType.GradArc;
                case 35: return GraphicType.Arc;
                case 36: return GraphicType.Triangle;
                case 37: return GraphicType.Rotangarrow;
                case 38: return GraphicType.Shadowedtunnellft;
                case 39: return GraphicType.Shadowedtunnelriight;
                case 40: return GraphicType.Shadowedbasecurbleft;
                case 41: return GraphicType.Shadowedbasecurbright;
                case 42: return GraphicType.Xsection;
                case 43: return GraphicType.PolylineArc;
                case 44: return GraphicType.Rcd;
                // Bytes 26 to 29 and 45 to 255 all end here. For example, ToGraphic(50) returns
                // GraphPoint, and ToByte then writes it as 0, not 50.
                default: return GraphicType.GraphPoint;
            }
        }
        /// <summary>
        /// Convert the enumerated type to its corresponding byte value (as used in Crd files)
        /// </summary>
        /// <param name="gtype"></param>
        /// <returns></returns>
        public static byte ToByte(GraphicType gtype)
        {
            // Each case is the reverse of one case in ToGraphic; for example, Rcd gives 44, and
            // ToGraphic(44) gives Rcd back.
            switch (gtype)
            {
                case GraphicType.GraphPoint: return 0;
                case GraphicType.ScaledPoint: return 1;
                case GraphicType.GraphPolyPolyline: return 2;
                case GraphicType.Areafillpolylin: return 3;
                case GraphicType.Areafillswitch: return 4;
                case GraphicType.Settext: return 5;
                case GraphicType.Magnifytext: return 6;
                case GraphicType.Settextstyle: return 7;
                case GraphicType.Rect: return 8;
                case GraphicType.Scalerect: return 9;
                case GraphicType.Scalerectxy: return 10;
                case GraphicType.Rotatextxy: return 11;
                case GraphicType.Scalerecttext: return 12;
                case GraphicType.Rotscrectxy: return 13;
                case GraphicType.Rotscrectxyonly: return 14;
                case GraphicType.Polyline2: return 15;
                case GraphicType.Drawlinestyle: return 16;
                case GraphicType.Drawpolylinestyle: return 17;
                case GraphicType.Areafillbitmap: return 18;
                case GraphicType.Setpenwidth: return 19;
                case GraphicType.Setpenwidthpolyline: return 20;
                case GraphicType.Setpenclolour: return 21;
                case GraphicType.Setpenclolourlinestyle: return 22;
                case GraphicType.SetBackColour: return 23;
                case GraphicType.SetBackColourlinestyle: return 24;
                case GraphicType.SetFonttype: return 25;
                // As in ToGraphic, no type is written as 26 to 29; numbering resumes at 30 with
                // GraphCircle.
                case GraphicType.GraphCircle: return 30;
                case GraphicType.Sector: return 31;
                case GraphicType.Tunnelleft: return 32;
                case GraphicType.Tunnelright: return 33;
                case GraphicType.GradArc: return 34;
                case GraphicType.Arc: return 35;
                case GraphicType.Triangle: return 36;
                case GraphicType.Rotangarrow: return 37;
                case GraphicType.Shadowedtunnellft: return 38;
                case GraphicType.Shadowedtunnelriight: return 39;
                case GraphicType.Shadowedbasecurbleft: return 40;
                case GraphicType.Shadowedbasecurbright: return 41;
                case GraphicType.Xsection: return 42;
                case GraphicType.PolylineArc: return 43;
                case GraphicType.Rcd: return 44;
                // Any type not listed above is written as 0, the code of GraphPoint.
                default: return 0;
            }
        }
    }
}
