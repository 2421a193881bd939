/*
 * Checks SongUtilities, which lists .plsx playlist files, builds a map from background keys to
 * file paths, and resolves background names through that map. Each test creates its files under
 * the TempFolder Root, so it starts from an empty folder. A key keeps only the letters and digits
 * of the file name, lowercased, so Sun Set.jpg becomes sunsetjpg.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Ixsavik.Shared.Songs.Tests;

public class SongUtilitiesTests : TempFolder
{
    [Fact]
    public void GetPlaylistFileNames_TopFolderOnly_GivesSortedPlaylists()
    {
        // The files are created in sorted order, so expected is also the sorted result; notes.txt
        // is left out by its extension, and sub/e.plsx because subfolders are off.
        string[] expected = [CreateFile("a.plsx"), CreateFile("b.plsx"), CreateFile("c.plsx"), CreateFile("d.plsx")];
        CreateFile("notes.txt");
        CreateFile("sub", "e.plsx");

        Assert.Equal(expected, SongUtilities.GetPlaylistFileNames(Root, false));
    }

    [Fact]
    public void GetPlaylistFileNames_WithSubFolders_ListsEachNameOnce()
    {
        CreateFile("a.plsx");
        CreateFile("book1", "x.plsx");
        CreateFile("book2", "x.plsx");
        CreateFile("book2", "x.txt");

        // Only file names are compared, and they are sorted first; x.plsx from book1 and book2
        // must appear once.
        var names = SongUtilities.GetPlaylistFileNames(Root, true).Select(Path.GetFileName).OrderBy(n => n);

        Assert.Equal(["a.plsx", "x.plsx"], names);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void GetPlaylistFileNames_MissingFolder_GivesEmptyList(bool includeSubDirs)
    {
        Assert.Empty(SongUtilities.GetPlaylistFileNames(Path.Combine(Root, "missing"), includeSubDirs));
        // A null folder path gives an empty list as well, not an exception.
        Assert.Empty(SongUtilities.GetPlaylistFileNames(null, includeSubDirs));
    }

    [Fact]
    public void GetBackgroundFileNames_MapsKeysOfFilesBeneathFolders()
    {
        var sunset = CreateFile("backgrounds", "Sun Set.jpg");
        var river = CreateFile("backgrounds", "nature", "River.png");
        var waves = CreateFile("videos", "Waves.mp4");
        // River.png sits in backgrounds/nature, so subfolders of each background folder are
        // searched too.
        var expected = new Dictionary<string, string> { ["sunsetjpg"] = sunset, ["riverpng"] = river, ["wavesmp4"] = waves };

        var repository = SongUtilities.GetBackgroundFileNames(Path.Combine(Root, "backgrounds"), Path.Combine(Root, "videos"));

        Assert.Equal(expected, repository);
        // Looking up an upper-case key succeeds, so the keys compare without regard to case.
        Assert.Equal(waves, repository["WAVESMP4"]);
    }

    [Fact]
    public void GetBackgroundFileNames_FirstFileWinsAndMissingFoldersAreSkipped()
    {
        var sunset = CreateFile("backgrounds", "Sun Set.jpg");
        // sunset.JPG gives the same key as Sun Set.jpg; the backgrounds folder comes first in the
        // list, so its file keeps the key.
        CreateFile("videos", "sunset.JPG");
        var folders = new List<string> { null, Path.Combine(Root, "missing"), Path.Combine(Root, "backgrounds"), Path.Combine(Root, "videos") };

        var repository = SongUtilities.GetBackgroundFileNames(folders);

        Assert.Equal(sunset, Assert.Single(repository).Value);
        Assert.Empty(SongUtilities.GetBackgroundFileNames(null, Path.Combine(Root, "missing")));
    }

    [Theory]
    [InlineData("/data/backgrounds/My-Back_ground (2).png", "mybackground2png")]
    [InlineData("", "")]
    public void GetBackgroundKey_KeepsLowerCasedAlphanumericFileName(string backgroundFileName, string expected)
    {
        Assert.Equal(expected, SongUtilities.GetBackgroundKey(backgroundFileName));
    }

    [Fact]
    public void ResolveBackground_FindsFullPathOrRenamedName()
    {
        var sunset = CreateFile("backgrounds", "Sun Set.jpg");
        var repository = SongUtilities.GetBackgroundFileNames([Path.Combine(Root, "backgrounds")]);

        // Three forms reach the same file: the stored path itself, a path elsewhere whose name
        // gives the same key, and a bare name.
        Assert.Equal(sunset, SongUtilities.ResolveBackground(sunset, repository));
        Assert.Equal(sunset, SongUtilities.ResolveBackground("/elsewhere/sun_set.JPG", repository));
        Assert.Equal(sunset, SongUtilities.ResolveBackground("sunset.jpg", repository));
    }

    [Theory]
    [InlineData("Moon.jpg")]
    [InlineData("")]
    public void ResolveBackground_UnknownOrEmptyNameGivesEmptyString(string background)
    {
        var repository = new Dictionary<string, string> { ["sunsetjpg"] = "/data/Sun Set.jpg" };

        // A miss returns string.Empty rather than null, and Program.Main tests it with
        // string.IsNullOrEmpty.
        Assert.Equal(string.Empty, SongUtilities.ResolveBackground(background, repository));
    }
}
