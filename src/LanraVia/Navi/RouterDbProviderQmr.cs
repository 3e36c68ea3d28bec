namespace LanraVia.Navi
{
    /// <summary>The offline router database files of the QMR engine (005 QvxItinero).</summary>
    public static class RouterDbProviderQmr
    {
        /// <summary>File extension without the dot.</summary>
        public const string Extension = "qmr";
    }
}
