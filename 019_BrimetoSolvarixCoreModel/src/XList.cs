/*
 * Keeps an ordered list of config number and name pairs that can be looked up by position, by
 * number or by name. Lookups by number or name scan from the start and give the first matching
 * position, or -1 when there is none. Reading a position outside the list gives a placeholder pair
 * of -1 and "" instead of throwing. GNSS_obblock pairs its own copy of an observation record with
 * an index.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;


namespace Brimeto.Solvarix.Core.Model
{
	// Create, set, get and manipulate with 'XLIST,NUMBER,NAME' attribute, associating one or more Settings
	// Config Numbers with names.

	public class XList
	{
		/// <summary>
		/// Keeps insertion order and allows duplicate numbers or names, so a removal shifts the
		/// positions of all later entries down by one.
		/// </summary>
		private List<numbername> xlist;
		public XList()
		{
			xlist = new List<numbername>();
		}

		public int GetConfigNumber(int index)
		{
			return GetConfig(index).Number;
		}
		public string GetConfigName(int index)
		{
			return GetConfig(index).Name;
		}
		/// <summary>
		/// An in-range index gives the stored entry itself, so changing its Number or Name changes
		/// the list. Any other index, including -1 from GetIndex, gives a new (-1, "") pair.
		/// </summary>
		public numbername GetConfig(int index)
		{
			if (index >= 0 && index < xlist.Count)
			{
				return xlist[index];
			}
			return new numbername(-1, "");
		}

		/// <summary>
		/// Linear scan, so when numbers repeat only the earliest entry is found.
		/// </summary>
		public int GetIndex(int confignumber)
		{
			for (int i = 0; i < xlist.Count; i++)
			{
				if (xlist[i].Number == confignumber)
				{
					return i;
				}
			}
			return -1; // no data for that Settings config number
		}

		public int GetIndex(string configname)
		{
			for (int i = 0; i < xlist.Count; i++)
			{
				if ((xlist[i].Name == configname) == true)
				{
					return i;
				}
			}
			return -1; // no data for that Settings config number
		}

		public int Count
		{
			get
			{
				return xlist.Count;
			}
		}

		public void Clear()
		{
			xlist.Clear();
		}
		/// <summary>
		/// Gives the new entry's position; for example, the third Add on an empty list gives 2.
		/// </summary>
		public int Add(int confignumber, string configname)
		{
			xlist.Add(new numbername(confignumber, configname));
			return xlist.Count - 1;
		}

		/// <summary>
		/// No bounds check here, so List.RemoveAt throws ArgumentOutOfRangeException for a bad
		/// index.
		/// </summary>
		public void RemoveAtIndex(int index)
		{
			xlist.RemoveAt(index);
		}
		public void RemoveConfig(int confignumber)
		{
			// Only the first entry with this number is removed, and a -1 result leaves the list
			// unchanged.
			int index = GetIndex(confignumber);

			if (index < xlist.Count)
			{
				if (index >= 0)
				{
					xlist.RemoveAt(index);
				}
			}
        }
        public void RemoveConfig(string configname)
        {
            int index = GetIndex(configname);

            if (index < xlist.Count)
            {
                if (index >= 0)
                {
                    xlist.RemoveAt(index);
                }
            }
        }
    }

    // An entry for an Settings configuration (see XList above).
    public class numbername
    {
        int nmbr = -1;
        string nm = "";

        public numbername(int theNumber, string theName)
        {
            nmbr = theNumber;
            nm = theName;
        }

        public int Number
        {
            get
            {
                return nmbr;
            }
            set
            {
                nmbr = value;
            }
        }
        public string Name
        {
            get
            {
                return nm;
            }
            set
            {
                nm = value;
            }
        }
    }


    public class GNSS_obblock
    {
        public calibobsrec theob = new calibobsrec();
        public int xindex = -1;
        /// <summary>
        /// The record is filled from ob through CopyFrom into its own calibobsrec, not stored as
        /// the caller's reference.
        /// </summary>
        public GNSS_obblock(calibobsrec ob, int cxindex)
        {
            theob.CopyFrom(ob);
            xindex = cxindex;
        }
    }


}
