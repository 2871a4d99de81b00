/*
 * Carries an upload: the content stream with its declared length, target directory, file name,
 * optional content type and the formats the caller accepts.
 */
namespace Selrerix.Hunt.Commands;

public class UploadFileRequest : ISelrerixRequest<UploadFileResponse>
{
    /// <summary>
    /// 20 * 1024 * 1024 = 20,971,520 bytes.
    /// </summary>
    public const long MaxFileSize = 20 * 1024 * 1024;
    public FileFormat[] AllowedFormats { get; set; }
    public Stream FileStream { get; set; }
    public string Directory { get; set; }
    public string FileName { get; set; }
    public string? ContentType { get; set; }

    public long Length { get; set; }
}
