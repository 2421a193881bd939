namespace Ixsavik.Shared.Songs;

/// <summary>
/// Represents a folder entry in the OPS settings file (sqlite, playlists, backgrounds, bibles, ...).
/// </summary>
public class OpsSettingsFolder
{
    /// <summary>Gets or sets the OPS folder type identifier.</summary>
    public int OpsFolder { get; set; }
    /// <summary>Gets or sets the location of the folder.</summary>
    public string Path { get; set; }
    /// <summary>Gets or sets the custom ordering of the folder.</summary>
    public int Ordering { get; set; }
}
