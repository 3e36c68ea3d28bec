using System;
using Eto.Forms;
using QvxAppShared;
using QvxAppShared.UI;
using static QvxUserShared.User;

namespace Pe
{
    /// <summary>
    /// The account window's list of the account's licences: one line each (article, serial, name, activation
    /// status, expiry), a deactivate button at each activated one, and the deactivate-all button under the list.
    /// </summary>
    public class U4x : Panel
    {
        readonly ButtonWithProgress deactivateAll;
        readonly Action<HUC, bool> deactivate;

        public U4x(ButtonWithProgress deactivateAll, Action<HUC, bool> deactivate)
        {
            this.deactivateAll = deactivateAll;
            this.deactivate = deactivate;
        }

        /// <summary>Fills the list from the account's licences.</summary>
        public void xFW(object sender)
        {
            var lines = new StackLayout { Orientation = Orientation.Vertical, Spacing = 6 };
            foreach (var license in QvxApp.AccountManager.pFk().rr6)
            {
                var line = new StackLayout { Orientation = Orientation.Horizontal, Spacing = 6, VerticalContentAlignment = VerticalAlignment.Center };
                line.Items.Add(new Label { Text = license.LongName() + " " + license.ActivationStatus + " " + license.ExpiryText() });
                if (license.ActivationStatus == ModuleActivationStatus.Activated)
                {
                    var button = new Button { Text = QvLoc.Resources.Resources7.r6130 };
                    var l = license;
                    button.Click += (s, e) => deactivate(l, true);
                    line.Items.Add(button);
                }
                lines.Items.Add(line);
            }
            deactivateAll.Enabled = QvxApp.AccountManager.pFk().rr6.Exists(m => m.ActivationStatus == ModuleActivationStatus.Activated);
            lines.Items.Add(deactivateAll);
            Content = new Scrollable { Content = lines };
        }
    }
}
