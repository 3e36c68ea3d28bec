/*
 * Starts the program with QVX_CLICK names that open each settings page from the menu, then reads
 * the printed lines. A second start in the same home shows whether the picked language was saved.
 * A start in a fresh home falls back to English. The other test writes User.json before each start
 * and reads the file back: keys stay only when SaveCloudCredentials is true. Unreadable JSON
 * leaves no connections.
 */
using QvxAppShared;
using Xunit;

// J34: the settings pages, opened from the main window's menu through the start.
[Collection("Program")]
public class SettingsTests
{
    static string Start(string home, string clicks) => ProgramStart.Run(home, clicks);

    [Fact]
    public void EachPageOpensAndThePickedLanguageIsSavedAndReadBack()
    {
        var home = Directory.CreateTempSubdirectory("qvx").FullName;
        var pages = new[] { "Settings of the application", "Language", "Settings of the navigation",
            "Settings of the search", "Explorer settings", "User secrets" };
        // Putting "German" right after "Language" picks German inside the language page.
        var output = Start(home, string.Join(",", pages).Replace("Language", "Language,German"));
        foreach (var page in pages)
        {
            Assert.Contains("dialog: " + page, output);
        }
        Assert.Contains("BoolSettingControl: Wrap text in tree", output);
        Assert.Contains("message: : Please restart the app to apply application", output);

        // The empty click list only starts the program, so the saved culture is read back.
        Start(home, "");
        Assert.Equal("de", QvxApp.Settings.General.Culture);
        Assert.Equal("de", LanraVia.Localization.AppResources.ResourceLanguage);   // the next start speaks German
        Start(Directory.CreateTempSubdirectory("qvx").FullName, "");
        // A fresh home has no saved culture, so English is used.
        Assert.Equal("en", LanraVia.Localization.AppResources.ResourceLanguage);
    }

    [Fact]
    public void CloudKeysAreKeptOnlyWhenAskedAndAnUnreadableUserFileGivesNoConnections()
    {
        var home = Directory.CreateTempSubdirectory("qvx").FullName;
        var user = Path.Combine(home, "User.json");
        File.WriteAllText(user, "{\"Keys\":{\"dropbox\":\"k1\"},\"SaveCloudCredentials\":false}");
        Start(home, "");
        Assert.DoesNotContain("k1", File.ReadAllText(user));

        File.WriteAllText(user, "{\"Keys\":{\"dropbox\":\"k2\"},\"SaveCloudCredentials\":true}");
        Start(home, "");
        Assert.Contains("\"dropbox\":\"k2\"", File.ReadAllText(user));

        File.WriteAllText(user, "{ not json");
        Start(home, "");
        Assert.Empty(QvxApp.Settings.User.Connections);
    }
}
