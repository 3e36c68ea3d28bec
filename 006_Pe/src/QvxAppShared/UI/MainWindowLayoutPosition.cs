namespace QvxAppShared.UI
{
    /// <summary>
    /// Where a browser window is maximised, as 006_Pe/src/Pe/Pe.cs declares it. Pe.cs cannot join the build yet (it
    /// names some thirty types of other parts), so this file carries the declaration until then; when Pe.cs joins,
    /// this file leaves the build.
    /// </summary>
    public enum MainWindowLayoutPosition
    {
        /// <summary>
        /// The numeric values are explicit and have gaps, with no 2. They may be persisted, so existing
        /// numbers must not be renumbered.
        /// </summary>
        Left=1,Right=3,Bottom=4,CenterLeft=5,CenterRight=6,ExternalDefault=7,}
}
