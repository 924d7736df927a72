/*
 * Numbers the map's search and pick modes from 3 to 109. Every member is assigned explicitly, so
 * the list can be reordered, but a new member needs a number not yet taken. The names cover
 * picking and moving items, identify queries (17-24), altering items (29-32), GIS record work
 * (41-47, 87, 109), splitting and status changes on graphics and points.
 */
using System.Linq;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum Searchmode
    {
        /// <summary>
        /// Numbering starts at 3, so an unassigned Searchmode field holds 0, which matches no
        /// member. Enum.IsDefined reports false for it, and ToString prints "0".
        /// </summary>
        SEARCH_NONE = 3,
        SEARCH_GRAPHICS = 4,
        SEARCH_POINTS = 5,
        SEARCH_DRAGAREA = 6,
        SEARCH_THEOPOS = 7,
        SEARCH_ROPOS = 8,
        SEARCH_ERASEPART = 9,
        SEARCH_ADJUSTMACRO = 10,
        SEARCH_ADJUSTCURVE = 11,
        SEARCH_MOVEGRAPHICS = 12,
        SEARCH_MOVETOPOINT = 13,
        SEARCH_AUTOOFFSET = 14,
        SEARCH_MANUALOFFSET = 15,

        SEARCH_LAYEROFFSET = 16,

        SEARCH_IDDIST = 17,
        SEARCH_IDDISTFROM = 18,
        SEARCH_IDCOORD = 19,
        SEARCH_IDAREA = 20,
        SEARCH_IDBEARING = 21,
        SEARCH_IDANGLE = 22,
        SEARCH_IDMETHOD = 23,
        SEARCH_IDITEM = 24,

        SEARCH_CONVERGE = 25,

        SEARCH_SURFNODE = 26,
        SEARCH_ANCHORSYMBOL = 27,

        SEARCH_COPYITEM = 28,

        SEARCH_ALTERLEVEL = 29,
        SEARCH_ALTERLAYER = 30,
        SEARCH_ALTERCOORD = 31,
        SEARCH_ALTERMETHOD = 32,

        SEARCH_RESECTION = 33,

        SEARCH_RELOCATE = 34,

        SEARCH_SETOUT = 35,

        SEARCH_SECTIONSTART = 36,
        SEARCH_SECTIONEND = 37,

        SEARCH_ADJUSTMETHOD = 38,

        SEARCH_TRAVTHEOPOS = 39,
        SEARCH_TRAVROPOS = 40,

        // Extra search modes added for GIS record editing
        SEARCH_GISPICKGRAPHIC = 41,
        SEARCH_GIS = 42,
        SEARCH_GISEDITRECORD = 43,
        SEARCH_GISDELETERECORD = 44,
        SEARCH_GISPICKGISITEM = 45,

        SEARCH_DIGITIZEPOS = 46,

        SEARCH_GISVIEWRECORD = 47, // When doing a GIS query just to view it...

        SEARCH_PATHTRACE = 48,

        /// <summary>
        /// The a and b variants follow their base at +1 and +2, as EMBANKEDGE (94-96) and
        /// SETOUTTOPOLY (97-99) do too.
        /// </summary>
        SEARCH_AUTOOFFSET2 = 49,
        SEARCH_AUTOOFFSET2a = 50,
        SEARCH_AUTOOFFSET2b = 51,

        SEARCH_ENDNODE = 52,
        SEARCH_CONNECT = 53, // Cut-and-paste/Move Tool Nodes 
        SEARCH_DLLCONNECTIN = 54, // (from other codebase... not 100% certain what's needed) 
        SEARCH_DLLCONNECTOUT = 55,

        SEARCH_AREACALC = 56,

        SEARCH_IDVERIFY = 57,

        SEARCH_REPOS = 58,

        SEARCH_DIFFGPSADD = 59,
        SEARCH_DIFFGPSDEL = 60,
        SEARCH_DIFFGPSBASE = 61,

        /// <summary>
        /// The value 62 is skipped between SEARCH_DIFFGPSBASE (61) and SEARCH_BACKGIS (63).
        /// </summary>
        SEARCH_BACKGIS = 63,
        SEARCH_BACKGISBYTABLE = 64,
        SEARCH_BACKGISBYGRAPHIC = 65,
        SEARCH_AUTOSCAN = 66,

        SEARCH_DIFFGPSBASE2 = 67,

        SEARCH_DIMENSIONS = 68,
        SEARCH_DIMENSIONSBYPTS = 69,
        SEARCH_PICKDIM = 70,

        SEARCH_SPLIT = 71,
        SEARCH_COALESCEATTARGET = 72,
        SEARCH_SPLITATDIST = 73,
        SEARCH_LINETOPOLY = 74,
        SEARCH_ADDCORNER = 75,
        SEARCH_GPSNAV = 76,

        SEARCH_ADDCHAMFER = 77,
        SEARCH_NODEEXTERNAL = 78,

        SEARCH_FOCUS = 79,

        SEARCH_BACKGRAPHICS = 80,
        SEARCH_IDBACKITEM = 81,

        SEARCH_NODEEXTERNALREPLY = 82,

        SEARCH_SPLITATPOINTER = 83,
        SEARCH_SPLITATNODE = 84,
        SEARCH_SPLITATNODE2 = 85,

        SEARCH_FOCUSLINE = 86,

        SEARCH_GISSPLITRECORD = 87,

        SEARCH_NODEEXTERNALREPLYNOTVERIFY = 88,
        
        SEARCH_GRAPHICEXTERNAL = 89,
        
        SEARCH_LINECOORDS = 90,
        
        SEARCH_LEFTBUTTONDOWN = 91,

        SEARCH_NODEEXTERNALNOVERIFY = 92,

        SEARCH_ERASEPOLYLINE = 93,
        
        SEARCH_EMBANKEDGE = 94,
        SEARCH_EMBANKEDGEa = 95,
        SEARCH_EMBANKEDGEb = 96,
        
        SEARCH_SETOUTTOPOLY = 97,
        SEARCH_SETOUTTOPOLYa = 98,
        SEARCH_SETOUTTOPOLYb = 99,
        SEARCH_SETOUTTOLINE = 100,

        SEARCH_SELECTLAYER = 101,

        /// <summary>
        /// Status changes come in triples for graphics (102-104) and points (105-107), and the
        /// plain, RECT and POLY forms differ by one.
        /// </summary>
        SEARCH_GPHALTERSTATUS = 102,
        SEARCH_GPHALTERSTATUSRECT = 103,
        SEARCH_GPHALTERSTATUSPOLY = 104,
        
        SEARCH_PTSALTERSTATUS = 105,
        SEARCH_PTSALTERSTATUSRECT = 106,
        SEARCH_PTSALTERSTATUSPOLY = 107,

        SEARCH_RECALCCURVE = 108,

        SEARCH_GISCHAINOFFSET = 109
    }
}
