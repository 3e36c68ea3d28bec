/*
 * Builds and shows a single modal account dialog whose content is a four-tab panel for account
 * credentials, owned licenses, manual license import and a separate login. BFj creates the dialog
 * only when none is open and otherwise refocuses the existing one. Its Closed handler reads the
 * shared static licensesChanged flag, which each tab sets through MarkLicensesChanged after
 * credential edits or successful account operations. Each tab body is built lazily through a
 * LazyTabPage factory. The account and import tabs subscribe to AccountManager.OnVerifying so
 * their buttons and hints follow the verification state. qFY and wF9 are standalone prompts that
 * offer to open a shop page for an article number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eto.Drawing;
using Eto.Forms;
using LanraVia;
using LanraVia.Localization;
using QvxAppShared;
using QvxAppShared.Settings.Controls;
using QvxAppShared.UI;
using static QvxUserShared.User;
using Label = Eto.Forms.Label;
using Padding = Eto.Drawing.Padding;

namespace Pe {
    public class d4K : Panel {
        /// <summary>
        /// Shared by the tab handlers and the static Closed handler. BFj resets it to false at the
        /// start of each call and MarkLicensesChanged sets it, so U7B runs on close only if
        /// something changed during this dialog session.
        /// </summary>
        private static bool licensesChanged;

        /// <summary>
        /// Non-null only while a dialog is open. The Closed handler clears it, so the next BFj call
        /// builds a new dialog instead of focusing the closed one.
        /// </summary>
        private static DialogEx accountDialog;

        /// <summary>
        /// Initial dialog width. ContentWidth below is the fixed width given to the wide labels
        /// inside the tabs.
        /// </summary>
        private static int DialogWidth = 700;
        private static int ContentWidth = 600;

        /// <summary>
        /// The flag is reset and b7R called before anything else, so changes from an earlier
        /// session cannot trigger the close-time processing. The title joins
        /// AppResources.TextAccount with a prefix and the running assembly's version. The returned
        /// task completes when the modal dialog returns on the creating path, and right after Focus
        /// on the other path.
        /// </summary>
        internal static async Task BFj() {
            licensesChanged = false;
            QvxApp.AccountManager.b7R();

            if (accountDialog == null) {
                var content = new d4K();

                var appVersion = mQO.HI3u(100980) + HelperX.GetAssemblyVersion(Assembly.GetExecutingAssembly());
                var title = AppResources.TextAccount + appVersion;
                var header = AppResources.AccountManage;
                accountDialog = new DialogEx(title, header, content, mQO.HI3u(169524));
                // The shop link URL uses one of two suffixes, chosen by LocalizedStrings.IsGerman.
                accountDialog.AddLink(AppResources.TextVisitQvShop, mQO.HI3u(169568) + (LocalizedStrings.IsGerman ? mQO.HI3u(169650) : mQO.HI3u(169622)));
                accountDialog.Size = new Size(DialogWidth, 600);
                accountDialog.Resizable = true;
                accountDialog.TakeLocation();
                accountDialog.AbortButton.Text = AppResources.CloseButton;

                // U7B runs before jFC, so the license check follows any processing triggered by
                // this session's changes. The static reference is cleared last, after the message
                // or v79.
                accountDialog.Closed += (a, b) => {
                    if (licensesChanged) {
                        QvxApp.AccountManager.U7B();
                    }

                    if (!QvxApp.AccountManager.jFC()) {
                        Helper.ShowMessage(AppResources.AccountNoQvxLicense);
                    } else {
                        QvxApp.AccountManager.v79();
                    }

                    accountDialog = null;
                };

                await accountDialog.ShowModalAsync();
            } else {
                accountDialog.Focus();
            }
        }

        /// <summary>
        /// Marshals onto the UI thread so it can be called from background code. When RFH is true,
        /// the account details text is passed to Helper.ShowMessage before the dialog opens.
        /// </summary>
        public static void mFL() {
          Application.Instance.Invoke(() => { 
            if (QvxApp.AccountManager.RFH()) {
                    Helper.ShowMessage(QvxApp.AccountManager.nF0());
                }

                // A repeated call while the dialog is open only refocuses it, but the RFH message
                // is still shown each time.
                BFj();
            });
        }

        /// <summary>
        /// The flag is static, so it outlives this panel and is read by the Closed handler.
        /// </summary>
        private void MarkLicensesChanged() {
            licensesChanged = true;
        }

        /// <summary>
        /// Joins two resource strings with fixed separators and formats the result with the article
        /// number, serial, feature activation value and shop id. An empty string is passed for the
        /// shop id when it is ShN.Navi. If the user confirms, a shop URL ending in the article
        /// number is opened.
        /// </summary>
        internal static void qFY(string sArticleNo, string sSerial, ModuleUsageAllowed featureActivation, ShN shopId = ShN.Navi) {
            var msg = string.Format(LanraVia.Localization.AppResources.AccountArticleNoLicFound + mQO.HI3u(140568) + LanraVia.Localization.AppResources.AccountAskGotoShop + mQO.HI3u(140598), sArticleNo, sSerial, featureActivation.ToString(), shopId == ShN.Navi ? "" : shopId.ToString());
            if (Helper.AskOkCancel(msg)) {
                Helper.OpenUrl(mQO.HI3u(140628) + sArticleNo);
            }
        }

        /// <summary>
        /// Same confirm-then-open pattern as qFY. Here the shop id is the first format argument
        /// even when it is ShN.Navi, followed by the article number and feature name, and the URL
        /// uses the same prefix as qFY.
        /// </summary>
        internal static void wF9(string articleNo, string featurename, ShN shopId = ShN.Navi) {
            if (Helper.AskOkCancel(string.Format(AppResources.AccountQvxVersionNeededForFunktion + mQO.HI3u(107726) + AppResources.AccountAskGotoShop, shopId, articleNo, featurename))) {
                Helper.OpenUrl(mQO.HI3u(140628) + articleNo);
            }
        }

        /// <summary>
        /// mQk.HuenTz runs before any control is created. Pages are added in the order account,
        /// licenses, manual import, login, and Xm8 is given index 0 only after all four exist.
        /// </summary>
        public d4K() {
            mQk.HuenTz();
            LazyTabControl tabs = new LazyTabControl();
            tabs.Pages.Add(CreateAccountTab());
            tabs.Pages.Add(CreateLicensesTab());
            tabs.Pages.Add(CreateManualImportTab());
            tabs.Pages.Add(CreateLoginTab());
            tabs.Xm8(0);
            Content = tabs;
            Padding = new Padding(6);
        }

        private LazyTabPage CreateAccountTab() {
            return LazyTabPage.Fmw(CreateAccountControl, AppResources.TextAccount);
        }

        /// <summary>
        /// The only page that passes false as the third Fmw argument; the others use the default.
        /// </summary>
        private LazyTabPage CreateLicensesTab() {
            return LazyTabPage.Fmw(CreateLicensesControl, AppResources.AccountMyLicenses, false);
        }

        private LazyTabPage CreateManualImportTab() {
            return LazyTabPage.Fmw(CreateManualImportControl, AppResources.AccountManualImport);
        }

        private LazyTabPage CreateQv7ImportTab() {
            return LazyTabPage.Fmw(CreateQv7ImportControl, mQO.HI3u(140706));
        }

        private LazyTabPage CreateLoginTab() {
            return LazyTabPage.Fmw(CreateLoginControl, mQO.HI3u(140730));
        }

        /// <summary>
        /// Builds the account tab from credential fields bound to the Authentification returned by
        /// TFN, a verify button, demo and activation buttons and a details label. The button
        /// handlers are attached before UpdateUi is assigned. They call it through the captured
        /// variable, which holds the lambda by the time any click can happen. UpdateUi is
        /// registered on OnVerifying and called once with J72, so the initial state matches the
        /// current verification status.
        /// </summary>
        private Control CreateAccountControl() {
            int labelWidth = 100;
            int textfieldWidth = 200;
            int buttonWith = 170;
            // Declared as null first so the closures below can capture them before they are
            // assigned.
            ButtonWithProgress VerifyButton = null;
            Action<bool> UpdateUi = null;

            // Create the UI Controls
            Action<object, object> valueChanged = (o, b) => {
                // Upon entry of a new value for Username or password, change the 
                // buttons Enable state
                MarkLicensesChanged();
                // IsOk is read again from TFN on each value change, so the verify button follows
                // the current validity of the credentials.
                VerifyButton.Enabled = QvxApp.AccountManager.TFN().IsOk;
            };
            LanraVia.User.Authentification auth = QvxApp.AccountManager.TFN();
            // Both fields bind to the same auth object; the string keys select which member each
            // field edits, and the password field passes true as its last argument.
            var AccountEmailSetting = new NumericSettingControl<string>(AppResources.TextLoginEmail, auth, mQO.HI3u(140754), 0, labelWidth, textfieldWidth) { ValueChangedAction = valueChanged };
            var AccountPasswordSetting = new NumericSettingControl<string>(AppResources.TextLoginPassword, auth, mQO.HI3u(140774), 0, labelWidth, textfieldWidth, true) { ValueChangedAction = valueChanged };

            var welcomeLabel = new Label { Text = AppResources.AccountWelcome, Width = ContentWidth };
            var WelcomeText = welcomeLabel;
            var AccountDetails = new Label { Width = ContentWidth };
            // An empty device name is replaced by the machine name before the textbox is created,
            // so the box starts from that name rather than empty.
            if (string.IsNullOrEmpty(QvxApp.AccountManager.pFk().Eub)) {
                QvxApp.AccountManager.pFk().Eub = Environment.MachineName;
            }

            var DeviceName = new LabelTextbox(AppResources.TextDeviceName, QvxApp.AccountManager.pFk().Eub, labelWidth, textfieldWidth);
            VerifyButton = new ButtonWithProgress(AppResources.AccountVerify, buttonWith, true) { Enabled = QvxApp.AccountManager.TFN().IsOk };
            // Executing is reported before the await, so progress shows while b7P runs. On success
            // the flag is set before the finished report. On failure UpdateUi(false) re-enables
            // the buttons according to the current state.
            VerifyButton.Click += async (sender, e) => {
                try {
                    VerifyButton.ReportProgress("", eReportStatus.Executing, 0);
                    await QvxApp.AccountManager.b7P();
                    MarkLicensesChanged();
                    VerifyButton.ReportProgress(mQO.HI3u(113706), eReportStatus.Finished, 0);
                } catch (Exception exception) {
                    Helper.ShowException(exception);
                    VerifyButton.ReportProgress(mQO.HI3u(177894), eReportStatus.Failed, 0);
                    UpdateUi(false);
                }
            };
            var DemoButton = new ButtonWithProgress(AppResources.AccountActivateDemo, buttonWith, true) { Visible = false };
            DemoButton.Click += async (sender, e) => {
                try {
                    DemoButton.ReportProgress("", eReportStatus.Executing, 0);
                    await QvxApp.AccountManager.F7w();
                    MarkLicensesChanged();
                    DemoButton.ReportProgress(mQO.HI3u(113706), eReportStatus.Finished, 0);
                } catch (Exception exception) {
                    Helper.ShowException(exception);
                    DemoButton.ReportProgress(mQO.HI3u(177894), eReportStatus.Failed, 0);
                    UpdateUi(false);
                }
            };
            // On success this handler reports nothing itself; its text is set by UpdateUi, which
            // writes the waiting count whenever it is called with false.
            var ActivationButton = new ButtonWithProgress(AppResources.ActivateAppTitle, buttonWith, true) { Visible = false };
            ActivationButton.Click += async (sender, e) => {
                try {
                    ActivationButton.ReportProgress("", eReportStatus.Executing, 0);
                    await QvxApp.AccountManager.D7m();
                    MarkLicensesChanged();
                } catch (Exception exception) {
                    Helper.ShowException(exception);
                    ActivationButton.ReportProgress(mQO.HI3u(177894), eReportStatus.Failed, 0);
                    UpdateUi(false);
                }
            };
            // Wrapped in Invoke so it can be called from the OnVerifying event. When the flag is
            // true, activation, verify and demo are disabled. When it is false they are enabled,
            // and verify only if TFN().IsOk. Activation is visible only when aFD() is above zero:
            // count 3 with false shows ActivateCountWaiting formatted with 3, while count 0 writes
            // an empty text.
            UpdateUi = isDemoAllowed => Application.Instance.Invoke(() => {
                int count = QvxApp.AccountManager.aFD();
                ActivationButton.Visible = count > 0;
                ActivationButton.Enabled = !isDemoAllowed;
                if (!isDemoAllowed) {
                    ActivationButton.ReportProgress(count == 0 ? "" : string.Format(AppResources.ActivateCountWaiting, count), eReportStatus.Finished, 0);
                }

                // The non-short-circuit & evaluates TFN() even when the flag is true.
                VerifyButton.Enabled = (!isDemoAllowed) & QvxApp.AccountManager.TFN().IsOk;
                // The demo button is visible only when the running version is an Mhx.
                DemoButton.Visible = QvxApp.ActualVersion is Mhx;
                DemoButton.Enabled = !isDemoAllowed;
                AccountDetails.Text = QvxApp.AccountManager.nF0();
            });
            // Subscribed on the shared AccountManager each time this tab is built, and the handler
            // captures this tab's controls.
            QvxApp.AccountManager.OnVerifying += isVerifying => UpdateUi(isVerifying);
            UpdateUi.Invoke(QvxApp.AccountManager.J72());

            return StandardLayouts.VerticalLayout(new object[] { WelcomeText, AccountEmailSetting, AccountPasswordSetting, VerifyButton, AccountDetails, DeviceName, DemoButton, ActivationButton });
        }

        /// <summary>
        /// Builds the licenses tab around U4x, which receives the restore-all button and a
        /// per-license deactivate callback; xFW(null) is called once before the control is
        /// returned.
        /// </summary>
        private Control CreateLicensesControl() {
            var RestoreAllLicenseButton = new ButtonWithProgress(QvLoc.Resources.Resources7.r6130 + mQO.HI3u(140794));
            RestoreAllLicenseButton.Click += async (sender, e) => {
                // The confirmation defaults to Cancel. Only on OK are all entries of pFk().rr6
                // with ActivationStatus Activated collected into a new list and passed to X7Q.
                if (Helper.AskOkCancel(AppResources.LicDeactivateAll, null, MessageBoxDefaultButton.Cancel)) {
                    try {
                        RestoreAllLicenseButton.ReportProgress("", eReportStatus.Executing, 0);
                        await QvxApp.AccountManager.X7Q(QvxApp.AccountManager.pFk().rr6.Where(m => m.ActivationStatus == ModuleActivationStatus.Activated).ToList());
                        MarkLicensesChanged();
                        RestoreAllLicenseButton.ReportProgress("", eReportStatus.Finished, 0);
                    } catch (Exception exception) {
                        Helper.ShowException(exception);
                        RestoreAllLicenseButton.ReportProgress(mQO.HI3u(177894), eReportStatus.Failed, 0);
                    }
                }
            };

            // Per-license callback for U4x. It passes the license and the confirm flag straight to
            // s7J and drives the progress of the shared restore-all button rather than a button of
            // its own.
            Action<HUC, bool> deactivateLicenseButtonOnClick =
                async (lic, confirm) => {
                    RestoreAllLicenseButton.ReportProgress("", eReportStatus.Executing, 0);
                    await QvxApp.AccountManager.s7J(lic, confirm);
                    MarkLicensesChanged();
                    RestoreAllLicenseButton.ReportProgress("", eReportStatus.Finished, 0);
                };

            var control = new U4x(RestoreAllLicenseButton, deactivateLicenseButtonOnClick);
            control.xFW(null);
            return control;
        }

        /// <summary>
        /// Builds the manual import tab with article number and serial boxes, a label showing the
        /// classification that uh7.Xrr gives for the article number, and an import button. The
        /// button is enabled only when pFk().xuy is true, the classification is non-empty and
        /// pU8.xsY accepts the serial. This check runs once at build time, after each edit of
        /// either box, and whenever OnVerifying reports false.
        /// </summary>
        private Control CreateManualImportControl() {

            var ClassificationExplanation = new Label { Text = AppResources.AccountManualImportHint1, Wrap = WrapMode.Word, Width = ContentWidth };
            Label articleClassificationCollection = new Label { Text = "" };
            Label articleClassificationImport = new Label { Text = "" };
            int labelwidth = 80;
            var ImportLicenseButton = new ButtonWithProgress(AppResources.AccountImportLic);
            // Placeholders format CharSample with an expected length, 6 for the article number and
            // 35 for the serial, plus a sample string.
            var ArticleNoBox = new LabelTextbox(AppResources.ArticleNo, "", labelwidth, 130, false, true) { Placeholder = string.Format(AppResources.CharSample, 6, mQO.HI3u(140804)) };
            var SerialBox = new LabelTextbox(AppResources.SerialNo, "", labelwidth, 320, false, true) { Placeholder = string.Format(AppResources.CharSample, 35, mQO.HI3u(140820)) };
            Action LicenseTypesAreNotAmbiguous = () => {
                // We have to check to which number of hits the used article no was mapped to and if it o.k to use the license
                var classification = uh7.Xrr(ArticleNoBox.Text);
                articleClassificationCollection.Text = classification;
                ImportLicenseButton.Enabled = QvxApp.AccountManager.pFk().xuy && !string.IsNullOrEmpty(classification) && pU8.xsY(SerialBox.Text);
                // This label is written on every check, so any earlier import result is replaced
                // by an empty text or AccountVerifyHint1.
                articleClassificationImport.Text = QvxApp.AccountManager.pFk().xuy ? "" : AppResources.AccountVerifyHint1;
            };
            ArticleNoBox.OnNewValue += _ => LicenseTypesAreNotAmbiguous();
            SerialBox.OnNewValue += _ => LicenseTypesAreNotAmbiguous();
            QvxApp.AccountManager.OnVerifying += a => {
                if (!a) {
                    LicenseTypesAreNotAmbiguous();
                }
            };
            LicenseTypesAreNotAmbiguous();

            ImportLicenseButton.Click += async (o, args) => {
                try {
                    ImportLicenseButton.ReportProgress("", eReportStatus.Executing, 0);
                    // A single tuple ordered as (serial, article number), the same order the Qv7
                    // import builds from each found license.
                    var licenses = new List<Tuple<string, string>> { new Tuple<string, string>(SerialBox.Text, ArticleNoBox.Text) };
                    var result = await QvxApp.AccountManager.R7K(licenses);
                    MarkLicensesChanged();

                    ImportLicenseButton.ReportProgress("", eReportStatus.Finished, 0);
                    // R7K's returned text is shown in the label that the next validation run
                    // overwrites.
                    articleClassificationImport.Text = result;
                } catch (Exception exception) {
                    Helper.ShowException(exception);
                    ImportLicenseButton.ReportProgress(mQO.HI3u(177894), eReportStatus.Failed, 0);
                }
            };

            return StandardLayouts.VerticalLayout(new object[] {
                ClassificationExplanation,
                StandardLayouts.HorizontalLayout(new object[] { ArticleNoBox, articleClassificationCollection }),
                SerialBox, ImportLicenseButton,
                articleClassificationImport
            });

        }

        /// <summary>
        /// Builds a tab that scans with HelperQv7 for an older device's licenses and imports them.
        /// The scan runs on a worker thread and keeps only licenses whose article number uh7.hru
        /// accepts. It sets their OrderStatus and stores them in foundLicenses, which the import
        /// button reads. Importing needs at least one found license and pFk().xuy.
        /// </summary>
        private Control CreateQv7ImportControl() {
            var ClassificationExplanation7 = new Label { Text = AppResources.AccountImportLic7Hint1, Wrap = WrapMode.Word, Width = ContentWidth };
            var err = new Label();
            var LicenseLicenseExplanation = new Label { Text = QvxApp.AccountManager.pFk().xuy ? "" : AppResources.AccountVerifyHint1 };
            List<HUC> foundLicenses = null;
            var ImportLicense7Button = new ButtonWithProgress(AppResources.AccountImportLic, 150, false);
            ImportLicense7Button.Click += async (o, args) => {
                try {
                    ImportLicense7Button.ReportProgress("", eReportStatus.Executing, 0);
                    var licenses = foundLicenses.Select(m => new Tuple<string, string>(m.Serial, m.QvArticleNo)).ToList();
                    var result = await QvxApp.AccountManager.R7K(licenses);
                    MarkLicensesChanged();
                    ImportLicense7Button.ReportProgress("", eReportStatus.Finished, 0);
                    LicenseLicenseExplanation.Text = result;
                } catch (Exception exception) {
                    Helper.ShowException(exception);
                    ImportLicense7Button.ReportProgress(mQO.HI3u(177894), eReportStatus.Failed, 0);
                }
            };

            Action ImportButton7Enabler = () => Application.Instance.Invoke(() => {
                // A null list makes the lifted comparison false, so the button stays disabled
                // until a scan has found something.
                ImportLicense7Button.Enabled = foundLicenses?.Count > 0 && QvxApp.AccountManager.pFk().xuy;
                LicenseLicenseExplanation.Text = QvxApp.AccountManager.pFk().xuy ? "" : AppResources.AccountVerifyHint1;
            });

            QvxApp.AccountManager.OnVerifying += a => {
                if (!a) {
                    ImportButton7Enabler();
                }
            };
            ImportButton7Enabler();

            var ScanButton7 = new ButtonWithProgress(AppResources.AccountReadLic7, 150, true);
            ScanButton7.Click += async (a, e) => {
                try {
                    // When DWw returns false nothing happens, not even a progress report.
                    if (HelperQv7.DWw()) {
                        string qvDevice = "";
                        ScanButton7.ReportProgress("", eReportStatus.Executing, 0);
                        ScanButton7.Enabled = false;
                        ImportLicense7Button.Enabled = false;
                        err.Text = "";
                        LicenseLicenseExplanation.Text = "";
                        // Runs oWP on a worker thread. qvDevice is captured by the lambda, so the
                        // text it gets from oWP, plus a suffix when no device was returned, is
                        // read on the UI thread after the await.
                        await Task.Run(() => {
                            var device = HelperQv7.oWP(out qvDevice);
                            if (device == null) {
                                qvDevice += mQO.HI3u(169720);
                                return;
                            }

                            // When the device's xuy is false, foundLicenses keeps whatever it held
                            // before this scan.
                            if (device.xuy) {
                                foundLicenses = device.rr6.Where(m => uh7.hru(m.QvArticleNo)).ToList();
                                foundLicenses.ForEach(m => m.OrderStatus = mQO.HI3u(115308));
                            }
                        });
                        ScanButton7.Enabled = true;
                        // The found licenses under AccountImportHint1 come first. Otherwise
                        // qvDevice is shown if it is non-empty, and otherwise a fixed fallback
                        // string.
                        err.Text = foundLicenses?.Count > 0 ? AppResources.AccountImportHint1  + Environment.NewLine + string.Join(Environment.NewLine, foundLicenses.Select(m => m.ToString())) : (!string.IsNullOrEmpty(qvDevice) ? qvDevice : (mQO.HI3u(177908)));
                        ImportButton7Enabler();

                        ScanButton7.ReportProgress("", eReportStatus.Finished, 0);
                    }
                } catch (Exception exception) {
                    Helper.ShowException(exception);
                    ScanButton7.ReportProgress(mQO.HI3u(177894), eReportStatus.Failed, 0);
                }
            };

            return StandardLayouts.VerticalLayout(new object[] { ClassificationExplanation7, new Label(), ScanButton7, err, new Label(), ImportLicense7Button, LicenseLicenseExplanation });
        }

        /// <summary>
        /// Matches the Action&lt;object, object&gt; shape of ValueChangedAction, so any edit in the
        /// login tab counts as a license change.
        /// </summary>
        private void OnLoginValueChanged(object a, object sender) {
            MarkLicensesChanged();
        }

        /// <summary>
        /// Builds the login tab with username and password fields bound to the Authentification
        /// from nFy, using the same member keys as the account tab's fields. It also adds an
        /// explanatory label and a link button that opens a fixed URL.
        /// </summary>
        private Control CreateLoginControl() {
            Action<object, object> action = OnLoginValueChanged;
            LanraVia.User.Authentification nFy = QvxApp.AccountManager.nFy();
            var numericSettingControl = new NumericSettingControl<string>(AppResources.TextLoginUsername, nFy, mQO.HI3u(140754), 0, 100, 200, false) { ValueChangedAction = action };
            var numericSettingControl2 = new NumericSettingControl<string>(AppResources.TextLoginPassword, nFy, mQO.HI3u(140774), 0, 100, 200, true) { ValueChangedAction = action };
            var label = new Label();
            label.Text = mQO.HI3u(140894) + Environment.NewLine + Environment.NewLine + AppResources.TourenfahrerAboInput + Environment.NewLine;
            label.Width = ContentWidth;
            var AboUnterschiedLabel = label;
            var linkButton = new LinkButton();
            linkButton.Text = Environment.NewLine + mQO.HI3u(140950);
            var linkButton2 = linkButton;
            linkButton2.Click += (a, sender) => {
                Helper.OpenUrl(mQO.HI3u(169674));
            };

            return StandardLayouts.VerticalLayout(new object[]
            {
                AboUnterschiedLabel,
                numericSettingControl,
                numericSettingControl2,
                linkButton2,

            });
        }

    }
}
