namespace Pe
{
    /// <summary>
    /// Serial numbers: the manual import takes a serial of the program's own form (35 characters, as its box
    /// asks for), and the licence service marks such serials as ordered automatically ("auto").
    /// </summary>
    internal static class pU8
    {
        internal const int SerialLength = 35;

        internal static bool xsY(string serial)
        {
            return serial != null && serial.Trim().Length == SerialLength;
        }
    }
}
