using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{

    /// <summary>
    /// Class to hold file information received from TC
    /// </summary>
    public class PMFileInfo
    {
        public string Name = string.Empty;
        public string FullName = string.Empty;

        public long Length;

        public DateTime LastWriteTime;

        public DateTime CreationTime;

        public string PdtFileIdentifier = string.Empty;

        public string PdtFolderIdentifier = string.Empty;

        public string SolvarixRootFolderIdentifier = string.Empty;

        public string TcProjectIdentifier = string.Empty;

        public string Status = string.Empty;

        public string Description = string.Empty;

        public bool IsLocked = false;

        public bool IsReadOnly = false;

    }

    //PM_SectionItems;
    public class PM_SectionItems
    {
        public string Name = "";
        
        public int ID = -1;
        
        public long FilePosition = -1;

        public byte Level;

        public bool IsSection;

        public List<PM_SectionItems> Level2;

        /// <summary>
        /// Builds a top-level entry: level 1, marked as a section.
        /// </summary>
        public PM_SectionItems(string name, long fileposition, int id)
        {
            Name = name;
            IsSection = true;
            FilePosition = fileposition;
            ID = id;
            Level = 1;

            // Level2 is always null at this point in a constructor, so this clear has no effect;
            // the list is only created by AddItem.
            if (Level2 != null) Level2.Clear();
        }

        public PM_SectionItems(byte level, string name, long fileposition, int id)
        {
            Name = name;
            Level = level;
            
            // Only level 1 entries count as sections; any other level is a plain item.
            if (Level == 1) { IsSection = true; }
            else { IsSection = false; }
            FilePosition = fileposition;
            ID = id;
            if (Level2 != null) Level2.Clear();

        }

        public void AddItem(PM_SectionItems item)
        {
            // Creates the child list on first use, so entries without children keep Level2 null
            // and callers must check for it before enumerating.
            if (Level2 == null) { Level2 = new List<PM_SectionItems>(); }

            Level2.Add(item);
        }


    }


    //polarec;
    /// <summary>
    /// polar coordinates
    /// </summary>
    public class polarec
    {
        private double horizontalAngle;

        private double verticalAngle;

        private double distance;

        public double h
        {
            get
            {
                return horizontalAngle;
            }
            set
            {
                // Wraps any finite heading into [0, 360) by whole turns, e.g. -30 becomes 330 and
                // 725 becomes 5. Negative values are lifted by 360 until non-negative, then
                // reduced below 360.
                while (true)
                {
                    if (value < 0)
                    {
                        // Adding one turn at a time means a large negative angle loops many times;
                        // the outer loop repeats until the value is no longer negative.
                        value += 360;
                    }
                    else
                    {
                        while (value >= 360)
                        {
                            value -= 360;
                        }

                        break;
                    }
                }


                horizontalAngle = value;
            }
        }

        public double v
        {
            get
            {
                return verticalAngle;
            }
            set
            {
                verticalAngle = value;
            }
        }

        public double d
        {
            get
            {
                return distance;
            }
            set
            {
                // Negative distances are ignored and leave the previous value in place, so a
                // freshly built polarec keeps 0 when given a negative d.
                if (value >= 0)
                {
                    distance = value;
                }
            }
        }

        /// <summary>
        /// sets values of the polarec-struct
        /// </summary>
        public polarec(double h, double v, double d)
        {
            // Assigning through the properties applies the heading wrap and the non-negative
            // distance rule to constructor input as well.
            this.h = h;
            this.v = v;
            this.d = d;
        }
    }


    //macrorec;
    /// <summary>
    /// handle data as a macro
    /// </summary>
    public partial class macrorec
    {
        /// <summary>
        /// relative to bias
        /// </summary>
        public string name = "";

        /// <summary>
        /// height
        /// </summary>
        public double ht = 1;

        /// <summary>
        /// width
        /// </summary>
        public double wd = 1;

        public double rot;

        public StringAlignment xalign;

        public StringAlignment yalign = StringAlignment.Far;

        /// <summary>
        /// Maps the horizontal alignment to a 1-based fix point: Near is 1, Center is 2, Far is 3,
        /// assuming the enum keeps the order Near, Center, Far.
        /// </summary>
        public int symbolfixpoints
        {
            get
            {
                return (int)xalign + 1;
            }
            set
            {
                switch (value)
                {
                    case 1:
                        xalign = StringAlignment.Near;
                        break;
                    case 2:
                        xalign = StringAlignment.Center;
                        break;
                    case 3:
                        xalign = StringAlignment.Far;
                        break;
                    // Any value outside 1 to 3, including 0 and negatives, falls back to Near, so
                    // reading the property afterwards returns 1.
                    default:
                        xalign = StringAlignment.Near;
                        break;
                }
            }
        }

        /// <summary>
        /// empty constructor
        /// </summary>
        public macrorec()
        {
        }

        /// <summary>
        /// initializes variables to copy of macrorec
        /// </summary>
        public macrorec(macrorec m)
        {
            // Calls copy, which is declared in another part of this partial class.
            copy(m);
        }

        /// <summary>
        /// copy name and dimensions from another macrorec
        /// </summary>
        public void copy(macrorec m)
        {
            name = m.name;
            copydims(m);
        }

        /// <summary>
        /// copy dimensions from another macrorec
        /// </summary>
        public void copydims(macrorec m)
        {
            // The name is not copied, so only size, rotation and both alignments pass from m; m
            // must not be null.
            ht = m.ht;
            wd = m.wd;
            yalign = m.yalign;
            rot = m.rot;
            xalign = m.xalign;
        }
    }


    //satrec
    /// <summary>
    /// includes satellite information
    /// </summary>
    public class satrec
    {
        public sattype type = sattype.unknown;

        public int satno;

        public double azimuth;

        public double elevation;

        public double sigtonoise;

        /// <summary>
        ///  Is satellite in use or not
        /// </summary>
        public bool used;

        /// <summary>
        /// all elements to zero
        /// </summary>
        public satrec()
        {
            // Matches the field defaults; kept so every field starts at zero, false or Unknown.
            satno = 0;
            used = false;
            type = sattype.unknown;
            azimuth = 0.0;
            sigtonoise = 0.0;
            elevation = 0.0;
        }
    }


    //rotaterec
    /// <summary>
    ///  create a structure to hold the rotation information
    /// </summary>
    public struct rotaterec
    {
        /// <summary>
        /// Holds the sine and cosine of the rotation angle together with the origin it turns about.
        /// </summary>
        public double sinang;

        public double cosang;

        public double hypot;

        public double orgx;

        public double orgy;

        /// <summary>
        /// Each value is printed with three decimals for diagnostics, e.g. sin:0.707 cos:0.707.
        /// </summary>
        public override string ToString()
        {
            return "sin:" + sinang.ToString("F3") + " cos:" + cosang.ToString("F3") + " hypt:" + hypot.ToString("F3") + " orgX:" + orgx.ToString("F3") + " orgY:" + orgy.ToString("F3");
        }
    }


    /// <summary>
    /// Context menu item
    /// </summary>
    public class ContextMenuItem
    {
        /// <summary>
        /// Menu  item ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Text of the menu item
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// EventArgs
        /// </summary>
        public GISlocateGFXEventArgs EventArgs { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuItem"/> class with
        /// id, text and event message
        /// </summary>
        /// <param name="id">Id of the menu item</param>
        /// <param name="text">String written to menu item</param>
        /// <param name="e">GISlocateGFXEventArgs</param>
        public ContextMenuItem()
        {
        }

        public ContextMenuItem(int id, string text, GISlocateGFXEventArgs e)
        {
            Id = id;
            Text = text;
            EventArgs = e;
        }
    }
}
