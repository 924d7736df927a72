/*
 * Holds a list of coordinates for display, along with display data that runs alongside it: labels,
 * colors, line styles and run lengths, plus drawing settings such as radius and pen width. Points
 * come in through the Add methods. Each one appends to the base list and, depending on the method,
 * also to labels, colormap, lineType or sublistMap, so the side lists match up with the points
 * only when callers stick to one way of adding. ClearList and KillFocus empty the base list and
 * all four side lists. GetBound folds every point into a bounding box held in a private field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base 
{
    /// <summary>
    /// base type for a geometry selection from other geometry provider. can be used to select file geometry 
    /// for display from a multiple defining geometry source.
    /// </summary>
    public class focus : List<coord>, IFocus
    {
        public bool highlightmode = false;
        public List<string> labels = new List<string>();
        public List<Kolor> colormap = new List<Kolor>();
        public List<bool> lineType = new List<bool>();
        public List<int> sublistMap = new List<int>();
        public int pentype = 0;
        /// <summary>
        /// The FocusType property casts this value to the FOCUS enum and back; the default of 2 is
        /// used until a constructor or setfocus changes it.
        /// </summary>
        public int ftype = 2;
        public float radius = 5.0f;
        public double bigradius = 20.0;
        public coord centre = new coord(0,0,0);
        public float penwidth = 3.0f;
        public int drawmode;
        bool showing = true;
        bool directionshown;
        bool forcodes;
        coord lastpoint;
        public pathtype pthtype = pathtype.PATH;
        public int branchpoint = -1;
        public double circrad = 1.0;
        rboxrec bbox;
        graphics forfocuscode = null;
        public focus() { }
        public focus(int ftipe) { ftype = ftipe; }
        public focus(int ftipe,bool forcodes){ftype = ftipe;this.forcodes = forcodes;}
        public void setfocus(int ftipe)
        {
            this.ftype = ftipe;
        }
        public FOCUS FocusType 
        {
            // An enum cast does no range check, so any int stored in ftype comes back as a FOCUS
            // value, even one the enum does not define.
            get { return (FOCUS)ftype; }
            set { ftype = (int)value;}
        }
        public List<coord> FocusElements
        {
            // Returns this object, not a copy, so changes made through FocusElements change the
            // focus itself.
            get {return this; }
        }
        /// <summary>
        /// Only used with Dialog Graphics
        /// </summary>
        public List<string> FocusTexts
        {
            get { return labels; }
        }
        /// <summary>
        /// Only used with Dialog Graphics
        /// </summary>
        public bool HightLightMode
        {
            get { return highlightmode; }
        }
        /// <summary>
        /// Only used with Dialog Graphics
        /// </summary>
        public List<Kolor> FocusColorMap
        {
            get { return colormap; }
        }
        /// <summary>
        /// Only used with Dialog Graphics
        /// </summary>
        public List<int> SublistMap
        {
            get { return sublistMap; }
        }
        /// <summary>
        /// Only used with Dialog Graphics
        /// </summary>
        public List<bool> LineType
        {
            get { return lineType; }
        }
       public float FocusRad
        {
            get { return radius; }
        }
        public double CircRad
        {
            get { return circrad; }
            set { circrad = value; }
        }

        public void GetBound()
        {
            // With no points, bbox keeps whatever box it already held.
            if (Count < 1)
            {
                return;
            }
            RectangleBoxModel bx = ModelTransistion.Parser.Parse(bbox);
            bx = Mathematics.SolvarixCogo.setboundbox();
            // Each point is converted to the model type and widened into the box by
            // updateboundbox; the final box is converted back and stored in bbox.
            for (int i = 0; i < Count; i++)
            {
                bx=Mathematics.SolvarixCogo.updateboundbox(bx, ModelTransistion.Parser.Parse(this[i]));
            }
            bbox = ModelTransistion.Parser.Parse(bx);
        }

        public void directioncancel()
        {
            directionshown = false;
        }
       
        /// <summary>
        /// Only the lists are emptied; highlightmode, the drawing settings and the stored graphics
        /// stay as they are.
        /// </summary>
        public void ClearList()
        {
            labels.Clear();
            colormap.Clear();
            Clear();
            lineType.Clear();
            sublistMap.Clear();
        }
        /// <summary>
        /// Only the last label and the last point are removed; colormap, lineType and sublistMap
        /// keep their last entries.
        /// </summary>
        public void ClearLastOne()
        {
            if (labels.Count > 0)
            {
                labels.RemoveAt(labels.Count - 1);
            }
            if (this.Count > 0)
            {
                RemoveAt(this.Count - 1);
            }
        }
        /// <summary>
        /// Returns the index of the new point, for example 0 on an empty focus; an empty label is
        /// added so labels keeps one entry per point.
        /// </summary>
        public int AddCoordinate(coord value)
        {
            this.labels.Add(string.Empty);
            this.Add(value);
            return this.Count-1;
        }
        public int AddWithLabel(coord value,string lbl)
        {
            this.labels.Add(lbl);
            this.Add(value);
            return this.Count - 1;
        }
        public int AddWithColor(coord value, Kolor col)
        {
            labels.Add(string.Empty);
            colormap.Add(col);
            Add(value);
            return this.Count - 1;
        }

        /// <summary>
        /// Adds one color, one line type and one count for each run, not for each point, and adds
        /// no labels. For example, runs of 3 and 4 points give sublistMap [3, 4], two colormap
        /// entries and seven points.
        /// </summary>
        public void AddRangeWithColor(List<coord> coords, Kolor color, bool bold)
        {
            this.colormap.Add(color);
            this.lineType.Add(bold);
            this.sublistMap.Add(coords.Count);
            this.AddRange(coords);
        }
        public int AddWithColorAndLabel(coord value, Kolor col, string lbl)
        {
            labels.Add(lbl);
            colormap.Add(col);
            Add(value);
            return this.Count - 1;
        }
        /// <summary>
        /// Turns highlightmode on, and nothing in this class turns it off again; highlighted points
        /// get red and the rest get gray.
        /// </summary>
        public int AddinHightLightMode(coord value, bool hilite,string lbl)
        {
            labels.Add(lbl);
            highlightmode = true;
            Kolor col = hilite ? Kolor.Red : Kolor.Gray;
            colormap.Add(col);
            Add(value);
            return this.Count - 1;
        }
        public void flush()
        {

        }
        public void KillFocus()
        {
            Clear();
            colormap.Clear();
            labels.Clear();
            lineType.Clear();
            sublistMap.Clear();
        }
        /// <summary>
        /// Keeps a reference to the graphics object until ClearGraphic sets it back to null.
        /// </summary>
        public void InsertGraphic(graphics gr)
        {
            forfocuscode = gr;
        }
        public void ClearGraphic()
        {
            forfocuscode = null;
        }


    }
}
