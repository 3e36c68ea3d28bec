using System;

namespace LanraVia.Localization
{
    /// <summary>LocalizedStrings.LocalizeEnum in the extension form the code calls it in (value.LocalizeEnum()).</summary>
    public static class LocalizedStringsExtensions
    {
        public static string LocalizeEnum(this Enum value)
        {
            return LocalizedStrings.LocalizeEnum(value);
        }
    }
}
