/*
 * Licence tests in two classes. One runs the program through the account window with an unreadable
 * licence file and checks that the file stays unchanged and the edition stays Mhx. The other
 * builds accounts in memory, each from HUC licences with one activation, and checks the answers of
 * uh7.Ar5, the trial from DhG.Uu1, uh7.Vro on article numbers and ActivationStatus.
 */
using System;
using System.IO;
using System.Text;
using LanraVia.Localization;
using Pe;
using QvxAppShared;
using Xunit;
using static QvxUserShared.User;

[Collection("Program")]
public class LicenceProgramTests
{
    // J44: the main window's account item opens the account window; Verify fails (the licence service's request
    // template is a hidden string, so no request is formed; the service stand-in would refuse it), the window shows
    // the failure, and the program stays the edition without licence, unverified: a licence file it cannot read
    // counts as none and is not written over.
    [Fact]
    public void J44_AccountWindowShowsTheFailedVerifyAndTheEditionStaysWithoutLicence()
    {
        var home = ProgramStart.NewHome();
        // QvShopUser holds user and password, joined by a colon, in base64, so the account window
        // has credentials for Verify.
        File.WriteAllText(Path.Combine(home, "AppSettings.json"), "{\"QvShopUser\":\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes("user@example.org:pw")) + "\"}");
        var licenceFile = Path.Combine(home, mQO.HI3u(139542));
        File.WriteAllBytes(licenceFile, new byte[16]);
        // The clicks name the account item and the Verify button by their localized texts, the
        // same texts the assertion searches for.
        var text = ProgramStart.Run(home, AppResources.TextAccount + "," + AppResources.AccountVerify);
        Assert.Contains("click: " + AppResources.AccountVerify + "\nmessage: ", text);
        Assert.True(QvxApp.AccountManager.RFH());
        Assert.Equal(new byte[16], File.ReadAllBytes(licenceFile));
        Assert.IsType<Mhx>(QvxApp.ActualVersion);
        Assert.False(QvxApp.AccountManager.pFk().xuy);
    }
}

public class LicenceRuleTests
{
    static HUC Licence(string article, DateTime activated, int days)
    {
        var licence = new HUC { QvArticleNo = article, Serial = "S1", OrderStatus = "OK", UsageDays = days, MaxUsage = 1 };
        licence.Add(new C4s { Created = activated, LicGuid = "fp", ModuleId = 1 });
        return licence;
    }

    static chd Account(params HUC[] licences)
    {
        var account = chd.jrx("fp");
        account.rr6 = new System.Collections.Generic.List<HUC>(licences);
        HUC.vsa(account);
        return account;
    }

    [Fact]
    public void ModuleIsRefusedWithoutLicenceAndByTheEditionWithoutLicence()
    {
        string article = new Vha().QvArticleNo;
        Assert.Equal(ModuleUsageAllowed.NoLicenseForModuleFound, uh7.Ar5(article, Account(), new Mhx()));
        Assert.IsType<Mhx>(ihX.euG(uh7.prU(Account())));
        Assert.False(new Vha().QGVL(ModuleFeature.RouteOptimization));
    }

    [Fact]
    public void DeviceTrialRefusesAfterItsDays()
    {
        // Activated 27 days ago the trial of 7 is refused with an exception, while 25.5 days ago
        // gives one whose UsageDays is 25 and whose xhv() is true.
        Assert.ThrowsAny<Exception>(() => DhG.Uu1(7, DateTime.Now.AddDays(-27)));
        var trial = DhG.Uu1(7, DateTime.Now.AddDays(-25.5));
        Assert.Equal(25, trial.UsageDays);
        Assert.True(trial.xhv());
        var expired = Account(Licence(trial.QvArticleNo, trial.Created, trial.UsageDays));
        Assert.True(expired.rr6[0].Is2_Expired());
        // A licence built from that trial counts as expired, and Ar5 then finds no licence for the
        // module.
        Assert.Equal(ModuleUsageAllowed.NoLicenseForModuleFound, uh7.Ar5(trial.QvArticleNo, expired, new sh2()));
    }

    [Fact]
    public void ArticleNumbersMatchExactlyOrByPrefixFromSixCharacters()
    {
        // Case is ignored, and a longer number matches a six-character prefix either way, while
        // three characters match only when equal; null or empty never match.
        Assert.True(uh7.Vro("ABC123", "abc1234"));
        Assert.True(uh7.Vro("ABC1234", "ABC123"));
        Assert.False(uh7.Vro("AB1", "AB12"));
        Assert.True(uh7.Vro("AB1", "AB1"));
        Assert.False(uh7.Vro(null, null));
        Assert.False(uh7.Vro("", ""));
    }

    [Fact]
    public void ActivationStatusFollowsTheInstallationLocksAndCancellations()
    {
        string article = new Vha().QvArticleNo;
        var other = Licence(article, DateTime.Now, 0);
        other.Activations[0].LicGuid = "another";
        other.Activations[0].ActGuid = 99;
        Assert.Equal(ModuleActivationStatus.ErrorOtherClient, Account(other).rr6[0].ActivationStatus);
        var locked = Licence(article, DateTime.Now, 0);
        locked.Locked = 1;
        Assert.Equal(ModuleActivationStatus.NotAvailable, Account(locked).rr6[0].ActivationStatus);
        Assert.Equal(ModuleActivationStatus.Useless, Account(Licence("XYZ9999", DateTime.Now, 0)).rr6[0].ActivationStatus);
        var account = Account(Licence(article, DateTime.Now, 0));
        // After RegisterCancel and a new vsa run the licence has no activation, and Ar5 answers
        // ModuleNotActivated instead of NoLicenseForModuleFound.
        account.rr6[0].RegisterCancel();
        HUC.vsa(account);
        Assert.Equal(ModuleActivationStatus.NotActivated, account.rr6[0].ActivationStatus);
        Assert.Null(account.rr6[0].Activation);
        Assert.Equal(ModuleUsageAllowed.ModuleNotActivated, uh7.Ar5(article, account, new sh2()));
    }
}
