using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixsavik.Shared.Songs;

/// <summary>
/// Represents the settings stored by OPS (Opwekking Presentatie Systeem) in a JSON format
/// at <c>%PROGRAMDATA%\Stichting Opwekking\OPS 8\settings.json</c>.
/// </summary>
public class OpsSettings
{
    #region Folder types

    /// <summary>Folder type identifier for playlists folders.</summary>
    public const int PlaylistsFolder = 2;

    /// <summary>Folder type identifier for backgrounds folders.</summary>
    public const int BackgroundsFolder = 3;

    /// <summary>Folder type identifier for background videos folders.</summary>
    public const int BackgroundVideosFolder = 4;

    #endregion

    /// <summary>
    /// Gets or sets the optional custom location of the data folder.
    /// If empty, the default location (ProgramData\Stichting Opwekking\OPS 8) is used.
    /// </summary>
    public string Location { get; set; }
    /// <summary>Gets or sets the user interface theme index.</summary>
    public int UITheme { get; set; }
    /// <summary>Gets or sets the index of the display used for presentation.</summary>
    public int DisplayIndex { get; set; }
    /// <summary>Gets or sets whether the song displayed should auto-scroll.</summary>
    public bool AutoScrollSong { get; set; }
    /// <summary>Gets or sets whether playlists are backed up for statistics.</summary>
    public bool BackupPlaylistsForStatistics { get; set; }
    /// <summary>Gets or sets whether verse numbers are shown.</summary>
    public bool ShowVerseNumber { get; set; }
    /// <summary>Gets or sets whether the clock is shown in full screen.</summary>
    public bool ShowClockFullScreen { get; set; }
    /// <summary>Gets or sets whether a warning is given before closing the application.</summary>
    public bool WarnForClose { get; set; }
    /// <summary>Gets or sets whether updates are checked automatically.</summary>
    public bool AutoCheckOnUpdates { get; set; }
    /// <summary>Gets or sets the currently selected song books.</summary>
    public string SelectedSongBooks { get; set; }
    /// <summary>Gets or sets the path to PowerPoint.</summary>
    public string PowerpointPath { get; set; }
    /// <summary>Gets or sets whether the PowerPoint viewer is used.</summary>
    public bool PowerpointViewerUsed { get; set; }
    /// <summary>Gets or sets whether PowerPoint starts in presentation mode.</summary>
    public bool StartPowerPointInPresentationMode { get; set; }
    /// <summary>Gets or sets whether the screen fades to black.</summary>
    public bool FadeToBlack { get; set; }
    /// <summary>Gets or sets whether the copyright notice is shown.</summary>
    public bool ShowCopyright { get; set; }
    /// <summary>Gets or sets whether the musical key is shown.</summary>
    public bool ShowKey { get; set; }
    /// <summary>Gets or sets whether song numbers are shown.</summary>
    public bool ShowSongNumber { get; set; }
    /// <summary>Gets or sets whether the song book name is shown.</summary>
    public bool ShowSongBookName { get; set; }
    /// <summary>Gets or sets the maximum number of lines per verse.</summary>
    public int MaximumVerseLines { get; set; }
    /// <summary>Gets or sets the maximum number of characters per line.</summary>
    public int MaxCharsOnLine { get; set; }
    /// <summary>Gets or sets the maximum number of lines on a slide.</summary>
    public int MaxLines { get; set; }
    /// <summary>Gets or sets the default theme name.</summary>
    public string DefaultTheme { get; set; }
    /// <summary>Gets or sets the default audio file extension.</summary>
    public string DefaultAudioExtension { get; set; }
    /// <summary>Gets or sets whether columns are switched automatically.</summary>
    public bool AutoSwitchColumns { get; set; }
    /// <summary>Gets or sets whether the clock background is transparent.</summary>
    public bool ClockTransparent { get; set; }
    /// <summary>Gets or sets whether the clock has a circle around it.</summary>
    public bool CircleAroundClock { get; set; }
    /// <summary>Gets or sets whether the clock is digital.</summary>
    public bool ClockDigital { get; set; }
    /// <summary>Gets or sets the font size of the digital clock.</summary>
    public int DigiClockFontSize { get; set; }
    /// <summary>Gets or sets whether the digital clock font is bold.</summary>
    public bool DigiClockFontBold { get; set; }
    /// <summary>Gets or sets whether the digital clock font is italic.</summary>
    public bool DigiClockFontItalic { get; set; }
    /// <summary>Gets or sets the font family of the digital clock.</summary>
    public string DigiClockFontFamily { get; set; }
    /// <summary>Gets or sets the clock background color.</summary>
    public string ClockBackgroundColor { get; set; }
    /// <summary>Gets or sets the clock foreground color.</summary>
    public string ClockForegroundColor { get; set; }
    /// <summary>Gets or sets the clock border color.</summary>
    public string ClockBorderColor { get; set; }
    /// <summary>Gets or sets the clock position.</summary>
    public int ClockPosition { get; set; }
    /// <summary>Gets or sets the list of announcements. Item type depends on OPS version.</summary>
    public List<object> Announcements { get; set; }
    /// <summary>Gets or sets the user interface language.</summary>
    public int Language { get; set; }
    /// <summary>Gets or sets whether the mouse is shown when presenting.</summary>
    public bool ShowMouseWhenLive { get; set; }
    /// <summary>Gets or sets the cursor behaviour on the beamer (projector).</summary>
    public int CursorOnBeamer { get; set; }
    /// <summary>Gets or sets the order of song versions.</summary>
    public List<int> SongVersionOrder { get; set; }
    /// <summary>Gets or sets the collection of playlist folders.</summary>
    public List<object> PlaylistFolders { get; set; }
    /// <summary>Gets or sets the position of announcements on the screen.</summary>
    public int AnnouncementPosition { get; set; }
    /// <summary>Gets or sets the presentation screen mode.</summary>
    public int PresentationScreenMode { get; set; }
    /// <summary>Gets or sets whether songs are indented.</summary>
    public bool SongIndentation { get; set; }
    /// <summary>Gets or sets whether the song title is shown.</summary>
    public bool ShowSongTitle { get; set; }
    /// <summary>Gets or sets the media player type used.</summary>
    public int MediaPlayerType { get; set; }
    /// <summary>Gets or sets the number of columns in the song display.</summary>
    public int NumberOfColumns { get; set; }
    /// <summary>Gets or sets the list of folders defined in OPS.</summary>
    public List<OpsSettingsFolder> Folders { get; set; }
    /// <summary>Gets or sets whether ribbon tabs are switched automatically.</summary>
    public bool AutoSwitchRibbonTabs { get; set; }
    /// <summary>Gets or sets whether the status bar is shown.</summary>
    public bool ShowStatusBar { get; set; }
    /// <summary>Gets or sets whether song lyrics are included in searches.</summary>
    public bool SearchLyrics { get; set; }
    /// <summary>Gets or sets whether options are hidden in the playlist preview when live.</summary>
    public int PlaylistPreviewHideOptionsWhenLive { get; set; }
    /// <summary>Gets or sets which options are hidden in the playlist preview.</summary>
    public int PlaylistPreviewHideOptions { get; set; }
    /// <summary>Gets or sets the temporary media player type.</summary>
    public int TempMediaPlayerType { get; set; }
    /// <summary>Gets or sets the default song book.</summary>
    public string DefaultSongBook { get; set; }
    /// <summary>Gets or sets the vertical position of the clock.</summary>
    public int ClockVPosition { get; set; }
    /// <summary>Gets or sets the playable device identifier.</summary>
    public int PlayableDevice { get; set; }
    /// <summary>Gets or sets the number of characters for Bible verses.</summary>
    public int BibleCharacters { get; set; }

    /// <summary>Gets the playlists folder location.</summary>
    [JsonIgnore]
    public string PlaylistsLocation => FolderPath(PlaylistsFolder);

    /// <summary>Gets the backgrounds folder location.</summary>
    [JsonIgnore]
    public string BackgroundsLocation => FolderPath(BackgroundsFolder);

    /// <summary>Gets the background videos folder location.</summary>
    [JsonIgnore]
    public string BackgroundVideosLocation => FolderPath(BackgroundVideosFolder);

    /// <summary>Gets the path of the first configured folder of the given OPS folder type.</summary>
    private string FolderPath(int opsFolder)
    {
        // Returns the path of the first matching entry in list order; Ordering is not consulted.
        // The result is null when Folders is absent from the JSON or has no entry of that type, so
        // every location property can be null. The lookups in SongUtilities pass such a value to
        // Directory.Exists, which returns false for null.
        return Folders?.FirstOrDefault(f => f.OpsFolder == opsFolder)?.Path;
    }

    /// <summary>
    /// Loads OPS settings from a JSON file.
    /// </summary>
    /// <param name="fileName">The path to the settings file.</param>
    /// <returns>The loaded OpsSettings, or null if the file does not exist.</returns>
    public static OpsSettings Load(string fileName)
    {
        // File.Exists also returns false for a null or empty path or when access is denied, so all
        // of these give null rather than an exception. A file that exists but holds malformed JSON
        // still throws JsonException.
        if (!File.Exists(fileName))
        {
            return null;
        }

        using FileStream stream = File.OpenRead(fileName);
        // Default serializer options apply, so JSON property names must match these C# names
        // exactly, including case. Settings missing from the file keep their defaults (0, false or
        // null). Items of the List<object> properties arrive as JsonElement values. The result is
        // also null when the file holds the JSON literal null. The stream is closed when the
        // method returns, after deserialization has finished.
        return JsonSerializer.Deserialize<OpsSettings>(stream);
    }

    /// <summary>
    /// Parses OPS settings from a JSON string.
    /// </summary>
    /// <param name="json">The JSON content.</param>
    public static OpsSettings Parse(string json) => JsonSerializer.Deserialize<OpsSettings>(json);
}
