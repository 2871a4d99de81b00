/*
 * Maps the supported file formats to their MIME types through Description attributes.
 */
using System.ComponentModel;

namespace Selrerix;

/// <summary>
/// Members start at 1, so default(FileFormat) is zero and matches no named format.
/// </summary>
public enum FileFormat
{
    // Images

    [Description("image/jpeg")]
    Jpg = 1,

    /// <summary>
    /// Jpg and Jpeg share one MIME type, so a lookup from MIME type to format cannot tell them
    /// apart.
    /// </summary>
    [Description("image/jpeg")]
    Jpeg = 2,

    [Description("image/png")]
    Png = 3,

    [Description("image/gif")]
    Gif = 4,

    // Documents

    [Description("application/pdf")]
    Pdf = 5,

    [Description("application/msword")]
    Doc = 6,

    [Description("application/vnd.openxmlformats-officedocument.wordprocessingml.document")]
    Docx = 7,

    [Description("application/vnd.ms-excel")]
    Xls = 8,

    [Description("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
    Xlsx = 9,

    [Description("application/vnd.ms-powerpoint")]
    Ppt = 10,

    [Description("application/vnd.openxmlformats-officedocument.presentationml.presentation")]
    Pptx = 11,

    [Description("application/xml")]
    Xml = 12,

    [Description("application/json")]
    Json = 13,

    Ggpkg = 14,

    [Description("text/csv")]
    Csv = 15
}
