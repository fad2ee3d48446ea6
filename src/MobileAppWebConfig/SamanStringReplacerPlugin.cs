/*
 * Converts text by taking its Windows-1252 bytes and passing them to
 * SamanConverter.SamanToUnicode; a null result or any exception, including one from null input,
 * yields an empty string.
 */
using System.Text;
using SPPC.CPConverter;

namespace MobileAppWebConfig
{
    public static class SamanStringReplacerPlugin
    {
        public static string Replace(string input)
        {
            SamanConverter converter = new SamanConverter();
            try
            {
                string value = converter.SamanToUnicode(Encoding.GetEncoding(1252).GetBytes(input));
                if (value == null)
                {
                    value = "";
                }

                return value;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
