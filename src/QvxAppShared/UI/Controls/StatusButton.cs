using Eto.Drawing;
using Eto.Forms;

namespace QvxAppShared.UI.Controls
{
    /// <summary>
    /// Tool button that shows an on/off status: while active (checked) it is highlighted.
    /// </summary>
    public class StatusButton : Button
    {
        eStatus _status;

        public enum eStatus
        {
            Off,
            Active,
        }

        public eStatus Status
        {
            get => _status;
            set
            {
                _status = value;
                BackgroundColor = value == eStatus.Active ? SystemColors.Highlight : SystemColors.Control;
            }
        }

        public bool Checked
        {
            get => Status == eStatus.Active;
            set => Status = value ? eStatus.Active : eStatus.Off;
        }
    }
}
