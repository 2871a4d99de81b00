/*
 * Computes MD5 digests of a stream, or of a string's UTF-8 bytes, and returns them as uppercase
 * hex text.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Selrerix.Mobile.Infrastructure
{
    public static class MD5Helper
    {
        public static string MD5(Stream stream)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                // ComputeHash reads the stream from its current position to the end.
                var hash = md5.ComputeHash(stream);
                // BitConverter produces text like "AB-01-…". Keeping only letters and digits drops
                // the dashes, leaving 32 hex characters for the 16-byte hash.
                return new string(BitConverter.ToString(hash).Where(char.IsLetterOrDigit).ToArray());
            }
        }

        public static string MD5(string input)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                return new string(BitConverter.ToString(hash).Where(char.IsLetterOrDigit).ToArray());
            }
        }
    }
}
