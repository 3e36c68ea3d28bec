using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using LanraVia.Db;
using LanraVia.Diagnose;
using LanraVia.NetDrop;
using SQLite;
using QvxAppShared.NetDrop;
using Xunit;

// J25: marks sent to another device on the network (NetDrop: UDP discovery, TCP transfer, UDP answer).
// On one host only one listener can hold the port, so the program finds and sends to itself: QVX_NETDROP_IP keeps its
// address and its discovery on loopback.
public class NetDropTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory("netdrop").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    class Log : IDiagnose
    {
        public readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();
        public string LogFile => null;
        public void AddEvent(string source, EventType whichtype, string message, bool showmessagebox = false) => Lines.Enqueue(message);
        public string GetAllMessages(EventType whichtype, string source) => string.Join("\n", Lines);
        public bool HasEvents(EventType whichtype, string source) => !Lines.IsEmpty;
    }

    ViewModel Db(string name)
    {
        var path = Path.Combine(_dir, name + ".qvmdb");
        return new ViewModel(new SQLiteConnectionEx(path, false), path, name, EnumsConsts.eDatatypes.All);
    }

    static async Task Until(Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++) await Task.Delay(50);
        Assert.True(done());
    }

    [Fact]
    public async Task J25_DiscoverADeviceSendASelectionAndGetTheAnswer()
    {
        Environment.SetEnvironmentVariable("QVX_NETDROP_IP", "127.0.0.2");
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();

        using var inbox = Db("Empfang");
        using var outbox = Db("Touren");
        var gipfel = new Waypoint { Name = "Gipfel", Lat = 47.42, Lon = 10.98 };
        outbox.SaveMark(gipfel);

        var log = new Log();
        var settings = new DropSettings { Port = port };
        var manager = new DropManager(new NetDropPlatform(inbox, settings), log);
        Assert.False(await manager.Scan(EnumsConsts.eDatatypes.Waypoint));   // not listening: no scan
        settings.Listening = true;
        await Until(() => manager.WorkerStatus?.StartsWith("Listening as") == true);

        // the scan reaches this program itself on loopback; it answers with its name and destination
        var scan = manager.Scan(EnumsConsts.eDatatypes.Waypoint);
        Assert.True(await scan);
        var device = Assert.Single(manager.AvailableDevices);
        Assert.Equal(Tools.GeOwnName(), device.Name);
        Assert.Equal("Waypoint -> Empfang", ((DropDevice)device).Info);

        // send the selection: stored in the receiving database, the answer comes back
        // (the receiver's TCP listener starts on a pool thread when the hello arrives)
        for (int i = 0; ; i++)
        {
            try { await device.Send(new List<IMarkEx> { new WaypointEx(gipfel, outbox) }); break; }
            catch (SocketException) when (i < 50) { await Task.Delay(100); }
        }
        await Until(() => log.Lines.Any(t => t.StartsWith("Recv: Info") && t.Contains("1 imported into Empfang: Gipfel")));
        var received = (Waypoint)inbox.FindFirstMark("Gipfel", EnumsConsts.eDatatypes.Waypoint);
        Assert.Equal((47.42, 10.98), (received.Lat, received.Lon));
        Assert.Equal(1, outbox.FindFirstMark("Gipfel", EnumsConsts.eDatatypes.Waypoint).Id);   // the sender's mark stays as it was

        settings.Listening = false;
        Assert.Empty(manager.AvailableDevices);
    }
}
