/*
 * Serves the resource strings through an instance property backed by one shared static
 * AppResources, sets the resource culture to German or English, and turns enum values into display
 * text by looking up keys in the resource manager. SetLanguage changes AppResources.Culture, which
 * LocalizeEnum then passes to each lookup.
 */
using LanraVia.Localization;
using Enum = System.Enum;


namespace LanraVia.Localization
{
    public class LocalizedStrings
    {
        // ReSharper disable once InconsistentNaming
        private static readonly AppResources _localizedResources = new AppResources();

        public AppResources LocalizedResources
        {
            get { return _localizedResources; }
        }

        public LocalizedStrings()
        {
        }

        public static bool IsGerman
        {
            get { return (AppResources.ResourceLanguage == "de"); }
        }

        public static void SetLanguage(string culture)
        {
            switch (culture.ToLower())
            {
                case "de":
                    AppResources.Culture = new System.Globalization.CultureInfo("de");
                    break;
                default:
                    AppResources.Culture = new System.Globalization.CultureInfo("en");
                    break;
            }
        }

        public static string LocalizeEnum(Enum value)
        {
            var vt = value.GetType();
            if (vt.Name == "eCoordinatesystem")
            {
                return value.ToString();    // we want to display a specific string for the coordinatesystem, rather than the localized version
            }

            // The key joins the enum type name and the value name, e.g. value Fast of enum Speed
            // gives "enum_Speed_Fast".
            var sKey = "enum_" + vt.Name + "_" + value;
            var s = AppResources.ResourceManager.GetString(sKey, AppResources.Culture);
            if (!string.IsNullOrEmpty(s))
            {
                return s;
            }

            // A missing or empty resource falls back to the raw value name followed by two spaces
            // and a dash.
            return value + "  -";
        }

    }

}
