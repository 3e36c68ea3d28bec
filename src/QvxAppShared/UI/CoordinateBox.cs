/*
 * Shows a label, a text box for typing a coordinate and a preview label beneath the text box,
 * arranged in a 2x2 table. Each text change is parsed. On success the box gets the normal
 * background, the preview shows the formatted coordinate and the Coordinate property is updated.
 * On failure the box turns orange, the preview shows a message and Coordinate keeps its last
 * parsed value. Either way the caller's callback receives the parse result.
 */
using LanraVia.Geo;
using QvxAppShared;
using System;
using Eto.Forms;
using Eto.Drawing;

namespace QvxAppShared.UI
{
    public class CoordinateBox:TableLayout
    {
        public Coordinate Coordinate { get; set; }

        private Label lblLabel;
        private Label lblPreview;
        private TextBox textboxCoo;
        private Action<bool> _coordinateCheckAction;

        public CoordinateBox(string label, Coordinate coo, Action<bool> coordinateCheckAction, int wLabel = 0, int wCoo = 0) : base(2, 2)
        {
            _coordinateCheckAction = coordinateCheckAction;
            lblLabel = StandardLayouts.CenteredLabel(label);
            if (wLabel > 0) lblLabel.Width = wLabel;
            lblPreview = StandardLayouts.CenteredLabel("");
            textboxCoo = new TextBox();
            // The handler is attached before Text is set. Setting the initial text therefore
            // parses it, assigns Coordinate and calls the callback once during construction.
            textboxCoo.TextChanged += TextboxCoo_TextChanged;
            if (wCoo > 0) textboxCoo.Width = wCoo;
            textboxCoo.Text = Units.ToStringCoo(coo);
            textboxCoo.ToolTip= Pe.mQO.HI3u(151606);

            Padding = 0;
            Spacing = new Size(3, 3);
            Add(lblLabel, 0, 0);
            Add(textboxCoo, 1, 0);
            Add(lblPreview, 1, 1);
        }

        private void TextboxCoo_TextChanged(object sender, EventArgs e)
        {
            var cooTarget = Coordinate.Empty;
            var bResult = Coordinatesystems.TryParse(textboxCoo.Text, ref cooTarget);
            if (bResult)
            {
                textboxCoo.BackgroundColor = SystemColors.ControlBackground;
                lblPreview.Text = Units.ToStringCoo(cooTarget);
                Coordinate = cooTarget;
            }
            else
            {
                textboxCoo.BackgroundColor = Colors.Orange;
                lblPreview.Text = QvLoc.Resources.Resources7.r1413;
            }

            _coordinateCheckAction(bResult);
        }
    }
}
