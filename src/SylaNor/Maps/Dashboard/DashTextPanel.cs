using System.Collections.Generic;
using System.Threading.Tasks;

namespace SylaNor.Maps.Dashboard
{
    /// <summary>
    /// A dashboard panel that shows lines of text over the map: its place and size, colours, font size, alignment
    /// and which infos it shows. The map hands the panel its messages through AddInfo; the panel builds its text
    /// from them. The map's renderer (not rebuilt) draws Text; until then the panel only holds it.
    /// </summary>
    public abstract class DashTextPanel : IDashPanel
    {
        protected Rgba<byte> _foreColor = Rgba<byte>.Foreground();
        protected Rgba<byte> _backColor = Rgba<byte>.Background();
        string _text = string.Empty;
        string _defaultText = string.Empty;

        public abstract DashElement Element { get; }
        public abstract List<DashElementInfos> AvailableInfos { get; }

        /// <summary>Builds the panel's text from a message of the map (what it carries depends on the panel).</summary>
        public virtual Task AddInfo(params object[] parameter) => Task.CompletedTask;

        public Rgba<byte> ForeColor { get => _foreColor; set => _foreColor = value; }
        public Rgba<byte> BackColor { get => _backColor; set => _backColor = value; }

        /// <summary>The panel's text; when it is empty, the default text (SetTextDefaultValue) is shown.</summary>
        public string Text
        {
            get => string.IsNullOrEmpty(_text) ? _defaultText : _text;
            set => _text = value ?? string.Empty;
        }

        public void SetText(string text) => Text = text;

        public void SetTextDefaultValue(string text) => _defaultText = text ?? string.Empty;

        public PanelAllign Allign { get; set; }
        public DashElementInfos ElementInfos { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int FontSize { get; set; }
        /// <summary>Space kept free above a panel anchored at the top.</summary>
        public int TopOffset { get; set; }
    }
}
