using System;

namespace Brimeto.Solvarix.unv
{
  /// <summary>
  /// Class with string extension helpers
  /// </summary>
  public static class StringHelper
  {
    /// <summary>
    /// adds quotes around a string
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string Quoted(this string str)
    {
      // Embedded quotes are not escaped. A null string yields two quotes, because concatenation
      // treats null as empty.
      return "\"" + str + "\"";
    }

    /// <summary>
    /// Removes quotes aroud a sttring
    /// </summary>
    public static string UnQuote(this string str)
    {
      // Trim strips every leading and trailing quote, not just one pair, so ""a"" becomes a. A
      // null string throws.
      return str.Trim('"');
    }
  }
}
