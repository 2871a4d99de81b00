namespace Selrerix.Hunt.Api.Models.Chats;

/// <summary>
/// Результат загрузки файла на сервер.
/// </summary>
public class FileUploadResult
{
    /// <summary>
    /// Имя загруженного файла.
    /// </summary>
    public string Name { get; set; }
    
    /// <summary>
    /// Размер.
    /// </summary>
    public long Size { get; set; }
    
    /// <summary>
    /// Публичная ссылка.
    /// </summary>
    public string? Url { get; set; }
    
    /// <summary>
    /// Публичная ссылка на миниатюру.
    /// </summary>
    public string? ThumbnailUrl { get; set; }
    
    /// <summary>
    /// Error text from the upload. In that case the links may be null.
    /// </summary>
    public string? Error { get; set; }
}
