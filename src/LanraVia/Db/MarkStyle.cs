/*
 * Style data for a map mark. MarkStyle holds colors, sizes, a symbol and a flag style. It can also
 * hold a MarkStyleEx with label anchoring, label offsets and statistics display settings. The copy
 * constructor accepts any IMarkStyle and gives the new style its own MarkStyleEx through Clone, so
 * changing the copy's label settings leaves the source unchanged.
 */
using SQLite;
using System;
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
  /// <summary>
  /// Every property starts at zero, false or None. A style with no label settings at all has a null
  /// MarkStyleEx on MarkStyle instead.
  /// </summary>
  public class MarkStyleEx
  {
    public int LabelAnchor { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0;
    public int LabelOffsetX { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0;
    public int LabelOffsetY { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0;
    public bool LabelStatsShow { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = false;
    public EnumsConsts.eStatisticFlags LabelStatsFlags { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = EnumsConsts.eStatisticFlags.None;
    //Gibt eine Kopie des MarkStyleEx Objektes zurück
    public MarkStyleEx Clone { [MethodImpl(MethodImplOptions.NoInlining)] get { return MemberwiseClone() as MarkStyleEx; } }
  }
  public class MarkStyle : IMarkStyle

  {
    public int Color1 { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0;
    public int Color2 { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0;
    /// <summary>
    /// Both sizes default to 100, while both colors default to 0.
    /// </summary>
    public int Size1 { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 100;
    public int Size2 { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 100;
    public string Symbol { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = string.Empty;
    public int Flagstyle { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0;
    /// <summary>
    /// This is null by default, so readers must handle a style that has no extended label settings.
    /// </summary>
    public MarkStyleEx MarkStyleEx { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = null;

    public MarkStyle() { }
    public MarkStyle(String symbol)
    {
      Symbol = symbol;
    }
    public MarkStyle(IMarkStyle style)
    {
      Color1 = style.Color1;
      Color2 = style.Color2;
      Size1 = style.Size1;
      Size2 = style.Size2;
      Symbol = style.Symbol;
      Flagstyle = style.Flagstyle;
      // The null-conditional keeps a null extension null. Otherwise Clone makes a memberwise copy,
      // so this style gets a separate object and later edits to its label fields do not reach the
      // source style.
      MarkStyleEx = style.MarkStyleEx?.Clone;
    }
  }
}
