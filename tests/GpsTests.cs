using LanraVia;
using LanraVia.Db;
using LanraVia.Navi;
using QvxAppShared;
using SylaNor.Maps.Dashboard;
using Xunit;

// Joins through the program's start: the location service's fixes (the NMEA file QVX_NMEA names) become
// the program's CurrentLocation, logged in GpsOnlineLogs, shared with the services stand-in and handed to the active
// route's guidance, whose status the active map's navigation panel shows.
[Collection("Program")]
public class GpsTests
{
    [Fact]
    public void J13_FixesOfTheNmeaFile_AreLogged_AndGuideAlongTheActiveRoute()
    {
        var home = ProgramStart.NewHome();
        ProgramStart.Run(home);
        // navigation from A (47.00, 11.00) to B 760 m east, then C 1110 m north of B
        var route = NaviOnlineTests.Route(OptionFlags.EngineOffroad, (47.0, 11.01), (47.01, 11.01));
        route.PrepareNavi(new Waypoint { Lat = 47.0, Lon = 11.0 }, QvxApp.DatabaseFactory.StandardDb(DefaultDbs.DbType.GpsOnline), false, true);
        route.Save(true);
        QvxApp.AppSettings.ActiveRouteID = route.Mark.Id;
        QvxApp.AppSettings.TracklogResolution = 0;
        QvxApp.AppSettings.ShareMyLocation = true;
        QvxApp.AppSettings.ShareMyUID = "a1b2";
        var server = Services.ServicesServer.Start(0);
        HelperWeb.ServiceHost = server.BaseUrl;
        var nmea = Path.Combine(home, "drive.nmea");
        File.WriteAllLines(nmea, new[]
        {
            "$GPGGA,120000,4700.0000,N,01100.0000,E,1,08,0.9,600.0,M,47.0,M,,*4B",
            "$GPRMC,120000,A,4700.0000,N,01100.0000,E,20.0,90.0,010624,,,A*6C",
            "$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1*39",
            "$GPRMC,120001,A,4700.0000,N,01100.3000,E,20.0,90.0,010624,,,A*6A",
            "$GPRMC,120002,A,4700.0000,N,01100.5940,E,20.0,90.0,010624,,,A*68",
        });
        Environment.SetEnvironmentVariable("QVX_NMEA", nmea);
        string shared;
        try
        {
            ProgramStart.Run(home);
            shared = new HttpClient().GetStringAsync(server.BaseUrl + "/tables/LocationRecordFull/a1b2").Result;
        }
        finally { Environment.SetEnvironmentVariable("QVX_NMEA", null); HelperWeb.ServiceHost = null; server.Stop(); }
        // the first fix is shared at once (the share interval is a minute), while the fixes come at their pace
        var sharedpos = LanraVia.Live.Azure.HelperAzure.StringToLocation((string)Newtonsoft.Json.Linq.JObject.Parse(shared)["Location"]);
        Assert.Equal((47.0, 11.0), (sharedpos.Latitude, sharedpos.Longitude));

        var log = QvxApp.DatabaseFactory.StandardDb(DefaultDbs.DbType.GpsOnline);
        var track = (Track)log.FindFirstMark(QvxApp.AppSettings.ShareMyID, EnumsConsts.eDatatypes.Track);
        Assert.Equal(new[] { 11.0, 11.005, 11.0099 }, log.GetTrackPoints(track).OrderBy(p => p.Pos).Select(p => Math.Round(p.Lon, 6)));
        // the last fix, 8 m before B: 1110 m more from B to C
        var panels = QvxApp.MapsManager.Active.Panels;
        Assert.Contains("Dest: 1.12km", panels.OfType<NaviInstructionsPanel>().Single().Text);
        Assert.Contains("37km/h", panels.OfType<GpsCurrentPanel>().Single().Text);
    }

    [Fact]
    public void J52_GuidanceSpeech_SaysAPhraseOnceAndInTheOrderAsked()
    {
        // espeak-ng, as the program starts it, writes what it is to say into a file
        var bin = Directory.CreateTempSubdirectory("bin").FullName;
        var spoken = Path.Combine(bin, "spoken");
        File.WriteAllText(Path.Combine(bin, "espeak-ng"), "#!/bin/sh\necho \"$2\" >> " + spoken + "\n");
        File.SetUnixFileMode(Path.Combine(bin, "espeak-ng"), UnixFileMode.UserRead | UnixFileMode.UserExecute);
        var path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
        try
        {
            foreach (var text in new[] { "Now Start east.", "Now Start east.", "Station", "Now Start east." })
                QvxAppShared.Native.Speech.SpeakThis(text, false);
            for (int i = 0; i < 100 && (!File.Exists(spoken) || File.ReadAllLines(spoken).Length < 3); i++)
                Thread.Sleep(50);
        }
        finally { Environment.SetEnvironmentVariable("PATH", path); }
        Assert.Equal(new[] { "Now Start east.", "Station", "Now Start east." }, File.ReadAllLines(spoken));
    }
}
