namespace Brimeto.Solvarix.unv
{
  /// <summary>
  /// Default Node Data
  /// </summary>
  public class NodeData
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public NodeData()
    {
      // Name and Code start empty rather than null, so callers can use them before assigning
      // anything.
      Name = string.Empty;
      Code = string.Empty;
      Easting = 0d;
      Northing = 0d;
      Elevation = 0d;
      // A new point counts as two-dimensional, so its zero Elevation is a default rather than a
      // measured height. Callers must clear this flag when they set a real elevation.
      Is2D = true;
    }

    /// <summary>
    /// Name
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Code
    /// </summary>
    public string Code { get; set; }

    /// <summary>
    /// Easting
    /// </summary>
    public double Easting { get; set; }

    /// <summary>
    /// Northing
    /// </summary>
    public double Northing { get; set; }

    /// <summary>
    /// Elevation
    /// </summary>
    public double Elevation { get; set; }

    /// <summary>
    /// Is 2D
    /// </summary>
    public bool Is2D { get; set; }
  }
}
