using System.Linq;
using System.Net.Http.Headers;
using System.Text;

namespace Brimeto.Connect.Client.Common.IO
{
    internal static class HttpHeaderExtensions
    {
        private const string TokenSeparators = "()<>@,;:\\\"/[]?={} \t";

        /// <summary>
        /// Builds a User-Agent product entry; characters that may not stand in an HTTP token
        /// (spaces, slashes, ...) become '_', so platform strings such as "10.0 (x64)" still fit.
        /// </summary>
        public static ProductInfoHeaderValue CreateProductInfoHeader(string productName, string version)
        {
            return new ProductInfoHeaderValue(ToToken(productName), string.IsNullOrEmpty(version) ? null : ToToken(version));
        }

        /// <summary>
        /// Copies every header with its values to the target collection.
        /// </summary>
        public static void CopyTo(this HttpHeaders source, HttpHeaders target)
        {
            foreach (var header in source)
            {
                target.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        private static string ToToken(string value)
        {
            var token = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                token.Append(c <= 32 || c >= 127 || TokenSeparators.Contains(c) ? '_' : c);
            }

            return token.ToString();
        }
    }
}
