/*
 * Holds public fields that start at fixed values: active and boolValue false, intValue and the
 * three doubles -1, and stringValue empty.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class UnitTestManager
    {
        public bool active;
        public bool boolValue;
        public int intValue = -1;
        public double doubleValue1 = -1.0;
        public double doubleValue2 = -1.0;
        public double doubleValue3 = -1.0;
        public string stringValue = string.Empty;
    }
}
