/*
 * Lays out a checkbox and a text box side by side and carries a caller-supplied Data value of type
 * T. Ticking the checkbox enables the text box, and unticking it disables the text box again.
 */
using Eto.Forms;
using Eto.Drawing;
using System;

namespace QvxAppShared.UI
{
    public class CheckboxTextbox<T>:StackLayout
    {
        public TextBox Textbox { get; private set; }
        public CheckBox Checkbox { get; private set; }
        public T Data { get; set; }

        /// <summary>
        /// A width of zero or less leaves that control at its default size.
        /// </summary>
        public CheckboxTextbox(T data,string text,string textbox="",int wCheckbox=0,int wTextbox=0)
        {
            Data = data;

            Checkbox = new CheckBox() { Text = text,Checked=false};
            if(wCheckbox>0) Checkbox.Width = wCheckbox;
            Checkbox.CheckedChanged += Checkbox_CheckedChanged;

            // The text box starts disabled to match the unticked checkbox, because the handler
            // runs only when the checked state changes.
            Textbox = new TextBox() { Text = textbox,Enabled=false };
            if (wTextbox > 0) Textbox.Width = wTextbox;

            Padding = 0;
            Spacing = 6;
            Orientation = Orientation.Horizontal;
            VerticalContentAlignment = VerticalAlignment.Center;
            Items.Add(Checkbox);
            Items.Add(Textbox);
        }

        private void Checkbox_CheckedChanged(object sender, EventArgs e)
        {
            // Checked is a nullable bool, and .Value assumes that it holds a value.
            Textbox.Enabled = Checkbox.Checked.Value;
        }
    }
}
