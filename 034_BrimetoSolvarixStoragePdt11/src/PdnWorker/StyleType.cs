namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    /// <summary>
    /// Kind of a style record in the project file; stored as an int before the record.
    /// </summary>
    public enum StyleType
    {
        Point,
        Text,
        PolyLine,
        Area
    }
}
