/*
 * Runs one upload, list and download round through each cloud provider type, then checks the
 * downloaded bytes and that fetching a missing file fails. Each test instance starts its own
 * services server and points the static HelperWeb.ServiceHost at it until Dispose clears it. The
 * FTP provider is served by TinyFtpServer, which listens on loopback and keeps its files under a
 * temporary folder, so the last assertion can look for the uploaded file on disk.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using LanraVia;
using LanraVia.Live.Cloud;
using QvxAppShared.Settings;
using QvxCloudShared.Cloud;
using Services;
using Xunit;

// J42: a file stored, listed and fetched again through each cloud provider (Dropbox and OneDrive on the services
// stand-in, FTP on a tiny FTP server below), with the keys from CloudSettings.
[Collection("Services")]
public class CloudTests : IDisposable
{
    readonly ServicesServer _server = ServicesServer.Start(0);
    /// <summary>
    /// A new, uniquely named temporary folder that holds the FTP root, the local source file and
    /// the downloaded copies.
    /// </summary>
    readonly string _dir = Directory.CreateTempSubdirectory("cloud").FullName;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own server and folder.
    /// </summary>
    public CloudTests() => HelperWeb.ServiceHost = _server.BaseUrl;

    /// <summary>
    /// ServiceHost is static, so it is reset here; the Collection attribute keeps tests that share
    /// it from running in parallel.
    /// </summary>
    public void Dispose()
    {
        HelperWeb.ServiceHost = null;
        _server.Stop();
    }

    [Fact]
    public async Task J42_UploadListDownloadThroughEachProvider()
    {
        var ftpRoot = Directory.CreateDirectory(Path.Combine(_dir, "ftp")).FullName;
        using var ftp = new TinyFtpServer(ftpRoot);
        var settings = new CloudSettings();
        settings.SetKey(Providers.DROPBOX, "token");
        settings.SetKey(Providers.ONEDRIVE, "token");
        // The FTP key is a URL with user, password, loopback host, the server's runtime port and
        // the base folder store; TinyFtpServer accepts any login.
        settings.SetKey(Providers.FTP, $"ftp://me:pw@127.0.0.1:{ftp.Port}/store");
        var local = Path.Combine(_dir, "marks.gpx");
        File.WriteAllText(local, "<gpx/>");
        foreach (var provider in new[] { Providers.DROPBOX, Providers.ONEDRIVE, Providers.FTP })
        {
            var cloud = CloudTools.CreateCloudServices(provider, settings.GetKey(provider));
            // cloud.Error is the assertion message, so a failed upload shows the provider's own
            // error text.
            Assert.True(await cloud.Upload(local, "/Qvx/marks.gpx"), cloud.Error);
            // The listing must give bare file names, not paths; for FTP these come from NLST.
            Assert.Equal(new[] { "marks.gpx" }, await cloud.List("/Qvx"));
            // Each provider downloads to its own file name, so a file left over from an earlier
            // round cannot pass the content check.
            var back = Path.Combine(_dir, provider + ".gpx");
            Assert.True(await cloud.Download("/Qvx/marks.gpx", back), cloud.Error);
            Assert.Equal("<gpx/>", File.ReadAllText(back));
            // none.gpx was never uploaded, so the download must return false and set Error; for
            // FTP this is the 550 reply to RETR.
            Assert.False(await cloud.Download("/Qvx/none.gpx", back));
            Assert.NotNull(cloud.Error);
        }
        // The FTP upload lands on disk at the key's base folder joined with the remote path; STOR
        // creates any missing folders.
        Assert.True(File.Exists(Path.Combine(ftpRoot, "store", "Qvx", "marks.gpx")));
    }

    /// <summary>An FTP server for one test: any login, binary passive transfers of STOR, RETR and NLST below a
    /// folder.</summary>
    sealed class TinyFtpServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which Port reads back once the listener has
        /// started.
        /// </summary>
        readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        readonly string _root;

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public TinyFtpServer(string root)
        {
            _root = root;
            _listener.Start();
            // Accepts control connections in the background until Dispose stops the listener,
            // which makes the pending accept throw and ends the loop. Each client gets its own
            // session task.
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await _listener.AcceptTcpClientAsync(); } catch { return; }
                    _ = Task.Run(() => Session(client));
                }
            });
        }

        /// <summary>
        /// Handles one control connection line by line: the first word is the command and the rest
        /// a path below the root. The leading slash is trimmed because Path.Combine would otherwise
        /// drop the root. Replies end in CRLF.
        /// </summary>
        void Session(TcpClient client)
        {
            using var _ = client;
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.UTF8);
            void Say(string s) { var b = Encoding.UTF8.GetBytes(s + "\r\n"); stream.Write(b, 0, b.Length); }
            TcpListener data = null;
            Say("220 ready");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var cmd = line.Split(' ', 2);
                var path = cmd.Length > 1 ? Path.Combine(_root, cmd[1].TrimStart('/')) : _root;
                switch (cmd[0])
                {
                    case "USER": Say("331 password"); break;
                    case "PASS": case "TYPE": Say("230 ok"); break;
                    case "PASV":
                        data = new TcpListener(IPAddress.Loopback, 0);
                        data.Start();
                        int port = ((IPEndPoint)data.LocalEndpoint).Port;
                        // The data port goes out as two bytes, high then low: port 50000 gives
                        // 195,80, since 195*256+80 = 50000.
                        Say($"227 Entering Passive Mode (127,0,0,1,{port / 256},{port % 256})");
                        break;
                    case "STOR": case "RETR": case "NLST":
                        // && binds tighter than ||, so this reads (RETR and no file) or (NLST and
                        // no folder). A STOR into a missing folder goes ahead because its folders
                        // are created below.
                        if (cmd[0] == "RETR" && !File.Exists(path) || cmd[0] == "NLST" && !Directory.Exists(path)) { Say("550 not found"); break; }
                        Say("150 transfer");
                        // Blocks until the client connects to the port from the last PASV, so a
                        // PASV must come before each transfer on this session.
                        using (var conn = data.AcceptTcpClient())
                        using (var ds = conn.GetStream())
                        {
                            // STOR reads until the client closes the data connection. For RETR and
                            // NLST, disposing the connection is what marks the end of the data.
                            if (cmd[0] == "STOR") { Directory.CreateDirectory(Path.GetDirectoryName(path)); using var f = File.Create(path); ds.CopyTo(f); }
                            else if (cmd[0] == "RETR") { using var f = File.OpenRead(path); f.CopyTo(ds); }
                            else { var b = Encoding.UTF8.GetBytes(string.Join("\r\n", Directory.GetFileSystemEntries(path).Select(Path.GetFileName)) + "\r\n"); ds.Write(b, 0, b.Length); }
                        }
                        // Each PASV listener serves a single transfer.
                        data.Stop();
                        Say("226 done");
                        break;
                    case "QUIT": Say("221 bye"); return;
                    default: Say("502 no"); break;
                }
            }
        }

        /// <summary>
        /// Stopping the listener ends the accept loop; sessions already open run on until their
        /// client disconnects.
        /// </summary>
        public void Dispose() => _listener.Stop();
    }
}
