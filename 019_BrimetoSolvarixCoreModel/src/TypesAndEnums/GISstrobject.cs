using System;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    ///<Summary>
    /// Defines a simple name,value pair used in GIS control editors for display of non database sourced simple data fields.
    ///</Summary>
    public class GISstrobject : IComparable
    {
        public string name = String.Empty;
        public object value;

        public int sourceindex;

        public GISstrobject( string Name, object Val, int si )
        {
            this.name = Name;
            this.value = Val;
            this.sourceindex = si;
        }

        /// <summary>
        /// Orders items only by source index; the name and value play no part. A null argument or
        /// one of another type throws ArgumentException.
        /// </summary>
        public int CompareTo( object obj )
        {
            GISstrobject grr = obj as GISstrobject;
            if( grr == null )
            {
                throw new ArgumentException( "object is not a GISstrobject!!!" );
            }

            GISstrobject cmppin = grr;

            return this.sourceindex.CompareTo( cmppin.sourceindex );
        }
    }
}
