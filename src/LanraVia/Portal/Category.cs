namespace LanraVia.Portal
{
    /// <summary>A category to search in (points of interest, portal topics): its key, display label, icon and a hint how to search it.</summary>
    public class Category
    {
        public string Key { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Hint { get; set; }
    }
}
