/*
 * Parses a caret-separated definition string into a page number, a title and tag text for one
 * editor page, and offers a tab caption built from them. The constructor splits the text on '^',
 * picks each segment by the key it contains, and keeps the text after that segment's last '='.
 * IsValid and TabPageText read only these parsed values, together with the title, which callers
 * may also set.
 */
using System;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    ///<Summary>
    /// Holds page control information for GIS pages displayed by editors
    ///</Summary>
    public class GISpageinfo
    {
        ///<Summary>The GIS page number</Summary>
        private readonly int pageNumber;

        ///<Summary>The PageTitle read from attributes</Summary>
        private string pageTitle = String.Empty;

        ///<Summary>The TagText read from attributes</Summary>
        private readonly string tagText = String.Empty;

        ///<Summary>
        /// Creates a NEW instance of GISpageinfo for a GIS page which defines text and controls.
        ///</Summary>
        ///<param name="deftext">Text defining the GIS properties, page title and tab header</param>
        public GISpageinfo( string deftext )
        {
            // With null or empty input every field keeps its default: number 0 and empty strings.
            // As a result IsValid is false and TabPageText returns "P0".
            if( string.IsNullOrEmpty( deftext ) )
            {
                return;
            }

            char[] charray = new char[1];
            charray[0] = '^';

            // For example, "^PageNo=3^PageTitle=Main^" splits into "", "PageNo=3",
            // "PageTitle=Main" and "". That is four segments, which passes the check below.
            string[] ssplit = deftext.Split( charray );
            // Text with fewer than two carets gives at most two segments and is ignored
            // completely.
            if( ssplit.Length > 2 )
            {
                // Segments are read in order, so a key that appears twice takes the value of its
                // last occurrence.
                foreach( string s in ssplit )
                {
                    // "PageNo" is tested first, so a segment holding both that key and another one
                    // is read only as a page number.
                    if( s.Contains( "PageNo" ) )
                    {
                        int isx = s.LastIndexOf( '=' );
                        // The last '=' must lie past index 5, the length of "PageNo" minus one. In
                        // "PageNo=3" it sits at 6, so stmp becomes "3".
                        if( isx > 5 )
                        {
                            string stmp = s.Substring( isx + 1 );
                            if( !string.IsNullOrEmpty( stmp ) )
                            {
                                if( stmp.EndsWith( "^" ) )
                                {
                                    stmp = stmp.Substring( 0, stmp.Length - 1 );
                                }
                            }

                            if( !string.IsNullOrEmpty( stmp ) )
                            {
                                // Only leading whitespace is removed, so any trailing spaces stay
                                // in the value.
                                stmp = stmp.TrimStart();
                            }

                            int ipage;
                            // A value that does not parse, such as "abc" or an empty string,
                            // becomes page 0, which makes the page invalid.
                            if( !int.TryParse( stmp, out ipage ) )
                            {
                                ipage = 0;
                            }

                            this.pageNumber = ipage;
                        }
                    }
                    else
                    {
                        if( s.Contains( "PageTitle" ) )
                        {
                            int isx = s.LastIndexOf( '=' );
                            // In "PageTitle=Main" the '=' sits at index 9, which clears the
                            // threshold of 8, so the title becomes "Main".
                            if( isx > 8 )
                            {
                                string stmp = s.Substring( isx + 1 );
                                if( !string.IsNullOrEmpty( stmp ) )
                                {
                                    if( stmp.EndsWith( "^" ) )
                                    {
                                        stmp = stmp.Substring( 0, stmp.Length - 1 );
                                    }
                                }

                                if( !string.IsNullOrEmpty( stmp ) )
                                {
                                    stmp = stmp.TrimStart();
                                }

                                // The title is assigned through its public setter.
                                this.PageTitle = stmp;
                            }
                        }
                        else
                        {
                            // The value stored under the "TabText" key is exposed as TagText.
                            if( s.Contains( "TabText" ) )
                            {
                                int isx = s.LastIndexOf( '=' );
                                if( isx > 6 )
                                {
                                    string stmp = s.Substring( isx + 1 );
                                    if( !string.IsNullOrEmpty( stmp ) )
                                    {
                                        if( stmp.EndsWith( "^" ) )
                                        {
                                            stmp = stmp.Substring( 0, stmp.Length - 1 );
                                        }
                                    }

                                    if( !string.IsNullOrEmpty( stmp ) )
                                    {
                                        stmp = stmp.TrimStart();
                                    }

                                    this.tagText = stmp;
                                }
                            }
                        }
                    }
                }
            }
        }

        ///<Summary>
        /// If true the GISpageinfo is valid.
        ///</Summary>
        public bool IsValid
        {
            // Only a positive page number counts as valid, so pages that are missing, unparsable
            // or zero or negative are rejected.
            get { return (this.Number > 0); }
        }

        ///<Summary>
        /// GIS page number.
        ///</Summary>
        public int Number
        {
            get { return this.pageNumber; }
        }

        ///<Summary>
        /// GIS page title.
        ///</Summary>
        public string PageTitle
        {
            get { return this.pageTitle; }
            set { this.pageTitle = value; }
        }

        ///<Summary>
        /// The text which should be displayed in Tabs.
        ///</Summary>
        public string TabPageText
        {
            get
            {
                // The caption falls back in order: the title, then the tag text, then "P" followed
                // by the number, for example "P3" when both texts are empty.
                if( !string.IsNullOrEmpty( this.PageTitle ) )
                {
                    return this.PageTitle;
                }

                if( !string.IsNullOrEmpty( this.TagText ) )
                {
                    return this.TagText;
                }

                return "P" + this.Number;
            }
        }

        ///<Summary>
        /// GIS page tag
        ///</Summary>
        public string TagText
        {
            get { return this.tagText; }
        }
    }
}
