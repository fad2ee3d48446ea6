// Stand-in for the vendor's Saman code-page converter, whose Saman table cannot be had: it decodes
// the bytes with the Persian Windows code page 1256 instead.
using System.Text;

namespace SPPC.CPConverter
{
    public class SamanConverter
    {
        public string SamanToUnicode(byte[] bytes)
        {
            return Encoding.GetEncoding(1256).GetString(bytes);
        }
    }
}
