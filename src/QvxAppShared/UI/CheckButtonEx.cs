/*
 * Pairs a checkable command with a tool button and keeps their checked states in step. Clicking
 * the button flips the command's state and executes it. The command handler then calls the
 * caller's callback and copies the state to the button, so the callback runs only when the two
 * states differ.
 */
using System;
using Eto.Forms;
using QvxAppShared.UI.Controls;
using QvxAppShared.UI.Icons;



namespace QvxAppShared.UI
{
    public class CheckButtonEx
    {
        #region Construction
        public CheckButtonEx(Action<Boolean> checkedaction, String title, Keys shortcut, String imageres, String imagetext)
        {
            Command = new CheckCommand((s, e) =>
                                       {
                                           // Equal states mean nothing changed (for example,
                                           // SetChecked already synced both), so the callback is
                                           // skipped.
                                           if (Button.Checked == Command.Checked)
                                           {
                                               return;
                                           }

                                           checkedaction?.Invoke(Command.Checked);

                                           // Copying the state last keeps the guard above true
                                           // until the next toggle.
                                           Button.Checked = Command.Checked;
                                       })
                      {
                          Shortcut = shortcut,
                          MenuText = title,
                          ToolTip = title,
                          Image = IconFactory.GetIcon(imageres)
                      };

            Button = Command.ToToolButtonEx(imagetext);
            Button.Click += (s, e) =>
                            {
                                // The toggle must come before Execute so the handler sees a state
                                // that differs from the button's.
                                Command.Checked = !Command.Checked;
                                Command.Execute();
                            };
        }

        #endregion Construction

        #region Properties
        public CheckCommand Command { get; private set; }
        public StatusButton Button { get; private set; }
        #endregion Properties

        #region Methods
        public Boolean IsChecked => Command.Checked;


        public void SetChecked(Boolean check)
        {
            Command.Checked = check;
            Button.Checked = check;
        }

        public void SetEnabled(Boolean enabled)
        {
            Command.Enabled = enabled;
            Button.Enabled = enabled;
        }
        #endregion Methods
    }
}
