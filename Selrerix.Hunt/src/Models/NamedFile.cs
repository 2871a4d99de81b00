/*
 * Pairs a display name with a file path and opens the file for reading, either through a picked
 * platform FileResult or straight from disk.
 */
using Microsoft.Maui.Storage;

namespace Selrerix.Hunt.Models;

public class NamedFile
{
    private readonly FileResult _fileResult;

    public NamedFile(string name, string filePath)
    {
        Name = name;
        FilePath = filePath;
    }

    public NamedFile(FileResult file)
    {
        _fileResult = file;

        Name = file.FileName;
        FilePath = file.FullPath;
    }

    public string Name { get; private set; }

    public string FilePath { get; private set; }

    /// <summary>
    /// Without a FileResult the path is opened synchronously and wrapped in a completed task, so an
    /// open failure throws at the call, not inside the task. The caller owns the returned stream.
    /// </summary>
    public Task<Stream> OpenRead()
    {
        if (_fileResult != null)
            return _fileResult.OpenReadAsync();

        return Task.FromResult((Stream)File.OpenRead(FilePath));
    }
}
