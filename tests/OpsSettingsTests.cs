/*
 * Checks that OpsSettings reads the OPS settings JSON, from a file or from a string, into typed
 * properties. It also checks that each folder location comes from the Folders list, chosen by the
 * OpsFolder number. The tests derive from TempFolder, so the Load test writes a real file under a
 * fresh temporary Root that is deleted after the test.
 */
using System.IO;
using System.Text.Json;
using Xunit;

namespace Ixsavik.Shared.Songs.Tests;

public class OpsSettingsTests : TempFolder
{
    [Fact]
    public void Load_ReadsSettingsFile_AndMissingFileGivesNull()
    {
        var settingsFile = Path.Combine(Root, "settings.json");
        // The Folders entry with OpsFolder 2 is the one PlaylistsLocation reads, as the assertion
        // below confirms.
        File.WriteAllText(settingsFile, """{ "UITheme": 1, "Folders": [ { "OpsFolder": 2, "Path": "/data/playlists" } ] }""");

        var settings = OpsSettings.Load(settingsFile);

        Assert.Equal(1, settings.UITheme);
        Assert.Equal("/data/playlists", settings.PlaylistsLocation);
        // A missing file gives null rather than throwing, and Program.Main relies on this to
        // return exit code 1.
        Assert.Null(OpsSettings.Load(Path.Combine(Root, "missing.json")));
    }

    [Fact]
    public void Parse_ReadsNumbersBooleansStringsAndLists()
    {
        var settings = OpsSettings.Parse("""
            {
              "DisplayIndex": 2,
              "AutoScrollSong": true,
              "DefaultTheme": "Dark",
              "SongVersionOrder": [3, 1],
              "Announcements": [ { "Text": "Welcome" }, { "Text": "Coffee" } ],
              "Folders": [ { "OpsFolder": 3, "Path": "/data/backgrounds", "Ordering": 5 } ]
            }
            """);

        Assert.Equal(2, settings.DisplayIndex);
        Assert.True(settings.AutoScrollSong);
        Assert.Equal("Dark", settings.DefaultTheme);
        Assert.Equal([3, 1], settings.SongVersionOrder);
        // Announcements items stay as raw JsonElement values, so the test reads Text itself; index
        // 1 is the second entry.
        Assert.Equal("Coffee", ((JsonElement)settings.Announcements[1]).GetProperty("Text").GetString());
        var folder = Assert.Single(settings.Folders);
        Assert.Equal((3, "/data/backgrounds", 5), (folder.OpsFolder, folder.Path, folder.Ordering));
    }

    [Fact]
    public void Locations_GiveFirstFolderOfEachType()
    {
        // Two entries have OpsFolder 2 and the types are out of order, so this proves each
        // location takes the first match in list order and ignores /data/other-playlists.
        var settings = OpsSettings.Parse("""
            { "Folders": [
              { "OpsFolder": 1, "Path": "/data/sqlite" },
              { "OpsFolder": 4, "Path": "/data/videos" },
              { "OpsFolder": 2, "Path": "/data/playlists" },
              { "OpsFolder": 3, "Path": "/data/backgrounds" },
              { "OpsFolder": 2, "Path": "/data/other-playlists" }
            ] }
            """);

        Assert.Equal("/data/playlists", settings.PlaylistsLocation);
        Assert.Equal("/data/backgrounds", settings.BackgroundsLocation);
        Assert.Equal("/data/videos", settings.BackgroundVideosLocation);
    }

    /// <summary>
    /// Neither a Folders list without types 2, 3 and 4 nor a document with no Folders may throw;
    /// both must give null locations.
    /// </summary>
    [Theory]
    [InlineData("""{ "Folders": [ { "OpsFolder": 1, "Path": "/data/sqlite" } ] }""")]
    [InlineData("{}")]
    public void Locations_AreNullWithoutFolderOfThatType(string json)
    {
        var settings = OpsSettings.Parse(json);

        Assert.Null(settings.PlaylistsLocation);
        Assert.Null(settings.BackgroundsLocation);
        Assert.Null(settings.BackgroundVideosLocation);
    }
}
