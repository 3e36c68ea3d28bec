using Xunit;

// The program's language, its settings and the service host are statics of one process: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Tests that start the program share this collection: Eto's Application, Console.Out and QVX_HOME are per process.
[CollectionDefinition("Program", DisableParallelization = true)]
public class ProgramCollection
{
}

/// <summary>
/// The program's start as its user starts it: Program.Main on the headless platform, with the data folder home
/// (QVX_HOME) and the names to click (QVX_CLICK); returns what the program printed.
/// </summary>
static class ProgramStart
{
    // Each run leaves its map's tile preparer loop waiting on a pool thread (the process of a real run ends with it):
    // the pool starts with threads enough for the runs of all tests, so the runs' timers are not held up.
    static ProgramStart() => ThreadPool.SetMinThreads(256, 256);

    public static string NewHome() => Directory.CreateTempSubdirectory("qvx").FullName;

    public static string Run(string home, string clicks = null)
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        Environment.SetEnvironmentVariable("QVX_HOME", home);
        Environment.SetEnvironmentVariable("QVX_CLICK", clicks);
        Console.SetOut(output);
        try
        {
            QvxAppShared.Mac.Program.Main(new string[0]);
        }
        finally
        {
            Console.SetOut(stdout);
            Environment.SetEnvironmentVariable("QVX_HOME", null);
            Environment.SetEnvironmentVariable("QVX_CLICK", null);
        }
        return output.ToString();
    }
}
