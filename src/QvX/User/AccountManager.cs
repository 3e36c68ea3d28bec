using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eto.Forms;
using LanraVia;
using LanraVia.User;
using Pe;
using QvxAppShared;
using QvxAppShared.Native;

namespace QvX.User
{
    /// <summary>
    /// The user's account and licences (QvxApp.AccountManager): the shop login (kept in the settings), the account
    /// data with its licences (read from and written to the licence file by qhT), the talks with the licence
    /// service (LicenseServerClient), and the edition in force that follows from the licences (QvxApp.ActualVersion:
    /// ihX.euG of uh7.prU, Mhx with no licence).
    /// </summary>
    public class AccountManager
    {
        readonly AppSettings settings;
        readonly qhT licenseFile;
        chd account;
        Authentification auth;
        readonly Authentification magazineAuth = new Authentification();
        bool verifying;

        public event Action<bool> OnVerifying;

        public AccountManager(AppSettings settings, string folder)
        {
            this.settings = settings;
            licenseFile = new qhT(folder);
            auth = settings.QvShopUser;
            try
            {
                account = licenseFile.Xuw();
            }
            catch (Exception)
            {
                // A licence file that does not read (another key, damaged) counts as none.
                account = null;
            }
            if (account == null)
            {
                account = chd.jrx(Hardware.GetDeviceInfo()?.Psm());
            }
            if (account.rr6 == null)
            {
                account.rr6 = new List<HUC>();
            }
            UpdateVersion();
        }

        /// <summary>The edition the licences give: ihX.euG of the best usable licence, Mhx with none.</summary>
        void UpdateVersion()
        {
            HUC.vsa(account);
            QvxApp.ActualVersion = ihX.euG(uh7.prU(account));
        }

        /// <summary>Opening the account window: the login is read anew from the settings.</summary>
        public void b7R()
        {
            auth = settings.QvShopUser;
        }

        /// <summary>After changes in the account window: the login is stored and the edition recomputed.</summary>
        public void U7B()
        {
            settings.QvShopUser = auth;
            UpdateVersion();
        }

        /// <summary>True when a licence gives an edition (not Mhx, the edition without licence).</summary>
        public bool jFC()
        {
            return !(QvxApp.ActualVersion is Mhx);
        }

        /// <summary>With a licence: verifies the account again when it is due (chd.RrQ).</summary>
        public async void v79()
        {
            if (!account.RrQ() || !auth.IsOk)
                return;
            try
            {
                await b7P();
            }
            catch (Exception)
            {
                // kept in the account (RrY) and shown when the account window opens next (RFH)
            }
        }

        /// <summary>True when the last talk with the licence service failed.</summary>
        public bool RFH()
        {
            return !string.IsNullOrEmpty(account.RrY);
        }

        /// <summary>The account details: ids, client name, licences, and the last error.</summary>
        public string nF0()
        {
            string text = account.Crm();
            HelperX.AddToString(ref text, Environment.NewLine, account.ToString());
            HelperX.AddToString(ref text, Environment.NewLine, account.RrY);
            return text;
        }

        public Authentification TFN()
        {
            return auth;
        }

        public chd pFk()
        {
            return account;
        }

        public Authentification nFy()
        {
            return magazineAuth;
        }

        public bool J72()
        {
            return verifying;
        }

        /// <summary>Licences that are ordered and not yet activated here (HUC.CanBeActivated).</summary>
        public int aFD()
        {
            return account.rr6.Count(m => m.CanBeActivated());
        }

        async Task Talk(Func<Task> talk)
        {
            verifying = true;
            OnVerifying?.Invoke(true);
            try
            {
                await talk();
                account.RrY = null;
            }
            catch (Exception e)
            {
                account.RrY = e.Message;
                throw;
            }
            finally
            {
                UpdateVersion();
                verifying = false;
                OnVerifying?.Invoke(false);
            }
        }

        /// <summary>
        /// Verify: finds (or registers) the client of the login and this device at the licence service, reads the
        /// client's licences, and stores the account in the licence file.
        /// </summary>
        public Task b7P()
        {
            return Talk(async () =>
            {
                settings.QvShopUser = auth;
                int clientid = await LicenseServerClient.GetClientId(auth, account.mug);
                if (clientid > 0)
                    account.au0 = clientid;
                await LicenseServerClient.EnsureClientRegistered(account, auth);
                var device = await LicenseServerClient.GetOrCreateDevice(Hardware.GetDeviceInfo(), account.Eub);
                if (device != null)
                    account.OuH = device.Id;
                if (account.au0 > 0)
                    uh7.lr4(account.rr6, await LicenseServerClient.GetClientModules(account.au0));
                account.BrJ();
                HUC.vsa(account);
                await LicenseServerClient.ReportDeviceStatus(account.OuH, account.xuy);
                await licenseFile.JuP(account);
            });
        }

        /// <summary>Activate demo: the device trial (DhG) of this device, as the licence service keeps it.</summary>
        public Task F7w()
        {
            return Talk(async () =>
            {
                var device = await LicenseServerClient.GetOrCreateDevice(Hardware.GetDeviceInfo(), account.Eub);
                if (device == null)
                    return;
                account.OuH = device.Id;
                var trial = await LicenseServerClient.GetDeviceModule(device);
                if (!account.rr6.Any(m => m.Serial == trial.Serial))
                    account.rr6.Add(trial);
                HUC.vsa(account);
                await licenseFile.JuP(account);
            });
        }

        /// <summary>Activates the account's licences on this device.</summary>
        public Task D7m()
        {
            return Talk(async () =>
            {
                await LicenseServerClient.ActivateModules(account, auth);
                HUC.vsa(account);
                await licenseFile.JuP(account);
            });
        }

        /// <summary>Deactivates the licences: each gets a cancellation, which is sent to the licence service.</summary>
        public Task X7Q(List<HUC> licenses)
        {
            return Talk(async () =>
            {
                foreach (var license in licenses)
                    license.RegisterCancel();
                await LicenseServerClient.SaveNewActivations(licenses);
                HUC.vsa(account);
                await licenseFile.JuP(account);
            });
        }

        /// <summary>Deactivates one licence, after asking when confirm is set.</summary>
        public async Task s7J(HUC license, bool confirm)
        {
            if (confirm && !Helper.AskOkCancel(license.LongName(), LanraVia.Localization.AppResources.LicDeactivateAll, MessageBoxDefaultButton.Cancel))
                return;
            await X7Q(new List<HUC> { license });
        }

        /// <summary>Imports licences by (serial, article number); gives the licence service's answer for each.</summary>
        public async Task<string> R7K(List<Tuple<string, string>> licenses)
        {
            string text = "";
            await Talk(async () =>
            {
                foreach (var license in licenses)
                {
                    string answer = await LicenseServerClient.ActivateSerial(license.Item1, license.Item2, account);
                    HelperX.AddToString(ref text, Environment.NewLine, answer);
                }
                HUC.vsa(account);
                await licenseFile.JuP(account);
            });
            return text;
        }
    }
}
