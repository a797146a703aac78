using System;
using System.Text;

namespace Ralranor.App.Module.VasWebApi.WebApi
{
    public class HttpUrlTools
    {
        //
        // .NET 4.5 URL encoding method switches from RFC1738 to RFC3968 for .NET Framework 4.5
        // This is a copy of the .NET 4.0 RFC1738 implementation which is correct, baring the Unicode
        // issue
        //
        public static string UrlEncode(string str, System.Text.Encoding e = null)
        {
            // A null encoding means UTF-8.
            if (e == null)
            {
                e = Encoding.UTF8;
            }
            if (str == null)
            {
                return null;
            }
            // The encoded output holds only ASCII bytes, so decoding it as ASCII is lossless.
            return Encoding.ASCII.GetString(UrlEncodeToBytes(str, e));
        }

        //
        // Rewritten to work as full replacement for System.Web versions
        //

        internal static char IntToHex(int n)
        {
            // Lowercase hex is used, so 0xAB becomes "ab".
            if (n <= 9)
                return (char)(n + (int)'0');
            else
                return (char)(n - 10 + (int)'a');
        }

        // Set of safe chars, from RFC 1738.4 minus '+'
        internal static bool IsUrlSafeChar(char ch)
        {
            // Only ASCII letters and digits count here. A space is not safe; it is handled
            // separately as "+".
            if (ch >= 'a' && ch <= 'z' || ch >= 'A' && ch <= 'Z' || ch >= '0' && ch <= '9')
                return true;
            switch (ch)
            {
                case '-':
                case '_':
                case '.':
                case '!':
                case '*':
                case '(':
                case ')':
                    return true;
            }
            return false;
        }

        //
        // Helper to encode the non-ASCII url characters only
        //
        internal static byte[] UrlEncode(byte[] bytes, int offset, int count, bool alwaysCreateNewReturnValue)
        {
            byte[] encoded = UrlEncode(bytes, offset, count);
            // The inner method may return the input array itself, so a clone is made when the
            // caller needs a separate buffer.
            return (alwaysCreateNewReturnValue && (encoded != null) && (encoded == bytes))
                ? (byte[])encoded.Clone()
                : encoded;
        }

        internal static byte[] UrlEncode(byte[] bytes, int offset, int count)
        {
            if (!ValidateUrlEncodingParameters(bytes, offset, count))
            {
                return null;
            }
            int cSpaces = 0;
            int cUnsafe = 0;

            // count them first
            for (int i = 0; i < count; i++)
            {
                // Each byte is checked on its own, so every byte of a multi-byte UTF-8 character
                // is escaped.
                char ch = (char)bytes[offset + i];

                if (ch == ' ')
                    cSpaces++;
                // This is different from System.Web
                else if (!IsUrlSafeChar(ch))
                    cUnsafe++;
            }

            // nothing to expand?
            if (cSpaces == 0 && cUnsafe == 0)
            {
                // Avoid unnecessary buffer allocations / copies
                if (offset == 0 && bytes.Length == count)
                    return bytes;

                // A copy is made so that only the requested range is returned.
                var subarray = new byte[count];
                Buffer.BlockCopy(bytes, offset, subarray, 0, count);
                return subarray;
            }

            // expand not 'safe' characters into %XX, spaces to +s
            byte[] expandedBytes = new byte[count + cUnsafe * 2];
            int pos = 0;
            // This is different from System.Web: byte, not char
            for (int i = 0; i < count; i++)
            {
                byte b = bytes[offset + i];
                char ch = (char)b;

                if (IsUrlSafeChar(ch))
                {
                    expandedBytes[pos++] = b;
                }
                // This is different from System.Web
                else if (ch == ' ')
                {
                    expandedBytes[pos++] = (byte)'+';
                }
                else
                {
                    expandedBytes[pos++] = (byte)'%';
                    expandedBytes[pos++] = (byte)IntToHex((b >> 4) & 0xf);
                    expandedBytes[pos++] = (byte)IntToHex(b & 0x0f);
                }
            }
            return expandedBytes;
        }

        //
        // Helpers for URL Encoding/Decoding
        //

        internal static byte[] UrlEncodeToBytes(string str, Encoding e)
        {
            if (str == null)
            {
                return null;
            }
            // Encoding the characters to bytes first lets non-ASCII text be percent-escaped byte
            // by byte.
            byte[] bytes = e.GetBytes(str);
            return UrlEncode(bytes, 0, bytes.Length, false /*alwaysCreateNewReturnValue*/);
        }

        /// <summary>
        /// A null array with a count of zero returns false, and the caller turns that into a null
        /// result instead of an exception. Any other bad argument throws.
        /// </summary>
        internal static bool ValidateUrlEncodingParameters(byte[] bytes, int offset, int count)
        {
            // If we have null bytes and count is 0, just return false 
            // so we don't attempt to dereference the null pointer.
            if (bytes == null && count == 0)
            {
                return false;
            }
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }
            if (offset < 0 || offset > bytes.Length)
            {
                throw new ArgumentOutOfRangeException("offset");
            }
            if (count < 0 || offset + count > bytes.Length)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            return true;
        }
    }
}
