using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Api.Models.Chats;

/// <summary>
/// Файл, прикрепленный к сообщению чата.
/// </summary>
public class ChatFile
{
    public ChatFile()
    {
    }

    /// <summary>
    /// Copies the name and both links from an upload result. The size and error of the upload are
    /// not carried over.
    /// </summary>
    public ChatFile(FileUploadResult uploadResult)
    {
        Name = uploadResult.Name;
        OriginalUri = uploadResult.Url;
        ThumbnailUri = uploadResult.ThumbnailUrl;
    }
    
    /// <summary>
    /// Имя файла.
    /// </summary>
    public string Name { get; set; }
    
    /// <summary>
    /// URL оригинального файла.
    /// </summary>
    public string? OriginalUri { get; set; }
    
    /// <summary>
    /// URL превью.
    /// </summary>
    public string? ThumbnailUri { get; set; }

    /// <summary>
    /// Maps the Uri-named properties onto the Url-named fields of the transfer object.
    /// </summary>
    public ChatMessageFileDto ToDto()
    {
        return new ChatMessageFileDto
        {
            Name = Name,
            OriginalUrl = OriginalUri,
            ThumbnailUrl = ThumbnailUri
        };
    }
}
