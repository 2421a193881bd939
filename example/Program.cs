using System;
using System.Collections.Generic;

namespace Ixsavik.Shared.Songs.Example;

/// <summary>
/// Shows the library in use: reads an OPS settings.json, lists its folders, playlists and
/// backgrounds, and optionally resolves a background name.
/// </summary>
public static class Program
{
    /// <summary>
    /// Runs the example.
    /// </summary>
    /// <param name="args">The settings.json path (optional) and a background name (optional).</param>
    /// <returns>0 on success, 1 when the settings file was not found.</returns>
    public static int Main(string[] args)
    {
        var settingsFile = args.Length > 0 ? args[0] : OpsUtilities.OpsDataSettingsFile;
        var settings = OpsSettings.Load(settingsFile);
        if (settings == null)
        {
            Console.Error.WriteLine($"Settings file not found: {settingsFile}");
            return 1;
        }

        Console.WriteLine($"Playlists: {settings.PlaylistsLocation}");
        Console.WriteLine($"Backgrounds: {settings.BackgroundsLocation}");
        Console.WriteLine($"Background videos: {settings.BackgroundVideosLocation}");

        Console.WriteLine("Playlist files:");
        foreach (var playlistFileName in SongUtilities.GetPlaylistFileNames(settings.PlaylistsLocation, true))
        {
            Console.WriteLine(playlistFileName);
        }

        Console.WriteLine("Background repository:");
        var backgroundRepository = SongUtilities.GetBackgroundFileNames(settings.BackgroundsLocation, settings.BackgroundVideosLocation);
        foreach (KeyValuePair<string, string> background in backgroundRepository)
        {
            Console.WriteLine($"{background.Key} => {background.Value}");
        }

        if (args.Length > 1)
        {
            var resolved = SongUtilities.ResolveBackground(args[1], backgroundRepository);
            Console.WriteLine(string.IsNullOrEmpty(resolved)
                ? $"Background not found: {args[1]}"
                : $"Background {args[1]} => {resolved}");
        }

        return 0;
    }
}
