namespace LanraVia.Cyterix
{
    /// <summary>An item of a vector map (Line, Poi, Tile): its id, label, flags and render style.</summary>
    public interface IVectorMapItem
    {
        long Id { get; set; }
        string Label { get; set; }
        int Flags { get; set; }
        int StyleId { get; set; }
    }
}
