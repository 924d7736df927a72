namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Class to hold items for the main list.
    /// mainlistitem objects are created when deserialised by JsonConvert through the constructor.
    /// mainlistitem objects are created and loaded onto main lists ready for display to the user.
    /// A mainlistitem is created for each instance of Name, Value and possibly  StdDev in Statistics object in solvarix file and for each second from this collection in the querylog object.
    /// </summary>
    public class mainlistitem
    {
        /// <summary>
        /// Starts empty so name is never null unless the constructor is passed null.
        /// </summary>
        public string name=string.Empty;
        public double value;
        public double stddev;

        /// <summary>
        /// Constructor used to create the object for deserialisation by JsonConvert
        /// </summary>
        public mainlistitem(string Name, double Value, double StdDev)
        {
            name = Name;
            value = Value;
            // A missing StdDev in the JSON arrives here as zero.
            stddev = StdDev;
        }
    }
}
