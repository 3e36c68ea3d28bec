namespace LanraVia.Navi
{
  /// <summary>
  /// Event handler for routing rules changed
  /// </summary>
  public delegate void RouterDbsChangedDelegate();
}
