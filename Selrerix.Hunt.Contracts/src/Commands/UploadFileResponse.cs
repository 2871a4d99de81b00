/*
 * Returns the stored file's name and a set of link strings: a general link plus original, image,
 * thumbnail and banner links.
 */
namespace Selrerix.Hunt.Commands;

public class UploadFileResponse : ISelrerixResponse
{
    public string Name { get; set; }

    public string Url { get; set; }
    public string OriginalUrl { get; set; }
    public string ImageUrl { get; set; }
    public string ThumbnailUrl { get; set; }
    public string BannerUrl { get; set; }

    /// <summary>
    /// The four ...Uri properties are marked obsolete, so any code that still reads or writes them
    /// gets a compiler warning.
    /// </summary>
    [Obsolete("2022-12-02")]
    public string OriginalUri {get;set;}

    [Obsolete("2022-12-02")]
    public string ImageUri {get;set;}
    [Obsolete("2022-12-02")]
    public string ThumbnailUri{get;set;}
    [Obsolete("2022-12-02")]
    public string BannerUri{get;set;}
}
