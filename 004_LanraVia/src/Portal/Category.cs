namespace LanraVia.Portal
{
    /// <summary>A category of a portal: the Key sent with a search, its Label, an Icon and a Hint.</summary>
    public class Category
    {
        public string Key { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Hint { get; set; }
    }
}
