namespace Qv7.Declares
{
    /// <summary>
    /// The head of a stored mark, as 006_Pe/src/Pe/Pe.cs declares it. Pe.cs cannot join the build yet (its
    /// ILicensedModule needs HUC, the licence work of issue 11), so this file carries the declaration until then;
    /// when Pe.cs joins, this file leaves the build.
    /// Serializable, so renaming or retyping fields breaks previously stored data.
    /// </summary>
    [System.Serializable]
    public struct sMarkHeader
    {
        public string key;
        public string info;
        public int flags;
    }
}
