namespace Brimeto.Solvarix.Core.Model
{
    public partial class pointformat
    {
        /// <summary>
        /// Keeps only the digits 0-9 of s, in order; null gives an empty string.
        /// </summary>
        public static string RemoveNonNumeric(string s)
        {
            if (s == null)
            {
                return "";
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c >= '0' && c <= '9')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
