namespace LanraVia.Localization {
    // Keys the code reads that the other AppResources files lack (values in AppResources.resx).
    public partial class AppResources {

        public static string TextNoGpsPosition {
            get { return ResourceManager.GetString("TextNoGpsPosition", resourceCulture); }
        }
    }
}
