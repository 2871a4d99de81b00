/*
 * Classifies FileFormat values as images or documents and maps file names to formats by their
 * extension. FindFileFormat relies on GetFileExtenstion to produce a lower-case extension without
 * the dot.
 */
using Selrerix.EnumHelpers;

namespace Selrerix.Hunt.Domain;

public static class FileHelper
{
    /// <summary>
    /// Expression-bodied, so every access builds a new array; a caller can change the returned
    /// array without affecting others.
    /// </summary>
    public static FileFormat[] ImageFormats => new[] { FileFormat.Jpg, FileFormat.Jpeg, FileFormat.Png, FileFormat.Gif };
    
    public static bool IsDocument(this FileFormat format) => DocumentFormats.Any(f => f == format);
    public static FileFormat[] DocumentFormats => new[]
    {
        FileFormat.Pdf, FileFormat.Doc, FileFormat.Docx, FileFormat.Xls, FileFormat.Xlsx, FileFormat.Ppt, FileFormat.Pptx
    };
    
    public static bool IsImage(this FileFormat format) => ImageFormats.Any(f => f == format);
    
    public static FileFormat[] AllFormats => Enum.GetValues(typeof(FileFormat)).Cast<FileFormat>().ToArray();
    
    public static FileFormat? FindFileFormat(string fileName)
    {
        var extension = GetFileExtenstion(fileName);
        // Matching enum names first stops Enum.TryParse from accepting numeric text such as "3".
        // For example, "photo.JPG" gives "jpg", which matches Jpg, while a name with no extension
        // gives "" and returns null.
        if (!Enum.GetNames(typeof(FileFormat)).Contains(extension, StringComparer.OrdinalIgnoreCase)) return null;
        if (!Enum.TryParse<FileFormat>(extension, true, out var result)) return null;
        return result;
    }

    public static string GetFileExtenstion(string fileName) =>  Path.GetExtension(fileName)?.TrimStart('.')?.ToLowerInvariant() ?? string.Empty;

    public static string GetMimeType(this FileFormat format) => format.Description()!;
}
