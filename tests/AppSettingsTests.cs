/*
 * Checks that JsonAppSettings writes each changed setting to AppSettings.json in its home folder,
 * and that a second instance on the same folder reads the values back, with two of them adjusted
 * on the way.
 */
using LanraVia;
using LanraVia.Geo;
using QvxAppShared;
using Xunit;

// J18: the program's settings store (AppSettings.json in the home folder) behind LanraVia's AppSettings.
public class AppSettingsTests
{
    [Fact]
    public void J18_SettingsSavedAndReadBackThroughTheStore()
    {
        var home = Directory.CreateTempSubdirectory("qvxhome").FullName;
        var settings = new JsonAppSettings(home);
        // A fresh folder gives the defaults: GPS on and no usable map center.
        Assert.True(settings.GpsActive);
        Assert.False(settings.MapCenter.IsOk);

        settings.MapZoomlevel = 7.5f;
        settings.MapCenter = new Coordinate(48.1, 11.5, 520);
        settings.UpdateLastCheck = new DateTime(2026, 12, 1, 10, 30, 0);
        settings.QvShopUser = new LanraVia.User.Authentification { UserPassword64 = "dXNlcjpwdw==" };
        settings.NaviOptions = (int)(eNaviOptions.FOLLOW_ME | eNaviOptions.SHOW_WPFLIST3D);
        settings.SharedIntervallSeconds = 20;
        // The file exists without an explicit save call, so the setters themselves write to the
        // store.
        Assert.True(File.Exists(Path.Combine(home, "AppSettings.json")));

        var reread = new JsonAppSettings(home);
        Assert.Equal(7.5f, reread.MapZoomlevel);
        Assert.Equal((48.1, 11.5, 520.0), (reread.MapCenter.Latitude, reread.MapCenter.Longitude, reread.MapCenter.Altitude));
        Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0), reread.UpdateLastCheck);
        Assert.Equal("dXNlcjpwdw==", reread.QvShopUser.UserPassword64);
        // List display flags are never handed out; intervals of 30 s or less are not taken.
        Assert.Equal((int)eNaviOptions.FOLLOW_ME, reread.NaviOptions);
        // The value set was 20, and the store hands back 30 in its place.
        Assert.Equal(30, reread.SharedIntervallSeconds);
    }
}
