using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Utils;

namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// This is a base class for a point as it is displayed.  It can either
    /// have a list of strings, or a description and three notes
    /// </summary>
    public class pointdatarec
    {
        /// <summary>
        /// This field holds the point number.  If the number is -1, the point number field will display be
        /// the actual string in point_number_string, which is mainly useful for strip and sensor names, or
        /// frame point numbers
        /// </summary>
        public long point_number = -1;
        /// <summary>
        /// This index is set by each displaying window to the node index that has been assigned to the row
        /// containing this pointdatarec.  Thus, if the node is selected, this is the node to show as selected.
        /// </summary>
        public int node_index = -1;
        /// <summary>
        /// This is the point code associated with this point.  Notice that it defaults to an empty string.
        /// This needs to be set to null_string if the node doesn't have any code attached
        /// </summary>
        public string point_code = string.Empty;
        /// <summary>
        /// This could end up being a way to describe a point for this node.  It should correspond to a
        /// pointobject's id, so if this is a node with lots of info, this should end up being added to the
        /// grid.
        /// </summary>
        public string point_key = string.Empty;
        /// <summary>
        /// This is the line that stores note1.  Notice that it defaults to an empty string.
        /// </summary>
        public string note1 = string.Empty;
        /// <summary>
        /// This is the line that stores note2.  Notice that it defaults to an empty string.
        /// </summary>
        public string note2 = string.Empty;
        /// <summary>
        /// This is the line that stores note3.  Notice that it defaults to an empty string.
        /// </summary>
        public string note3 = string.Empty;
        /// <summary>
        /// This might increase performance a little bit if we stored this as a point number.  If so, the customexport start sequence
        /// quit working. THIS STRING version is the form in use, with the full contents
        /// on display.
        /// </summary>
        public string point_number_string = "-1";
        /// <summary>
        /// This is the vector holding the strings that will be used as comments.  Normally, they will get
        /// returned using their set call.  However when the string vector is not empty and returned using
        /// getstring, we will use whatever all the strings are as a comment.
        /// </summary>
        public List<string> strings = new List<string>();
        /// <summary>
        /// This is a placeholder for the basic constructor.
        /// </summary>
        public pointdatarec() { }
        /// <summary>
        /// This constructor provides a way to add a number and a node index when we know this pointdatarec
        /// is associated with a node, but it is not yet valid.
        /// </summary>
        /// <param name="thenumber">
        /// This is the number of the node associated with this record.
        /// </param>
        /// <param name="theindex">
        /// This is the node index for the node associated with this record.
        /// </param>
        public pointdatarec(long thenumber, int theindex)
        {
            this.node_index = theindex;
            // point_number is not set here and stays -1. The display therefore uses this string
            // form, not a numeric point number.
            this.point_number_string = thenumber.ToString();
        }
        /// <summary>
        /// This constructor provides a way to add a number and a node index when we know this pointdatarec
        /// is associated with a string point, but it is not yet valid.
        /// </summary>
        /// <param name="thenumber">
        /// This is the number of the node associated with this record.
        /// </param>
        /// <param name="theindex">
        /// This is the node index for the node associated with this record.
        /// </param>
        public pointdatarec(string thenumber, int theindex)
        {
            this.node_index = theindex;
            // point_number stays -1, so this string is what gets shown. It may be a name rather
            // than a number.
            this.point_number_string = thenumber;
        }
        /// <summary>
        /// This is a complete constructor for the class, used to create a pointdatarec that can then be
        /// copied into the grid.
        /// </summary>
        /// <param name="comp_point_number">
        /// This is the number for this point.  If the number is -1, it means that the
        /// point numberstring should be used to get a number or name
        /// </param>
        /// <param name="comp_point_numberstr">
        /// This is the string for the point number.  If the string doesn't represent
        /// a number, it is a sensor name of frame point number
        /// </param>
        /// <param name="comp_point_code">
        /// This is the point code for this point.
        /// </param>
        /// <param name="comp_note1">
        /// This is the note1 for this point.
        /// </param>
        /// <param name="comp_note2">
        /// This is the note2 for this point.
        /// </param>
        /// <param name="comp_note3">
        /// This is the note3 for this point.
        /// </param>
        /// <param name="comp_strings">
        /// This is the full list of comments for this point.
        /// </param>
        /// <param name="thekey">
        /// This is the object key for
        /// the mraw objecttype to get min,max, summary, stdev, etc.
        /// </param>
        /// <param name="theindex">
        /// This is the node index for the node that contains this point
        /// </param>
        public pointdatarec(long comp_point_number, string comp_point_numberstr, string comp_point_code,
            string comp_note1, string comp_note2, string comp_note3, List<String> comp_strings, string thekey,
            int theindex)
        {
            // point_number and point_number_string are stored independently. Which one is
            // displayed depends on point_number being -1, as described for the field.
            this.point_number = comp_point_number;
            this.note1 = comp_note1;
            this.point_key = thekey;
            this.note2 = comp_note2;
            this.point_number_string = comp_point_numberstr;
            // The entries are added to this record's own list, so later adding or removing in
            // comp_strings does not change this record. Null entries are kept as they are here,
            // unlike in copyfrom. A null comp_strings leaves the list empty.
            if (comp_strings != null)
            {
                foreach (var x in comp_strings)
                {
                    this.strings.Add(x);
                }
            }
            this.node_index = theindex;
            this.point_code = comp_point_code;
            this.note3 = comp_note3;
        }
        /// <summary>
        /// This is called to return a comment string for a point.
        /// </summary>
        /// <param name="strindex">
        /// This is the index for the string needed.
        /// </param>
        /// <returns>
        /// This returns the appropriate string, or an empty string if there is none available for the index.
        /// </returns>
        public string getstring(int strindex)
        {
            // An index at or past the end gives an empty string rather than an error, so callers
            // can ask for more comment lines than exist.
            if (strings != null 
                && strindex < strings.Count)
            {
                return strings[strindex];
            }
            return String.Empty;
        }
        /// <summary>
        /// This is called to copy the contents of the source into this record
        /// </summary>
        /// <param name="source">
        /// This is the other record that needs to be copied into this record.
        /// </param>
        public void copyfrom(pointdatarec source)
        {
            if (source != null)
            {
                point_number = source.point_number;
                node_index = source.node_index;
                point_code = source.point_code;
                // The existing entries are cleared first so the copy replaces them instead of
                // adding to them. If source is null, nothing here runs and the record keeps all
                // its old values.
                strings.Clear();
                // A null source list leaves this record with an empty list rather than a null one.
                if (source.strings != null)
                {
                    foreach (var x in source.strings)
                    {
                        // Null entries in the source become empty strings, so after a copy the
                        // list never holds null.
                        if (x != null)
                        {
                            strings.Add(x);
                        }
                        else
                        {
                            string h = String.Empty;
                            strings.Add(h);
                        }
                    }
                }
                note1 = source.note1;
                note2 = source.note2;
                note3 = source.note3;
                point_key = source.point_key;
                point_number_string = source.point_number_string;
            }
        }
        /// <summary>
        /// This is called to add a comment for a pointdatarec.  The idea is that it keeps a running
        /// tab with the last entry, and if the control is resized, it can offer this up to be seen.
        /// </summary>
        /// <param name="thecomment">
        /// This is the comment to store o nthe stack
        /// </param>
        public void putcomment(string thecomment)
        {
            // Only the first entry is a running slot. Each call replaces strings[0] and leaves
            // every later entry as it is. For example, ["a","b"] followed by putcomment("c") gives
            // ["c","b"]. The first call on an empty list adds the entry.
            int lengthy = strings.Count;
            if (lengthy < 1)
            {
                strings.Add(thecomment);
            }
            else
            {
                // RemoveAt then Insert at 0 keeps the list length unchanged, so the entries after
                // the first keep their positions.
                strings.RemoveAt(0);
                strings.Insert(0, thecomment);
            }
        }
        /// <summary>
        /// This is called to get a node's point code
        /// </summary>
        /// <returns>
        /// Returns a code if the node has a code, and an empty string if it does not.
        /// </returns>
        public string getcode()
        {
            // The stored value is returned as is. It is empty by default, but can be whatever
            // putcode or a copy last set, including null.
            return point_code;
        }
        /// <summary>
        /// This is called to store a node's point code
        /// </summary>
        /// <param name="thecode">
        ///      This is the code to store
        /// </param>
        public void putcode(string thecode)
        {
            // The value is stored unchanged. No check or trimming is done here.
            point_code = thecode;
        }
        /// <summary>
        /// This is called to get the comment for a given pointdatarec
        /// </summary>
        /// <param name="noteindex">
        /// This is the note parameter index that should be returned
        /// </param>
        /// <returns>
        /// Returns a note if the node has a note, and the node is null, and empty string if there is no note.
        /// </returns>
        public string getnote(int noteindex)
        {
            // Any index other than 2 or 3, including 0, 1 and negative values, reads note1.
            // putnote uses the same mapping, so a value stored with an index is read back with
            // that index.
            switch (noteindex)
            {
                case 2:
                    return note2;
                case 3:
                    return note3;
                default:
                    return note1;
            }
        }
        /// <summary>
        /// This is called to store a node's point note
        /// </summary>
        /// <param name="noteindex">
        /// This is the parameter for the note that should be stored.
        /// </param>
        /// <param name="thenote">
        ///      This is the note to store
        /// </param>
        public void putnote(int noteindex, string thenote)
        {
            // Any index other than 2 or 3 writes note1, matching getnote.
            switch (noteindex)
            {
                case 2:
                    note2 = thenote;
                    break;
                case 3:
                    note3 = thenote;
                    break;
                default:
                    note1 = thenote;
                    break;
            }
        }
        /// <summary>
        /// This is called to copy a group of strings from the node.
        /// </summary>
        /// <param name="newstrings">
        /// This is the list of strings comprising the comment to associate with the node.
        /// </param>
        /// <param name="first">
        /// This is the first in the group that should be copied
        /// </param>
        /// <param name="last">
        /// This is the last in the group that should be copied.
        /// </param>
        public void setstringsUNV(ref List<string> newstrings, int first, int last)
        {
            int idx;
            if (strings != null)
            {
                // The previous comment strings are discarded, not appended to, so the result holds
                // only the requested range.
                strings.Clear();
                idx = first;
                // Both first and last are inclusive. For example, first=2 and last=4 copies
                // newstrings[2], [3] and [4], three strings in all. If last is less than first,
                // the loop never runs and the list is left empty.
                while (idx <= last)
                {
                    strings.Add(newstrings[idx]);
                    idx++;
                }
            }
        }

        /// <summary>
        /// returns only the numbers of the point number string
        /// </summary>
        public string strippednumberstring
        {
            get
            {
                // A null number string gives an empty result instead of reaching RemoveNonNumeric.
                if (point_number_string is null)
                {
                    return "";
                }

                // The "-1" marker is returned untouched rather than passed through
                // RemoveNonNumeric. This lets callers still recognise the unset default.
                if (point_number_string == "-1")
                {
                    return point_number_string;
                }
                return pointformat.RemoveNonNumeric(point_number_string);
            }
        }
    }
}
