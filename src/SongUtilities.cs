using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixsavik.Shared.Songs;

/// <summary>
/// Utility methods reusable across OPS-related modules (PlaylistViewer, CreatePlaylist, ...).
/// </summary>
public static partial class SongUtilities
{
    #region File extensions
    /// <summary>File extension for OPS playlist files.</summary>
    public const string PlaylistFileExtension = ".plsx";
    #endregion

    public static List<string> GetPlaylistFileNames(string playlistsLocation, bool includeSubDirs)
    {
        var playlistFileNames = Array.Empty<string>();
        
        // An IO or access failure leaves the array empty, so the method returns an empty list
        // instead of throwing; a missing or null folder gives the same result.
        try
        {
            // Retrieve all playlist files from all sub dirs ...
            if (Directory.Exists(playlistsLocation))
            {
                playlistFileNames = Directory.GetFiles(
                    playlistsLocation,
                    $"*{PlaylistFileExtension}",
                    includeSubDirs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            }
        }
        catch (Exception caughtException) when (caughtException is IOException or UnauthorizedAccessException)
        {
            // To avoid the app from crashing due to unhandled exception; 
            Console.WriteLine(caughtException);
        }

        if (!includeSubDirs)
        {
            return playlistFileNames
                .OrderBy(n => n)
                .ToList();
        }

        // When including the sub-dirs, a playlist can exist in multiple sub dirs; for books
        var distinctPlaylistFileNames = new List<string>();
        foreach (var playlistFilename in playlistFileNames)
        {
            // Duplicates are judged by file name without directory or extension, compared
            // ordinally and case-sensitively, so "A.plsx" and "a.plsx" in different folders are
            // both kept. The first path in GetFiles order wins, and this scan is quadratic in the
            // number of files.
            if (distinctPlaylistFileNames.All(q => Path.GetFileNameWithoutExtension(q) != Path.GetFileNameWithoutExtension(playlistFilename)))
            {
                distinctPlaylistFileNames.Add(playlistFilename);
            }
        }

        // Unlike the top-directory branch, this list is not sorted and keeps the enumeration order
        // of Directory.GetFiles.
        return distinctPlaylistFileNames;
    }

    /// <summary>
    /// Maps normalized background names (see <see cref="GetBackgroundKey"/>) to the full path
    /// of the background file, searching all files beneath the given folders.
    /// </summary>
    public static Dictionary<string, string> GetBackgroundFileNames(string backgroundsLocation, string backgroundVideosLocation)
    {
        return GetBackgroundFileNames(new List<string> { backgroundsLocation, backgroundVideosLocation });
    }

    /// <summary>
    /// Maps normalized background names (see <see cref="GetBackgroundKey"/>) to the full path
    /// of the background file, searching all files beneath all existing folders in
    /// <paramref name="backgroundFolders"/>.
    /// </summary>
    public static Dictionary<string, string> GetBackgroundFileNames(IReadOnlyList<string> backgroundFolders)
    {
        var backgroundRepository = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        foreach (var folder in backgroundFolders.Where(Directory.Exists))
        {
            try
            {
                // A failure anywhere in the tree drops the whole folder, because GetFiles throws
                // before any of its files are added.
                foreach (var backgroundFileName in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories))
                {
                    var backgroundKey = GetBackgroundKey(backgroundFileName);
                    if (!string.IsNullOrEmpty(backgroundKey))
                    {
                        // TryAdd keeps the first file for each key, so earlier folders win: with
                        // the two-folder overload, a still image shadows a video whose normalized
                        // name is equal.
                        backgroundRepository.TryAdd(backgroundKey, backgroundFileName);
                    }
                }
            }
            catch (Exception caughtException) when (caughtException is IOException or UnauthorizedAccessException)
            {
                // To avoid the app from crashing due to unhandled exception;
                Console.WriteLine(caughtException);
            }
        }

        return backgroundRepository;
    }

    /// <summary>
    /// Normalizes a background file name to the key used for background lookups: the file name
    /// without directory, lower-cased and stripped of all non-alphanumeric characters (to make
    /// renamed OPS background lookups case and spacing insensitive).
    /// </summary>
    public static string GetBackgroundKey(string backgroundFileName)
    {
        var backgroundName = Path.GetFileName(backgroundFileName);
        // Example: "C:\Bg\My Back-1.JPG" gives "myback1jpg"; the extension stays in the key
        // without its dot. Null or empty input is returned unchanged.
        return string.IsNullOrEmpty(backgroundName)
            ? backgroundName
            : NonAlphanumeric().Replace(backgroundName.ToLowerInvariant(), string.Empty);
    }

    /// <summary>
    /// Resolves the given background value to a background file path.
    /// When the value is one of the full paths in the given background repository (see
    /// <see cref="GetBackgroundFileNames(IReadOnlyList{string})"/>), it is returned unchanged; otherwise
    /// the full path is looked up in the repository using the normalized background key (see
    /// <see cref="GetBackgroundKey"/>), so it can also match renamed backgrounds.
    /// Returns an empty string when the background could not be resolved.
    /// </summary>
    public static string ResolveBackground(string background, Dictionary<string, string> backgroundRepository)
    {
        // When the value is a known full path, use it directly
        if (backgroundRepository.ContainsValue(background))
        {
            // Reached only on an exact, case-sensitive match against a stored path; ContainsValue
            // scans every entry.
            return background;
        }

        var backgroundKey = GetBackgroundKey(background);
        // Example: "D:\Old\My Back.jpg" becomes "mybackjpg" and resolves to whichever stored file
        // normalizes the same way. A null background ends here with an empty string.
        if (string.IsNullOrEmpty(backgroundKey) || !backgroundRepository.TryGetValue(backgroundKey, out var backgroundFilename))
        {
            return string.Empty;
        }

        return backgroundFilename;
    }

    /// <summary>
    /// Only ASCII letters and digits survive, so accented letters are removed as well; a name made
    /// only of other characters yields an empty key, which callers skip.
    /// </summary>
    [GeneratedRegex(@"[^a-zA-Z0-9]")]
    private static partial Regex NonAlphanumeric();
}
