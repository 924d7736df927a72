namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Extensions include the leading dot, so they can be joined straight onto a file name.
    /// </summary>
    public static class Extensions
    {
        // Json file formats
        public const string JxlExt = ".jxl";
        public const string GgfExt = ".ggf";

        // Legacy file formats
        // .sgf for production and loaded XLSurveyReport; .dat for loading anything created by any incarnation from "Geodesy32" onwards
        public const string SgfExt = ".sgf";
        public const string DatExt = ".dat";

        //Coordinate system file format
        public const string PjgExt = ".pjg";

        // Diagnostic file formats
        public const string DgfExt = ".dgf";
    }
}
