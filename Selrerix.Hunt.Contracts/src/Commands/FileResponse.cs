/*
 * Returns a file as raw bytes together with its format and name.
 */
namespace Selrerix.Hunt.Commands;

public class FileResponse : ISelrerixResponse
{
    public FileFormat Format { get; set; }
    public string FileName { get; set; }

    public byte[] Data { get; set; }
}
