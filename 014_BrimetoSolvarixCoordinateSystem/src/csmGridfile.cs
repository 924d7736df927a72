/*
 * Plain property bag pairing a url and file name with a 64-bit size.
 */
using System;

namespace Brimeto.Solvarix.CoordinateSystem
{
  public class csmGridfile
  {
    public string url { get; set; }
    public string file_name { get; set; }
    public Int64 file_size { get; set; }
  }
}
