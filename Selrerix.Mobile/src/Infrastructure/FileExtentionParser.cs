/*
 * Returns the text after a file name's last dot. For example, "a.tar.gz" gives "gz", a name with
 * no dot comes back unchanged, and null gives null.
 */
using System.Linq;

namespace Selrerix.Mobile.Infrastructure
{
    public static class FileExtentionParser
    {
        public static string TryGetFileExtention(string fileName)
        {
            try
            {
                return fileName?.Split('.')?.LastOrDefault();
            }
            catch
            {
                return null;
            }
        }
    }
}
