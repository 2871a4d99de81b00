/*
 * Maps file names to FileFormat members by extension and groups formats as images or documents;
 * the MIME type comes from each member's description.
 */
using System;
using System.IO;
using System.Linq;
using Selrerix.EnumHelpers;

namespace Selrerix
{
    public static class FileHelper
    {
        /// <summary>
        /// A new array is built on every access, so a caller may change it without affecting
        /// others.
        /// </summary>
        public static FileFormat[] ImageFormats
            => new[]
            {
                FileFormat.Jpg, FileFormat.Jpeg, FileFormat.Png, FileFormat.Gif
            };

        public static bool IsDocument(this FileFormat format)
            => DocumentFormats.Any(f => f == format);

        public static FileFormat[] DocumentFormats
            => new[]
            {
                FileFormat.Pdf, FileFormat.Doc, FileFormat.Docx,
                FileFormat.Xls, FileFormat.Xlsx, FileFormat.Ppt, FileFormat.Pptx
            };

        public static bool IsImage(this FileFormat format)
            => ImageFormats.Any(f => f == format);

        public static FileFormat[] AllFormats
            => Enum.GetValues(typeof(FileFormat))
                   .Cast<FileFormat>()
                   .ToArray();

        /// <summary>
        /// Returns null on an unknown or missing extension.
        /// </summary>
        public static FileFormat? FindFileFormat(string fileName)
        {
            // Only member names match, so an extension like "2" does not map to a member by value.
            var extension = GetFileExtenstion(fileName);
            // Example: "Report.PDF" yields "pdf", which matches the name Pdf ignoring case and
            // parses to FileFormat.Pdf; an empty extension fails the name check.
            if (!Enum.GetNames(typeof(FileFormat)).Contains(extension, StringComparer.OrdinalIgnoreCase)
                || !Enum.TryParse(extension, true, out FileFormat format))
                return null;
            return format;
        }

        /// <summary>
        /// Gives the lower-cased extension without its dot; a name with no extension, or null,
        /// gives an empty string.
        /// </summary>
        public static string GetFileExtenstion(string fileName)
            => Path.GetExtension(fileName)?.TrimStart('.')?.ToLowerInvariant() ?? string.Empty;

        public static string GetMimeType(this FileFormat format)
            => format.Description();
    }
}
