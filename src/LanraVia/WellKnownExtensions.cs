namespace LanraVia
{
    /// <summary>
    /// Extensions of the program's own files, without the dot.
    /// </summary>
    public static class WellKnownExtensions
    {
        public const string DatabaseExtension = "qvmdb";
    }
}
