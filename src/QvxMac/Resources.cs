namespace QvxMac
{
    /// <summary>
    /// Texts of the Mac program's own resources. Their values are not in the first commit: they are looked up among
    /// the program's texts (QvLoc Resources7), which do not hold them either, so they are null.
    /// </summary>
    public static class Resources
    {
        public static string r0968 => QvLoc.Resources.Resources7.ResourceManager.GetString("r0968", QvLoc.Resources.Resources7.Culture);

        public static string r0969 => QvLoc.Resources.Resources7.ResourceManager.GetString("r0969", QvLoc.Resources.Resources7.Culture);
    }
}
