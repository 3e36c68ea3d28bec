namespace LanraVia.Navi
{
    /// <summary>The offline router database lists of the Telogis engine.</summary>
    public static class RouterDbProviderTelogisCse
    {
        /// <summary>File extension without the dot.</summary>
        public const string Extension = "qgbfs";
    }
}
