namespace Ixsavik.Shared.Songs;

/// <summary>
/// Utilities for recognizing and accessing structured data files of the OPS (Opwekking Presentatie Systeem).
/// </summary>
public static class OpsUtilities
{
    /// <summary>Default location on Windows where OPS stores its data (ProgramData\Stichting Opwekking\OPS 8).</summary>
    public const string OpsDataFolder = @"C:\ProgramData\Stichting Opwekking\OPS 8";

    /// <summary>Path to the OPS settings file (ProgramData\Stichting Opwekking\OPS 8\settings.json).</summary>
    public const string OpsDataSettingsFile = $@"{OpsDataFolder}\settings.json";

    /// <summary>File name of the songs database.</summary>
    public const string OpsDatabaseFileName = "songs.sqlite";

    /// <summary>Password of the encrypted songs database.</summary>
    public const string OpsDatabasePassword = "<songs-database-password>";

    /// <summary>File name pattern of the bible databases.</summary>
    public const string OpsBibleFilePattern = "*.db3";

    /// <summary>Password of the encrypted bible databases.</summary>
    public const string OpsBibleDatabasePassword = "<bible-database-password>";
}
