using LanraVia;
using QvxAppShared;
using Xunit;

// J18: LanraVia's AppSettings in the store the program gives it (AppSettings.json of its home folder).
[Collection("Program")]
public class AppSettingsTests
{
    [Fact]
    public void J18_TheProgramsSettingsKeepOnlyWhatTheirRulesTake()
    {
        var home = ProgramStart.NewHome();
        ProgramStart.Run(home);
        Assert.True(QvxApp.AppSettings.GpsActive);
        Assert.False(QvxApp.AppSettings.MapCenter.IsOk);
        QvxApp.AppSettings.NaviOptions = (int)(eNaviOptions.FOLLOW_ME | eNaviOptions.SHOW_WPFLIST3D);
        QvxApp.AppSettings.SharedIntervallSeconds = 20;

        ProgramStart.Run(home);
        // List display flags are never handed out; intervals of 30 s or less are not taken.
        Assert.Equal((int)eNaviOptions.FOLLOW_ME, QvxApp.AppSettings.NaviOptions);
        Assert.Equal(30, QvxApp.AppSettings.SharedIntervallSeconds);
    }
}
