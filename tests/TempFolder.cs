using System;
using System.IO;

namespace Ixsavik.Shared.Songs.Tests;

/// <summary>
/// A temporary folder for one test, deleted afterwards.
/// </summary>
public abstract class TempFolder : IDisposable
{
    /// <summary>Gets the full path of the temporary folder.</summary>
    protected string Root { get; } = Directory.CreateTempSubdirectory("songs-tests-").FullName;

    /// <summary>Creates an empty file beneath the temporary folder and returns its full path.</summary>
    protected string CreateFile(params string[] parts)
    {
        var path = Path.Combine(Root, Path.Combine(parts));
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, string.Empty);
        return path;
    }

    /// <summary>Deletes the temporary folder.</summary>
    public void Dispose()
    {
        Directory.Delete(Root, true);
        GC.SuppressFinalize(this);
    }
}
