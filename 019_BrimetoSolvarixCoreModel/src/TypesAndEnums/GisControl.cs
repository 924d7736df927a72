/*
 * Plain holder that pairs two names with a control type and a database type. The constructor
 * copies its four arguments into public fields, which callers may change afterwards.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    ///<Summary>
    /// Defines a GISDataControl
    ///</Summary>
    public class GisControl
    {
        public string Name;
        public string Name1;
        public GIScontroltype GisControlType;
        public GISdatabaseType GisDatabaseType;

        public GisControl( string name, string name1, GIScontroltype gisControlType, GISdatabaseType gisDatabaseType )
        {
            Name = name;
            Name1 = name1;
            GisControlType = gisControlType;
            GisDatabaseType = gisDatabaseType;
        }
    }
}
