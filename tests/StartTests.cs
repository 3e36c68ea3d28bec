/*
 * Starts the program in a fresh home; the main window shows and the Routing folder exists.
 */
using Xunit;

[Collection("Program")]
public class StartTests
{
    [Fact]
    public void MainShowsTheMainWindowThroughTheHeadlessPlatform()
    {
        var home = ProgramStart.NewHome();
        Assert.Contains("window: Qvx", ProgramStart.Run(home));
        Assert.True(Directory.Exists(Path.Combine(home, "Routing")));
    }
}
