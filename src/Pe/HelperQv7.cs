namespace Pe
{
    /// <summary>
    /// Stand-in for the reader of an older version's navigation device (d4K's device scan tab, which d4K does not
    /// show): no such device is attached here, so no device is found and nothing is read.
    /// </summary>
    internal static class HelperQv7
    {
        /// <summary>True when a device can be scanned.</summary>
        internal static bool DWw()
        {
            return false;
        }

        /// <summary>The account data read from the device, or null with a text saying why.</summary>
        internal static chd oWP(out string text)
        {
            text = "";
            return null;
        }
    }
}
