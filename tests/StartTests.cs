using Xunit;

// The program's language, its settings and the service host are statics of one process: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Tests that start the program share this collection: Eto's Application, Console.Out and QVX_HOME are per process.
[CollectionDefinition("Program", DisableParallelization = true)]
public class ProgramCollection
{
}

[Collection("Program")]
public class StartTests
{
    [Fact]
    public void MainShowsTheMainWindowThroughTheHeadlessPlatform()
    {
        var home = Directory.CreateTempSubdirectory("qvx").FullName;
        var output = new StringWriter();
        var stdout = Console.Out;
        Environment.SetEnvironmentVariable("QVX_HOME", home);
        Console.SetOut(output);
        try
        {
            QvxAppShared.Mac.Program.Main(new string[0]);
        }
        finally
        {
            Console.SetOut(stdout);
            Environment.SetEnvironmentVariable("QVX_HOME", null);
        }
        Assert.Contains("window: Qvx", output.ToString());
        Assert.True(Directory.Exists(Path.Combine(home, "Routing")));
    }
}
