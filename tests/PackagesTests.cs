/*
 * Tests the map package catalogue and a package download against a local HTTP service started for
 * each test instance. HelperWeb.ServiceHost points the web helper at it, and Dispose resets it and
 * stops the server. Tests in the same xUnit collection do not run in parallel, so no other test
 * changes this shared static while the test runs. The flow runs from catalogue download and parse,
 * to the zip download, to unpacking through PackageManager into the program's Packages folder, and
 * then checks the install status.
 */
using System.IO.Compression;
using LanraVia;
using LanraVia.Packages;
using Services;
using Xunit;

// J26: the map package catalogue (OpenAndroMaps server) and a package download, from the services stand-in.
[Collection("Services")]
public class PackagesTests : IDisposable
{
    readonly ServicesServer _server = ServicesServer.Start(0);

    public PackagesTests() => HelperWeb.ServiceHost = _server.BaseUrl;

    public void Dispose()
    {
        HelperWeb.ServiceHost = null;
        _server.Stop();
    }

    [Fact]
    public async Task J26_PackageListReadAndPackageDownloaded()
    {
        var server = MapsForge.OpenAndroMapsServer;
        var answer = await HelperWeb.DownloadAsyncResult(server.Url);
        // On success the error output stays null and the entries come back in catalogue order.
        var list = server.DeserialiseFunc(answer.ResultAsString, out var ex);
        Assert.Null(ex);
        Assert.Equal(new[] { "Rendertheme Elevate2", "Bayern", "Tirol" }, list.Files.Select(f => f.Name));
        var tirol = list.Files[2];
        Assert.Equal(new[] { "Map", "OSM", "Country", "Austria" }, tirol.Categories);
        Assert.Equal(new DateTime(2026, 10, 20), tirol.Date);

        var zip = await HelperWeb.DownloadAsyncResult(tirol.Url, HelperWeb.eWhat.image);
        Assert.True(zip.IsOk);
        using var archive = new ZipArchive(new MemoryStream(zip.ResultAsBytes));
        Assert.Equal(new[] { "Tirol.map", "Tirol.poi" }, archive.Entries.Select(e => e.Name).OrderBy(n => n));

        // installed by the package manager into the program's package folder, then known as installed
        var home = ProgramStart.NewHome();
        ProgramStart.Run(home);
        var file = Path.Combine(QvxAppShared.QvxApp.ImportRoot, "Tirol.zip");
        File.WriteAllBytes(file, zip.ResultAsBytes);
        // The manager is disposed at the end of the block. UnpackFiles returns the unpacked names
        // joined with ", " and writes them under Packages/Tirol in the program home.
        using (var packages = new PackageManager(QvxAppShared.QvxApp.DatabaseFactory, (t, s, p) => true))
        {
            await packages.OpenPackage(file);
            Assert.Equal("Tirol.map, Tirol.poi", await packages.UnpackFiles(null));
            Assert.Equal("stand-in POI data: Tirol", File.ReadAllText(Path.Combine(home, "Packages", "Tirol", "Tirol.poi")));
            await packages.CheckPackageStatus(tirol);
            Assert.Equal(PackageManager.eNewPackageStatus.INSTALLED, tirol.VersionInfo);
        }

        // an unreadable catalogue gives no list, the reason in ex
        Assert.Null(server.DeserialiseFunc("<html>Wartung</html>", out ex));
        Assert.NotNull(ex);
    }
}
