/*
 * File types whose Description holds the MIME type, numbered 1 to 11. Jpg and Jpeg both map to
 * image/jpeg, so a lookup from MIME type back to a member cannot tell those two apart.
 */
using System.ComponentModel;

namespace Selrerix.Hunt.Domain;

public enum FileFormat
{
    [Description("image/jpeg")] Jpg = 1,
    [Description("image/jpeg")] Jpeg = 2,
    [Description("image/png")] Png = 3,
    [Description("image/gif")] Gif = 4,
    [Description("application/pdf")] Pdf = 5,
    [Description("application/msword")] Doc = 6,

    [Description("application/vnd.openxmlformats-officedocument.wordprocessingml.document")]
    Docx = 7,

    [Description("application/vnd.ms-excel")]
    Xls = 8,

    [Description("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
    Xlsx = 9,

    [Description("application/vnd.ms-powerpoint")]
    Ppt = 10,

    [Description("application/vnd.openxmlformats-officedocument.presentationml.presentation")]
    Pptx = 11
}
