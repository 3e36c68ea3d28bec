/*
 * Defines a read-only multi-line text area with the system control background, plus a helper that
 * wraps it in a table row that scales in height.
 */
using System;
using Eto.Drawing;
using Eto.Forms;

using SylaNor.Maps;
using LanraVia.Localization;

namespace QvxAppShared.UI
{
    public  class TextBoxReadonly : TextArea
    {
        public TextBoxReadonly()
        {
            ReadOnly = true;
            BackgroundColor = SystemColors.Control;
        }
        public TableRow ToTableRow()
        {
            return new TableRow(this) { ScaleHeight = true };
        }

        protected override void OnLoad(EventArgs a)
        {
            base.OnLoad(a);

        }
    }
}
